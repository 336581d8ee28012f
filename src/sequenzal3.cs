/*
 * Runs the six-step puzzle on the player object. Entering a porta trigger arms it, then the
 * buttons must be touched as pulsante1, 2, 3, 4, 2, 1, each correct touch raising sequenza by one.
 * Any other touch plays this object's sound, adds an error and resets sequenza to 0. At sequenza
 * 6, staying in a portatrigger pushes its parent rigidbody toward this object's left. Two errors
 * switch off the PlayerController and load livello2 after five seconds.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class sequenzal3 : MonoBehaviour
{
    bool Pulsante = false;
    public int sequenza = 0;
    public int errori = 0;
    PlayerController scripting;
    /// <summary>
    /// Counts armings by porta; a mistake disarms the puzzle only while this is below 2.
    /// </summary>
    int i = 0;
    // Start is called before the first frame update
    void Start()
    {
        scripting = GetComponent<PlayerController>();
    }

    void Cambio()
    {
        {
            SceneManager.LoadScene("livello2");
        }
    }

    void Audiono()
    {
        scripting.enabled = false;
        Invoke("Cambio", 5f);
    }
    // Update is called once per frame
    void Update()
    {

        if (errori == 2)
        {
            // Checked every frame, so while errori equals 2 Audiono is scheduled again on each
            // frame.
            Invoke("Audiono", 0f);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("porta") && Pulsante == false)
        {
            Pulsante = true;
            i++;
        }

        if (other.gameObject.CompareTag("pulsante1") && Pulsante == true)
        {
            // pulsante1 opens and closes the order, so it is accepted both at 0 and at 5.
            if (sequenza == 0 || sequenza == 5)
                sequenza++;
            else
            {
                AudioSource PortaAudion = GetComponent<AudioSource>();
                PortaAudion.Play();
                errori++;
                sequenza = 0;
                // The first time armed, a mistake requires re-entering porta; after the second
                // arming the puzzle stays armed.
                if (i < 2)
                    Pulsante = false;
            }


        }

        if (other.gameObject.CompareTag("pulsante2") && Pulsante == true)
        {
            // pulsante2 is the second and fifth step: accepted at 1 and at 4, so after pulsante4
            // the order runs back through pulsante2.
            if (sequenza == 1 || sequenza == 4)

                sequenza++;
            else
            {
                AudioSource PortaAudion = GetComponent<AudioSource>();
                PortaAudion.Play();
                errori++;
                sequenza = 0;
                if (i < 2)
                    Pulsante = false;
            }


        }
        if (other.gameObject.CompareTag("pulsante3") && Pulsante == true)
        {
            // Example: at sequenza 5 only pulsante1 is accepted, so touching pulsante3 there lands
            // in the else branch and restarts from 0.
            if (sequenza == 2)
                sequenza++;
            else
            {
                AudioSource PortaAudion = GetComponent<AudioSource>();
                PortaAudion.Play();
                errori++;
                sequenza = 0;
                if (i < 2)
                    Pulsante = false;
            }
        }
        if (other.gameObject.CompareTag("pulsante4") && Pulsante == true)
        {
            if (sequenza == 3)
                sequenza++;
            else
            {
                AudioSource PortaAudion = GetComponent<AudioSource>();
                PortaAudion.Play();
                errori++;
                sequenza = 0;
                if (i < 2)
                    Pulsante = false;
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {

        if (sequenza == 6 && other.gameObject.CompareTag("portatrigger"))
        {


            // Runs only at sequenza 6, on every physics step the player stays inside the trigger.
            other.GetComponentInParent<Rigidbody>().AddForce(transform.right * -150000f);

        }
    }
}
