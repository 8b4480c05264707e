/*
 * Catches balls that touch the top edge of this object: each frame it casts a line just above the
 * collider on ballLayer and attaches the first unstuck ball it hits.
 */
using UnityEngine;

public class Stick : MonoBehaviour {
    private Vector2 boundSize;
    private Collider2D col;
    private Transform tran;
    public LayerMask ballLayer;
    private Vector2 LeftTop;
    private Vector2 RightTop;
    private RaycastHit2D hitRay;
    public AudioClip audioClip;
    public float timeDelayRevert = 1;

    // Use this for initialization
    void Start() {
        col = GetComponent<Collider2D>();
        if (col) {
            boundSize.x = col.bounds.size.x / 2.0f;
            boundSize.y = col.bounds.size.y / 2.0f;
        }

        tran = transform;
    }

    // Update is called once per frame
    void Update() {
        TriggerHitLineCast();
    }

    /// <summary>
    /// draw linecast to check hit or not
    /// </summary>
    void TriggerHitLineCast() {
        // Half-extents are recomputed every frame so that a resized collider still gets a matching
        // line.
        if (col) {
            boundSize.x = col.bounds.size.x / 2.0f;
            boundSize.y = col.bounds.size.y / 2.0f;
        }
        // The line runs 0.02 units above the top edge across the full width, so it detects balls
        // sitting on the surface.
        LeftTop = new Vector2(tran.position.x - boundSize.x, tran.position.y + boundSize.y + 0.02f);
        RightTop = new Vector2(tran.position.x + boundSize.x, tran.position.y + boundSize.y + 0.02f);
        hitRay = Physics2D.Linecast(LeftTop, RightTop, ballLayer);
        // Linecast reports only the first hit, so one ball is attached per frame at most.
        if (hitRay && !hitRay.collider.GetComponent<Ball>().haveStick) {
            TriggerHit(hitRay.collider);
        }
    }

    void TriggerHit(Collider2D col) {
        if (col.CompareTag("Ball") && !col.GetComponent<Ball>().haveStick) {
            col.GetComponent<Ball>().haveStick = true;
            if (audioClip) {
            }
            // The ball's velocity is zeroed and it becomes a sibling under the stick's parent, so
            // moving that parent carries it along.
            col.gameObject.GetComponent<Ball>().stick();
            col.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            col.transform.SetParent(transform.parent);
        }
    }
}
