using UnityEngine;

public class exit : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        // GetKey is true every frame the key is held, so Quit is requested repeatedly.
        if (Input.GetKey("escape"))
            Application.Quit();
    }
}
