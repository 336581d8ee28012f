/*
 * Plays this object's sound each time a Player-tagged collider enters its trigger, and on the
 * second entry also hides the object seven seconds later.
 */
using UnityEngine;

public class ButtonPorta : MonoBehaviour
{
    int i = 0;

    void Start()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            AudioSource buttonAudio = GetComponent<AudioSource>();

            // i counts earlier entries and rises only after this check, so this branch runs on the
            // second entry; Invoke finds metodo by its name string.
            if (i == 1)
            {
                buttonAudio.Play();
                Invoke("metodo", 7f);
            }

            i++;

            buttonAudio.Play();
        }
    }

    void metodo()
    {
        this.gameObject.SetActive(false);
    }
}
