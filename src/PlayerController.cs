/*
 * Moves a character relative to the main camera. Each frame it reads raw axis input, turns the
 * body toward the input direction offset by the camera's yaw, and moves it along its own forward
 * axis. A jump press is stored in Update and used in the next FixedUpdate, only when a sphere at
 * groundChecker touches the Ground layers. Touching a nextlevel trigger loads the next scene in
 * build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PlayerController : MonoBehaviour
{
    public float velocita = 5;
    public float velocitaturn = 10;

    public bool terreno = true;
    public Transform groundChecker;
    public LayerMask Ground;
    public float GroundDistance = 0.2f;

    Vector2 input;
    bool salto;
    float angle;
    Quaternion targetrotation;
    Transform cam;
    Rigidbody rb;

    private void Start()
    {
        cam = Camera.main.transform;
        rb = GetComponent<Rigidbody>();
        terreno = true;
    }
    private void Update()
    {
        terreno = Physics.CheckSphere(groundChecker.position, GroundDistance, Ground, QueryTriggerInteraction.Ignore);
        GetInput();
        // Both axes must stay under 1 to skip moving: keys give 0 or ±1, so a stick held at (0.7,
        // 0.7) also returns here.
        if (Mathf.Abs(input.x) < 1 && Mathf.Abs(input.y) < 1)
            return;
        CalculateDirection();
        Rotate();
        Move();
    }
    void GetInput()
    {
        input.x = Input.GetAxisRaw("Horizontal");
        input.y = Input.GetAxisRaw("Vertical");
        if (Input.GetButtonDown("Jump"))
            salto = true;
    }
    void CalculateDirection()
    {
        // Atan2(x, y) measures from forward: input (1, 0) gives 90 degrees, and adding the camera
        // yaw turns that into the camera's right.
        angle = Mathf.Atan2(input.x, input.y);
        angle = Mathf.Rad2Deg * angle;
        angle += cam.eulerAngles.y;
    }
    void Rotate()
    {
        targetrotation = Quaternion.Euler(0, angle, 0);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetrotation, velocitaturn * Time.deltaTime);
    }
    void Move()
    {
        transform.position += transform.forward * velocita * Time.deltaTime;
    }

    private void FixedUpdate()
    {

        // The press is kept from Update until this physics step, which uses it once.
        if (salto && terreno == true)
        {
            // Sets the whole velocity, so any horizontal rigidbody velocity is cleared at takeoff.
            rb.velocity = new Vector3(0, 6, 0);
            terreno = false;
        }
        salto = false;

    }

    private void OnTriggerEnter(Collider other)
    {


        if (other.gameObject.CompareTag("nextlevel"))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
