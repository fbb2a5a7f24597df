/*
 * Keeps a projectile from spinning and plays its particle system when it touches Ground-tagged
 * objects. The particles stop 16 seconds after Start, but this code never destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class killgrenade : MonoBehaviour
{
    public CapsuleCollider _col;
    void Start()
    {
        StartCoroutine(KillProjectile(16));
    }
    void Update()
    {
        // Angular velocity is cleared every frame, so the body moves without rotating.
        this.transform.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
    }

    

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Ground")
        {
            GetComponent<ParticleSystem>().Play();
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.transform.tag == "Player")
        {
            GetComponent<CapsuleCollider>().enabled = true;
        }
    }

    IEnumerator KillProjectile(int time)
    {
        yield return new WaitForSeconds(time);
        GetComponent<ParticleSystem>().Stop();

    }
}
