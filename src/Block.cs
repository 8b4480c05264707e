/*
 * Removes this object as soon as anything collides with it.
 */
using UnityEngine;

public class Block : MonoBehaviour {

    private void OnCollisionEnter2D(Collision2D collisionInfo)
    {
        Destroy(this.gameObject);
    }
}
