/*
 * Moves the paddle sideways to follow the touch during FixedUpdate, clamped between two limit
 * transforms, with the range widened or narrowed when ReadDataLv4 reports shrink or expand. A
 * touch that begins or rests on the object named "Pause" pauses the game. It also sets touchPause
 * so that dragging the same finger does not move the paddle. A touch anywhere off layerSet starts
 * every kinematic ball. Moving applies the same logic to the left mouse button.
 */
using UnityEngine;

public class Racket : MonoBehaviour {

	private Rigidbody2D rg;
	private Vector3 currentMousePos;
	public float speed = 5.0f;
	/// <summary>
	/// Margin kept between the paddle centre and each limit.
	/// </summary>
	public float extend = 0.5f;
	public Transform leftLimit;
	public Transform rightLimit;

	public LayerMask layerSet;
	private bool touchPause;
	private PausedMenu pm;

	private Transform tran;

	private ReadDataLv4 rd4;
	/// <summary>
	/// Measured once in Start, so later size changes only reach the clamp through the isShrink and
	/// isExpand flags.
	/// </summary>
	private float bound;
	
	void Start () {
		rg = gameObject.GetComponent<Rigidbody2D>();
		pm = FindObjectOfType<PausedMenu>();
		tran = transform;
		rd4 = FindObjectOfType<ReadDataLv4>();
		bound = gameObject.GetComponent<Collider2D>().bounds.size.x;
	}

	void FixedUpdate()
	{
		TouchControl();
	}

	public void TouchControl()
	{
		int touchCount = Input.touchCount;

		if(touchCount > 0)
		{
			for(int i = 0 ; i < touchCount ; i++)
			{
				// Stationary is included, so the pause and launch check repeats on every step a
				// finger rests.
				if(Input.touches[i].phase == TouchPhase.Began || Input.touches[i].phase == TouchPhase.Stationary)
				{
					Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
					// Only colliders on layerSet count as hits. Anything else counts as a tap on
					// empty space.
					RaycastHit2D hit = Physics2D.Raycast(ray.origin ,ray.direction,Mathf.Infinity, layerSet);
					
					if(hit)
					{
						// The isPause check stops a resting finger from toggling the dialog closed
						// again.
						if(hit.collider.gameObject.name == "Pause" && !pm.isPause)
						{
							touchPause = true;
							pm.Pause();
						}
					}
					else
					{
						if(GameMaster.Instance.balls.Count > 0)
						{
							foreach(GameObject item in GameMaster.Instance.balls)
							{
								// Only kinematic balls are started; balls already under physics
								// are left alone.
								if(item.GetComponent<Rigidbody2D>().isKinematic)
								{
									item.GetComponent<Ball>().StartBall();
								}
							}
						}

						touchPause = false;
					}
				}

				if(Input.touches[i].phase == TouchPhase.Moved && !touchPause)
				{
					Vector3 currentTouchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
					
					// Without both limits and ReadDataLv4 the paddle does not move at all.
					if(leftLimit && rightLimit && rd4)
					{
						float clamp = 0f;

						if(!rd4.isShrink && !rd4.isExpand)
						{
							clamp = Mathf.Clamp(currentTouchPos.x ,leftLimit.position.x + extend,rightLimit.position.x - extend);
						}
						else if(rd4.isExpand)
						{
							// Example with limits at -3 and 3, extend 0.5 and bound 2. The normal
							// range is [-2.5, 2.5]. Expand narrows it by bound/4 on each side to
							// [-2, 2]. Shrink widens it by bound/6 to about [-2.83, 2.83].
							clamp = Mathf.Clamp(currentTouchPos.x ,leftLimit.position.x + extend + 0.25f * bound,rightLimit.position.x - extend - 0.25f * bound);
						}
						else if(rd4.isShrink)
						{

							clamp = Mathf.Clamp(currentTouchPos.x ,leftLimit.position.x + extend - 0.16666667f * bound,rightLimit.position.x - extend + 0.16666667f * bound);
						}

						// Only x follows the touch; y is kept, and the transform is set directly.
						transform.position = new Vector2(clamp,transform.position.y);
					}
				}

				if(Input.touches[i].phase == TouchPhase.Ended)
				{
					// Lifting the finger clears the pause lock, so the next drag moves the paddle
					// again.
					touchPause = false;
				}
			}
		}
	}

	public void Moving()
	{
		// Mouse0 is the left button. A press acts like a touch that begins, holding it acts like a
		// move, and releasing it acts like a touch that ends.
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast(ray.origin ,ray.direction,Mathf.Infinity ,layerSet);

			if(hit)
			{
				if(hit.collider.gameObject.name == "Pause")
				{
					touchPause = true;
					pm.Pause();
				}
			}else{

				if(GameMaster.Instance.balls.Count > 0)
				{
					foreach(GameObject item in GameMaster.Instance.balls)
					{
						if(item.GetComponent<Rigidbody2D>().isKinematic)
						{
							item.GetComponent<Ball>().StartBall();
						}
					}
				}

				touchPause = false;
			}
			
		}
		
		if(Input.GetKeyUp(KeyCode.Mouse0))
		{
			touchPause = false;
		}
		
		// Runs in the same frame as the press, so a press off the Pause object also moves the
		// paddle at once.
		if(Input.GetKey(KeyCode.Mouse0) && !touchPause)
		{
			Vector3 currentTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			if(leftLimit && rightLimit && rd4)
			{
				float clamp = 0f;
				
				if(!rd4.isShrink && !rd4.isExpand)
				{
					clamp = Mathf.Clamp(currentTouchPos.x ,leftLimit.position.x + extend,rightLimit.position.x - extend);
				}
				else if(rd4.isExpand)
				{
					clamp = Mathf.Clamp(currentTouchPos.x ,leftLimit.position.x + extend + 0.25f * bound,rightLimit.position.x - extend - 0.25f * bound);
				}
				else if(rd4.isShrink)
				{
					
					clamp = Mathf.Clamp(currentTouchPos.x ,leftLimit.position.x + extend - 0.16666667f * bound,rightLimit.position.x - extend + 0.16666667f * bound);
				}
				
				transform.position = new Vector2(clamp,transform.position.y);
			}
			
		}
	}



}
