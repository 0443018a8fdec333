/*
 * Drives the game's scripts from standard input in place of the engine. Main asks for scene 0,
 * then hands each line to Run, which carries out the command and afterwards builds any scene that
 * a script or Main has asked for. BuildMenu and BuildGameplay fill the shared scene list and wire
 * the fields the scripts read, with output muted; then every active script's Start runs. Time
 * passes only through wait and esc, which call each enabled script's Update and then step the
 * clock. Each command ends with a status line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.Cameras;
using UnitySampleAssets.Vehicles.Car;

/// <summary>
/// Example host: does the engine's part. It builds the loaded scene, starts its scripts, then
/// carries out one command a line from standard input.
/// </summary>
public static class Program
{
    /// <summary>
    /// Unscaled seconds one Frame covers; Time.Step multiplies this by timeScale, so at timeScale 0
    /// frames still pass but game time does not.
    /// </summary>
    const float FrameSeconds = 0.5f;
    /// <summary>
    /// Index of the scene last built, set only in Run; it picks who receives plain commands and
    /// whether the status line shows the timer.
    /// </summary>
    public static int Scene;

    public static void Main()
    {
        // This only records the request: the first loop pass runs an empty line, which does
        // nothing, so that Run then builds scene 0.
        Application.LoadLevel(0);
        for (string line = ""; line != null; line = Console.ReadLine())
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // A failing command, such as move on a name Find cannot see, is printed as an
                // error, and the loop goes on with the next line.
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    public static void Run(string command)
    {
        // Empty entries are dropped, so a blank line leaves no words and FirstOrDefault gives
        // null.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                // Counts frames while t is below the number: wait 2 runs at t 0, 0.5, 1 and 1.5,
                // which is four frames; wait 1.2 runs three frames, so a part frame rounds up.
                for (float t = 0; t < Number(words[1]); t += FrameSeconds)
                {
                    Frame();
                }
                break;
            case "esc":
                Input.Press(KeyCode.Escape);
                Frame();
                break;
            case "move":
                // Find sees active objects only, so a hidden or unknown name gives null and the
                // command fails.
                GameObject.Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            case "end3":
                GameObject.Find("level3end").SendMessage("OnTriggerEnter", GameObject.Find("end3").GetComponent<Collider>());
                break;
            default:
                // Any other first word is a method name, sent to the canvas in scene 0 or to the
                // GameManager object otherwise; further words are ignored.
                GameObject.Find(Scene == 0 ? "Canvas" : "GameManager").SendMessage(words[0]);
                break;
        }
        // A load asked for during the command, or by Main, is taken only now, after the command
        // has returned; TakeLoad has already cleared the old scene.
        int index = Application.TakeLoad();
        if (index >= 0)
        {
            Scene = index;
            // Building is not what the player sees: objects that start hidden print nothing.
            TextWriter output = Console.Out;
            // Muting keeps the shown and hidden lines that building prints out of the output.
            Console.SetOut(TextWriter.Null);
            if (index == 0)
            {
                BuildMenu();
            }
            else
            {
                BuildGameplay();
            }
            // Output is restored before Start, so what the scripts do on starting is printed.
            Console.SetOut(output);
            CallScripts("Start");
        }
        Console.WriteLine("[scene " + Scene + ", timeScale " + Time.timeScale
            + (Scene == 1 ? ", timer " + GameObject.Find("txtTimer").GetComponent<Text>().text : "") + "]");
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Frame()
    {
        CallScripts("Update");
        Time.Step(FrameSeconds);
    }

    static void CallScripts(string name)
    {
        foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
        {
            // Private methods count too, so Start and Update are found whatever their access;
            // scripts on inactive objects are never found, and disabled ones are skipped below.
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (script.enabled && method != null)
            {
                // DoNotWrapExceptions lets a script's own exception reach Main with its message,
                // rather than a TargetInvocationException.
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    static Transform Place(string name, float x, float z)
    {
        GameObject placed = new GameObject(name);
        placed.transform.position = new Vector3(x, 0, z);
        return placed.transform;
    }

    static GameObject Vehicle(string name, float x)
    {
        GameObject vehicle = Place(name, x, -100).gameObject;
        // The camera target is this child; AutoCam names the vehicle it follows through the
        // target's parent.
        Place("CamTarget", x, -100).parent = vehicle.transform;
        return vehicle;
    }

    // Scene 0: the main menu and the panels it is wired to.
    public static void BuildMenu()
    {
        CanvasMenu menu = new GameObject("Canvas").AddComponent<CanvasMenu>();
        menu.mainMenuAnim = menu.gameObject.AddComponent<Animator>();
        menu.pleaseWait = new GameObject("pleaseWait");
        menu.menu = new GameObject("menu");
        menu.levelselection = new GameObject("levelselection");
        menu.help = new GameObject("help");
        menu.like = Hidden("like");
        menu.exit = new GameObject("exit");
    }

    // Scene 1, for every level: what GameManager, LevelManager and level3end find or are wired to.
    public static void BuildGameplay()
    {
        GameObject excavator = Vehicle("PlayerExcavator", 0);
        excavator.AddComponent<CarUserControl>();
        GameObject truck = Vehicle("PlayerTruck", 20);
        truck.AddComponent<Rigidbody>();
        truck.AddComponent<CarUserControl>();
        truck.AddComponent<TruckControl>();
        new GameObject("txtTimer").AddComponent<Text>();
        new GameObject("CarTiltControlWithButtons").AddComponent<Animator>();
        new GameObject("Car Camera Rig").AddComponent<AutoCam>();
        new GameObject("btnPaused");
        new GameObject("Steering").AddComponent<Scrollbar>().value = 0.1f;
        new GameObject("end3").AddComponent<Collider>();
        level3end end = new GameObject("level3end").AddComponent<level3end>();
        end.brige = Hidden("BridgeBuilt");
        end.brigepart = new GameObject("BridgePart");

        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
        game.excavator = excavator.transform;
        game.truck = truck.transform;
        game.Ptruck = truck;
        game.Prolar = Vehicle("PlayerRolar", 40);
        game.pmover = Vehicle("PlayerMover", 60);
        game.ppainter = Vehicle("PlayerPainter", 80);
        game.pmixer = Vehicle("PlayerMixer", 100);
        game.pcrane = Vehicle("Crane", 120);
        game.ptrucck = Vehicle("SecondTruck", 140);
        game.cameracreane = new GameObject("CameraCrane");
        game.ControlsExcavator = new GameObject("ControlsExcavator");
        game.ControlsTruck = new GameObject("ControlsTruck");
        game.endArrow = Enumerable.Range(1, 5).Select(i => Hidden("EndArrow" + i)).ToArray();
        game.mud1 = Hidden("Mud1");
        game.mud2 = Hidden("Mud2");
        game.mud3 = Hidden("Mud3");
        game.truckloded = Hidden("TruckLoaded");
        game.end1 = Hidden("End1");
        game.bridge = Hidden("Bridge");
        game.drivingcontrol = new GameObject("DrivingControl");
        game.cranecontrol = new GameObject("CraneControl");
        game.storyTeller = new GameObject("StoryTeller");
        game.btnNext = new GameObject("btnNext");

        LevelManager levels = game.gameObject.AddComponent<LevelManager>();
        // Spawns for level n sit at x n*100, and each list is indexed n-1: level 3's truck spawn
        // is (300, 0, 50) and its player spawn is (300, 0, 0).
        for (int level = 1; level <= 5; level++)
        {
            levels.truckSpawns.Add(Place("TruckSpawn" + level, level * 100, 50));
            levels.playerSpawns.Add(Place("PlayerSpawn" + level, level * 100, 0));
            levels.placingSpawns.Add(Place("PlacingSpawn" + level, level * 100, 100));
        }
    }
}
