// Does the engine's part for the scripts in src/: holds the build list, builds each scene's objects
// as its scene would, reads typed input one line a frame and runs the frames.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game
{
    /// <summary>
    /// Build sets this to each level's Player object. It is null until a level is built, and Type
    /// reads it only outside scene 0.
    /// </summary>
    public GameObject player;

    public static void Main()
    {
        var game = new Game();
        // Stops at the end of input, or before the next line once a frame has called
        // Application.Quit.
        for (string line; !Application.quitAsked && (line = Console.ReadLine()) != null;)
            game.Type(line);
    }

    public Game()
    {
        // These statics are reset for each new Game. The scene's objects and pending Invoke calls
        // are cleared only when the load of scene 0 is taken in the first frame.
        Input.axes.Clear();
        Application.quitAsked = false;
        SceneManager.buildList = new[] { "Mainmenu", "Livello2", "Livello3", "Livello4" };
        SceneManager.LoadScene(0);
    }

    public void Type(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length == 0 ? "" : words[0];
        // A readable command runs one frame, except wait, which runs seconds / deltaTime rounded:
        // "wait 1" gives 50 frames, and "wait 0" gives none and only prints the state.
        int frames = 1;
        float value;
        // A press lasts a single frame because Frame clears Input.down at its end, while an axis
        // keeps its value until it is set again.
        if (words.Length == 2 && verb == "press")
            Input.down.Add(words[1]);
        else if (words.Length == 3 && verb == "axis" && Number(words[2], out value))
            Input.axes[words[1]] = value;
        else if (words.Length == 2 && verb == "wait" && Number(words[1], out value) && value >= 0)
            frames = (int)Math.Round(value / Time.deltaTime);
        else if (words.Length != 2 || verb != "enter" && verb != "stay")
        {
            // && binds tighter than ||, so enter or stay with one tag passes; anything else runs
            // no frame.
            Console.WriteLine("cannot read \"" + line + "\": type press NAME, axis NAME VALUE, enter TAG, stay TAG or wait SECONDS");
            return;
        }
        // The last word is the tag, and it is used only by enter and stay.
        for (int i = 0; i < frames && !Application.quitAsked; i++)
            Frame(verb == "enter" ? "OnTriggerEnter" : verb == "stay" ? "OnTriggerStay" : null, words[words.Length - 1]);
        int scene = SceneManager.GetActiveScene().buildIndex;
        Console.WriteLine(SceneManager.buildList[scene] + (scene == 0 ? "" : " player " + player.transform.position
            + " heading " + player.transform.eulerAngles.y.ToString("F1", CultureInfo.InvariantCulture)
            + " velocity " + player.GetComponent<Rigidbody>().velocity));
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any machine locale.
    /// </summary>
    static bool Number(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    // A pending scene load first, then FixedUpdate, the trigger message to the player and to the
    // object tagged so, Update, and the Invoke calls that are due.
    void Frame(string trigger, string tag)
    {
        // Decimal keeps the sum of 0.02 steps exact, so an Invoke due in 7 seconds falls due after
        // exactly 350 frames.
        Time.clock += (decimal)Time.deltaTime;
        // Taking the load before any message means a scene asked for in an Update is built at the
        // next frame, and the old objects get no further messages.
        int load = SceneManager.TakePendingLoad();
        if (load >= 0)
            Build(load);
        Send("FixedUpdate");
        if (trigger != null)
        {
            // Only active objects match, so a deactivated button can no longer be triggered.
            var other = SceneManager.objects.Find(o => o.activeSelf && o.CompareTag(tag));
            if (other == null || player == null)
                Console.WriteLine("nothing tagged " + tag + " here");
            else
            {
                // Each side gets the message with the other's Collider, as a trigger pair does.
                player.SendMessage(trigger, other.GetComponent<Collider>());
                other.SendMessage(trigger, player.GetComponent<Collider>());
            }
        }
        Send("Update");
        MonoBehaviour.RunInvokes();
        Input.down.Clear();
    }

    static void Send(string message)
    {
        foreach (var o in SceneManager.objects)
            o.SendMessage(message);
    }

    // Scene 0 is the main menu; 1 to 3 are the levels, the first with three buttons.
    void Build(int scene)
    {
        if (scene == 0)
        {
            var menu = new GameObject("Mainmenu");
            menu.AddComponent<Mainmenu>();
            menu.AddComponent<exit>();
        }
        else
        {
            var camera = new GameObject("Camera");
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraController>();
            new GameObject("exit").AddComponent<exit>();
            player = Trigger("Player");
            player.AddComponent<Rigidbody>();
            player.AddComponent<AudioSource>();
            var feet = new GameObject("groundChecker");
            feet.transform.parent = player.transform;
            player.AddComponent<PlayerController>().groundChecker = feet.transform;
            if (scene == 1)
                player.AddComponent<Sequenza>();
            else if (scene == 2)
                player.AddComponent<sequenzal2>();
            else
                player.AddComponent<sequenzal3>();
            Button<ButtonPorta>("porta");
            // Level 1 has pulsante1 to pulsante3; the other levels have pulsante1 to pulsante4.
            for (int n = 1; n <= (scene == 1 ? 3 : 4); n++)
                Button<ButtonPress>("pulsante" + n);
            var door = new GameObject("door");
            door.AddComponent<Rigidbody>();
            // Parenting the trigger to the door lets GetComponentInParent from the trigger reach
            // the door's Rigidbody.
            Trigger("portatrigger").transform.parent = door.transform;
            Trigger("nextlevel");
        }
        // Start is sent after every object exists, so each Start can find the others.
        Send("Start");
    }

    static GameObject Trigger(string tag)
    {
        // The name and tag are the same string, so Frame can find the object by tag and pass its
        // Collider.
        var trigger = new GameObject(tag) { tag = tag };
        trigger.AddComponent<Collider>();
        return trigger;
    }

    static void Button<T>(string tag) where T : MonoBehaviour, new()
    {
        var button = Trigger(tag);
        button.AddComponent<AudioSource>();
        button.AddComponent<T>();
    }
}
