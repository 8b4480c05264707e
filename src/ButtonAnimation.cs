/*
 * Makes a sprite or a UI Image act as a pressable button. On mouse down, a 2D raycast on
 * layerButton must hit this object's own collider; the button then shrinks to 85% and the press
 * point in world space is stored. On release the scale is restored, and clickedEvent fires only if
 * the pointer moved less than a quarter of the camera's orthographic size, so drags do not count
 * as clicks. Input is ignored while the button is outside the camera view.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(BoxCollider2D))]
public class ButtonAnimation : MonoBehaviour
{


    public LayerMask layerButton;
    public LayerMask layerButtonNotActive;

    /// <summary>
    /// True between a press that hit this button and the next mouse release; it pairs each Clicked
    /// with one UnClicked.
    /// </summary>
    private bool isClicking = false;

    private SpriteRenderer sp;
    private Image img;

    private Vector3 backupScale;

    public UnityEvent clickedEvent;
    private Vector3 currentPointClicked;

    private RectTransform buttonRect;
    private Plane[] planes;
    /// <summary>
    /// Screen pixels per world unit. For example, a 1080-pixel-high screen with orthographic size 5
    /// gives 108.
    /// </summary>
    private float fUiUnitToWorldUnit;

    private Renderer rd;

    // Use this for initialization
    void Start()
    {
        img = GetComponent<Image>();
        sp = GetComponent<SpriteRenderer>();
        backupScale = transform.localScale;

        if (img != null)
        {
            buttonRect = GetComponent<RectTransform>();
            // The frustum planes are computed once here and reused by every visibility test.
            planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
            fUiUnitToWorldUnit = Screen.height / (Camera.main.orthographicSize * 2);
        }

        if (sp)
        {
            rd = GetComponent<Renderer>();
        }
    }

    bool checkVisibleCamera(Vector3 pos)
    {
        // Converts the rect size from pixels to world units: a 216 by 108 rect becomes 2 by 1 at
        // 108 pixels per unit.
        Bounds bound = new Bounds(pos, new Vector3(buttonRect.sizeDelta.x / fUiUnitToWorldUnit, buttonRect.sizeDelta.y / fUiUnitToWorldUnit, 1));

        if (GeometryUtility.TestPlanesAABB(planes, bound))
        {
            return true;
        }
        return false;
    }

    // Update is called once per frame
    void Update()
    {
        // && binds tighter than ||: skip when an Image button is off camera, or when a sprite
        // button's renderer is not visible.
        if (img && !checkVisibleCamera(buttonRect.position) || rd && !rd.IsVisibleFrom(Camera.main))
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (!isClicking)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // The raycast hits the topmost collider on layerButton; the press counts only if
                // that collider belongs to this object.
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity, layerButton);
                if (hit && hit.collider.gameObject == gameObject)
                {
                    isClicking = true;
                    Clicked();
                    currentPointClicked = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                }
            }
        }

        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            if (isClicking)
            {
                isClicking = false;
                UnClicked();
            }
        }
    }

    void Clicked()
    {
        transform.localScale = 0.85f * backupScale;
    }

    void UnClicked()
    {
        transform.localScale = backupScale;
        Vector3 clicked = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float deltaSwipe = Vector3.Distance(clicked, currentPointClicked);
        deltaSwipe = deltaSwipe * 4 / Camera.main.orthographicSize; //tile ty le ban dau/ ty le hien tai
        // Example with orthographic size 5: moving 1 unit gives 0.8, which fires the event; moving
        // 1.5 units gives 1.2, which does not.
        if (deltaSwipe < 1)
        {
            clickedEvent.Invoke();
        }
    }

}
