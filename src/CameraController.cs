/*
 * Declares only empty Start and Update callbacks, so the component does nothing.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {

    }

}
