/*
 * Destroys its object _lifetime seconds after Start, and disables its SphereCollider whenever any
 * collision ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lifetime : MonoBehaviour
{

    /// <summary>
    /// Whole seconds before destruction.
    /// </summary>
    public int _lifetime;
    void Start()
    {
        StartCoroutine(KillBullet(_lifetime));
    }

    void Update()
    {

    }
    private void OnCollisionExit(Collision collision)
    {
        GetComponent<SphereCollider>().enabled = false;
    }

    IEnumerator KillBullet(int time)
    {
        yield return new WaitForSeconds(time);
        Destroy(this.gameObject);
    }
}
