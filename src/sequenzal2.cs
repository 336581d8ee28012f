/*
 * Runs the four-button version of the puzzle on the player object. Entering a porta trigger arms
 * it, and pulsante1 to pulsante4 must be touched in that order, each correct touch raising
 * sequenza by one. A wrong or repeated button plays this object's sound, adds an error and resets
 * sequenza to 0. After all four, staying in a portatrigger pushes its parent rigidbody toward this
 * object's left. Two errors switch off the PlayerController and load livello2 after five seconds.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class sequenzal2 : MonoBehaviour
{
    bool Pulsante = false;
    public int sequenza = 0;
    public int errori = 0;
    PlayerController scripting;
    /// <summary>
    /// Counts armings by porta; mistakes disarm the puzzle only while it is below 2.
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
        // With PlayerController off, its input, turning, moving and jumping stop for the five
        // seconds before Cambio runs.
        scripting.enabled = false;
        Invoke("Cambio", 5f);
    }
    // Update is called once per frame
    void Update()
    {

        if (errori == 2)
        {
            // While errori equals 2 this schedules Audiono again on each frame.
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
            if (sequenza == 0)
                sequenza++;
            else
            {
                AudioSource PortaAudion = GetComponent<AudioSource>();
                PortaAudion.Play();
                errori++;
                sequenza = 0;
                // After the first arming a mistake means re-entering porta; once armed a second
                // time, Pulsante stays true and porta can no longer raise i.
                if (i < 2)
                    Pulsante = false;
            }


        }

        if (other.gameObject.CompareTag("pulsante2") && Pulsante == true)
        {
            if (sequenza == 1)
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
            // Example: pulsante1, 2, 3, 4 take sequenza 0 to 4; touching pulsante4 again at 4
            // lands here, adds an error and resets to 0.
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

        if (sequenza == 4 && other.gameObject.CompareTag("portatrigger"))
        {


            // Runs only at sequenza 4, on every physics step the player stays inside, with a force
            // of 150000 along this object's negative right axis.
            other.GetComponentInParent<Rigidbody>().AddForce(transform.right * -150000f);

        }
    }
}
