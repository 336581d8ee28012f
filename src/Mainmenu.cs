/*
 * Each frame, checks for a Return key press and then loads the scene named Livello2.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Mainmenu : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            SceneManager.LoadScene("Livello2");
        }
    }
}
