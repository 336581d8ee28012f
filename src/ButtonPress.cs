/*
 * Plays this object's AudioSource each time a Player-tagged collider enters its trigger, keeping
 * no state between entries.
 */
using UnityEngine;

public class ButtonPress : MonoBehaviour
{
    void Start()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            AudioSource buttonAudio = GetComponent<AudioSource>();
            buttonAudio.Play();
        }
    }
}
