/*
 * Fires copies of a projectile prefab straight up from this object at a fixed interval, using one
 * coroutine that is built in Start and then started or stopped by StartShoot and StopShoot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootLv4 : MonoBehaviour {
    public GameObject ballShoot;
    private Transform posShoot;
    public float forceFire = 100f;
    public float intervalShoot = 0.5f;
    private WaitForSeconds wait;
    private IEnumerator coroutine;

    // Use this for initialization
    void Start() {
        posShoot = transform;
        wait = new WaitForSeconds(intervalShoot);
        coroutine = Shoot();
    }

    private IEnumerator Shoot() {
        // Runs until ballShoot is null or destroyed; Unity's bool conversion on the prefab ends
        // the loop.
        while (ballShoot) {
            // Each copy spawns 0.2 units above this object. If it has a Rigidbody2D, it is pushed
            // upward and removed after 1.5 seconds.
            var ballShootClone = Instantiate(ballShoot, new Vector3(posShoot.position.x, posShoot.position.y + 0.2f, posShoot.position.z), Quaternion.identity);
            if (ballShootClone.GetComponent<Rigidbody2D>() != null) {
                ballShootClone.GetComponent<Rigidbody2D>().AddForce(Vector2.up * forceFire);
                Destroy(ballShootClone, 1.5f);
            }
            yield return wait;
        }
    }

    public void StartShoot() {
        // The same iterator is reused, so StartShoot after StopShoot resumes the loop from its
        // last yield instead of beginning a new one.
        StartCoroutine(coroutine);
    }

    public void StopShoot() {
        StopCoroutine(coroutine);
    }
}
