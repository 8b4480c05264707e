/*
 * Drives a breakout ball. While in play it keeps a minimum speed and bounces off the racket at an
 * angle set by where it hits. It sticks to anything on stickLayer that a short downward linecast
 * finds, and stays there until Space relaunches it. Each frame it checks whether it has left the
 * main camera view. If it is the last ball, a life is lost through GameMaster and the game either
 * resets the ball or ends; an extra ball is scored, removed from GameMaster.balls and destroyed.
 * stick and Bounce switch between frozen kinematic and bouncing physics, and StartBall launches
 * only from the frozen state.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour {

    public Rigidbody2D rg;
    public float speed = 5f;
    public bool ballInPlay;
    Renderer rd;
    public float currentSpeed;
    Collider2D colli;
    ReadDataLv4 data;
    Racket rk;

    private float hitWallCount;
    public bool haveStick;

    public int scoreSplitBall = 2000;
    public GameObject stickOj;
    Transform tran;
    float delta;
    Vector2 bottomPos;
    RaycastHit2D hitRay;
    public LayerMask stickLayer;

    /// <summary>
    /// Launch and recovery direction, normalized in Start: (0.15, 1) becomes about (0.148, 0.989),
    /// steeply up and slightly right.
    /// </summary>
    Vector2 dir = new Vector2(0.15f, 1);
    // Use this for initialization
    void Start () {

        rg = GetComponent<Rigidbody2D>();
        rd = GetComponent<Renderer>();
        currentSpeed = speed;
        dir.Normalize();
        colli = GetComponent<Collider2D>();
        // Clone the shared material so that changing bounciness in stick and Bounce affects only
        // this ball and not others using the same asset.
        if (colli.sharedMaterial != null)
        {
            colli.sharedMaterial = Instantiate(colli.sharedMaterial);
        }
        data = FindObjectOfType<ReadDataLv4>();
        rk = FindObjectOfType<Racket>();

        tran = transform;
        // Length of the downward stick check below the centre: half the collider width plus 0.05,
        // so a width of 0.3 gives 0.2.
        delta = colli.bounds.size.x / 2 + 0.05f;
    }

    public void stick()
    {
        if (rg)
        {
            rg.isKinematic = true;
            rg.velocity = Vector3.zero;
        }
        if (colli.sharedMaterial != null)
        {
            colli.sharedMaterial.bounciness = 0f;

            // Toggling the collider off and on makes physics pick up the changed bounciness.
            colli.enabled = false;
            colli.enabled = true;
        }

        ballInPlay = false;
    }
    public void Bounce()
    {
        if (rg)
        {
            rg.isKinematic = false;
        }
        if (colli.sharedMaterial != null)
        {
            colli.sharedMaterial.bounciness = 1f;

            colli.enabled = false;
            colli.enabled = true;
        }
        ballInPlay = true;
    }

    // Update is called once per frame
    void Update () {

        if (ballInPlay)
        {
            // If an in-play ball has nearly stopped, it is relaunched along dir, not along its
            // current heading.
            if (rg.velocity.magnitude < 1f)
            {
                rg.velocity = dir * currentSpeed;
            }
        }

        if (!rd.IsVisibleFrom(Camera.main) && GameMaster.Instance.live >= 0)
        {
            // Only the last remaining ball costs a life; extra balls from a split are scored and
            // removed instead.
            if (GameMaster.Instance.balls.Count == 1)
            {

                GameMaster.Instance.live--;
                if (data)
                {
                    data.StopItems();
                }

                

                // Lives dropped below zero: save the score, play the failure sound and freeze the
                // ball for good.
                if (GameMaster.Instance.live < 0)
                {
                    GameMaster.Instance.saveScore();
                    SoundManager.instance.StopAllMusic();
                    SoundManager.instance.PlaySound(SoundManager.instance.levelFaildSound, SoundManager.instance.volumeSound);
                    if (rg)
                    {
                        rg.isKinematic = true;
                        rg.velocity = Vector3.zero;
                    }
                }
                else
                {
                    
                    // Leaves the ball kinematic and out of play, which is the state StartBall
                    // requires for the next launch.
                    ballInPlay = false;
                    SoundManager.instance.PlaySound(SoundManager.instance.loseBallSound, SoundManager.instance.volumeSound);
                    if (rg)
                    {
                        rg.isKinematic = true;
                        rg.velocity = Vector3.zero;
                    }
                    if (GameMaster.Instance.liveText)
                    {
                        GameMaster.Instance.liveText.text = "Life: " + GameMaster.Instance.live;
                    }
                    GameMaster.Instance.restoreBallPos();
                    
                }


                
            } else
            {
                GameMaster.Instance.AddScore(scoreSplitBall, this.transform.position);
                GameMaster.Instance.balls.Remove(this.gameObject);
                DestroyObject(this.gameObject);
            }
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            // StartBall ignores this unless the ball is stopped and kinematic.
            StartBall();
            
        }

        TriggerHitLineCast();
    }

    private void TriggerHitLineCast()
    {
        bottomPos = new Vector2(tran.position.x, tran.position.y - delta);

        hitRay = Physics2D.Linecast(tran.position, bottomPos, stickLayer);

        // haveStick keeps the ball from sticking again every frame while the line still touches
        // the surface.
        if (hitRay && !haveStick)
        {
            TriggerHit(hitRay.collider);
        }
    }

    private void TriggerHit(Collider2D col)
    {
        if (!haveStick)
        {
            haveStick = true;
            SoundManager.instance.PlaySound(SoundManager.instance.stickSound, SoundManager.instance.volumeSound);
            stick();
            rg.velocity = Vector3.zero;
            // Parent the ball under the hit object's parent so it moves with it until it is
            // relaunched.
            tran.SetParent(col.transform.parent);

        }
    }

    public void StartBall()
    {
        // Launch only from the frozen state left by stick or a lost life; clearing the parent
        // detaches the ball from whatever it stuck to.
        if (!ballInPlay && rg.isKinematic)
        {
            transform.parent = null;
            Bounce();
            ballInPlay = true;
            if (rg)
            {
                rg.velocity = dir * currentSpeed;
            }
            haveStick = false;
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (ballInPlay)
        {
            if (col.gameObject.tag == "Racket")
            {
                // Bounce by angle only when the ball's bottom is more than 0.124 above the racket
                // origin, so contacts from the side keep plain physics.
                if (rk.transform.position.y + 0.124f < transform.position.y - colli.bounds.size.y / 2)
                {
                    float x = hitFactor(transform.position, col.transform.position, col.collider.bounds.size.x);
                    // Example: the ball is 0.5 right of a racket 2 wide, so x = 0.25 and (0.25, 1)
                    // normalizes to about (0.243, 0.970).
                    Vector2 dir = new Vector2(x, 1).normalized;

                    if (rg && !rg.isKinematic)
                    {
                        rg.velocity = dir * currentSpeed;
                    }
                    

                    SoundManager.instance.PlaySound(SoundManager.instance.racketHitSound, SoundManager.instance.volumeSound);                 
                }
            }
        }        
    }

    /// <summary>
    /// Returns the offset from the racket centre as a fraction of its width, from -0.5 at the left
    /// edge to 0.5 at the right edge.
    /// </summary>
    float hitFactor(Vector2 ballPos, Vector2 racketPos, float racketWidth)
    {
        return (ballPos.x - racketPos.x) / racketWidth;
    }

}
