/*
 * Runs a button puzzle on the player object. Entering a porta trigger arms it, then pulsante1,
 * pulsante2 and pulsante3 must be touched in that order, each correct touch raising sequenza by
 * one. A wrong button plays this object's sound, adds an error and restarts the order from 0. At
 * sequenza 3, staying in a portatrigger pushes that collider's parent rigidbody toward this
 * object's left. When errori reaches 2, the PlayerController on this object is switched off and
 * livello2 loads five seconds later.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class Sequenza : MonoBehaviour
{
    bool Pulsante = false;
    public int sequenza = 0;
    public int errori = 0;
    PlayerController scripting;
    /// <summary>
    /// Counts how often porta armed the puzzle; a mistake disarms it only while this is below 2.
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
            // Example: pulsante1, pulsante2, then pulsante1 again takes sequenza 0, 1, 2, and then
            // this else branch sets errori to 1 and sequenza back to 0.
            if (sequenza == 0)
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

    }

    private void OnTriggerStay(Collider other)
    {

        if (sequenza == 3 && other.gameObject.CompareTag("portatrigger"))
        {


            // Applied on every physics step the player stays in the trigger, along the negative of
            // this object's right axis.
            other.GetComponentInParent<Rigidbody>().AddForce(transform.right * -150000f);

        }
    }
}
