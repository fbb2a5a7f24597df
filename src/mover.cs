/*
 * Component with no behaviour; Start and Update are empty.
 */
using UnityEngine;

public class mover : MonoBehaviour
{

    void Start()
    {

    }
    void Update()
    {

    }
}
