/*
 * Runs one play session of the level scene. At start it finds the vehicles by name and publishes
 * them in static fields. It then uses Preferences.Instance.Level and the static level2check flag
 * to choose the vehicles, controls, camera target and countdown the level begins with. A repeating
 * timer counts the on-screen seconds down and triggers game over once they run out. Pause, game
 * over and level complete each play a canvas animation, and two seconds later setTimeScale freezes
 * time and audio; Continue cancels that freeze and restores them. Switching between excavator and
 * truck happens in two steps, with part of the control hand-over delayed by half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static so other scripts, such as LevelManager, can reach the vehicles. They are reassigned
    /// by name on every Start, so they hold this scene's objects only after that Start has run.
    /// </summary>
    public static GameObject PlayerExcavator = null;
    public static GameObject PlayerTruck = null;
    public static GameObject PlayerRolar;
    public static GameObject PlayerMover;
    public static GameObject PlayerPainter;
    public static GameObject PlayerMixer;
    public static GameObject Carane;
    public GameObject cameracreane;
    public GameObject ControlsExcavator;
    public GameObject ControlsTruck;
    public GameObject[] endArrow;
    public GameObject mud1, mud2, mud3;
    public GameObject truckloded;
    public GameObject end1;
    public GameObject bridge;
    public GameObject drivingcontrol;
    public GameObject cranecontrol;
    public Transform excavator;
    public Transform truck;
    public GameObject storyTeller;
    public GameObject btnNext;
    public GameObject Ptruck, Prolar, pmover, ppainter, pmixer, pcrane, ptrucck;

    private bool loadFlag;
    /// <summary>
    /// Static, so it keeps its value through the scene reload done by btnNextLevel. When true,
    /// level 1 starts in its second phase, with the loaded truck and the driving controls.
    /// </summary>
    public static bool level2check;
    private int successfulyPlaced;
    private Animator animationCanvas;
    Text txtTimer;


    void Start()
    {
        storyTeller.SetActive(false);
        // Restores time and sound, since setTimeScale may have left them at zero and paused before
        // the scene was reloaded.
        Time.timeScale = 1;
        AudioListener.pause = false;

        GSSdk.Instance.HideBanner();
        GSSdk.Instance.LogScreen("Play level: " + Preferences.Instance.Level);

        txtTimer = GameObject.Find("txtTimer").GetComponent<Text>();
        // The first tick comes two seconds in, after the switch below has written the starting
        // seconds into txtTimer.
        InvokeRepeating("timer", 2f, 1f);



        PlayerExcavator = GameObject.Find("PlayerExcavator");
        PlayerTruck = GameObject.Find("PlayerTruck");
        PlayerRolar = GameObject.Find("PlayerRolar");
        PlayerMover = GameObject.Find("PlayerMover");
        PlayerPainter = GameObject.Find("PlayerPainter");
        PlayerMixer = GameObject.Find("PlayerMixer");
        Carane = GameObject.Find("Crane");
        animationCanvas = GameObject.Find("CarTiltControlWithButtons").GetComponent<Animator>();

        // Each case sets the countdown start and chooses which vehicles and control sets are live.
        // Levels above 5 fall to the default of 400 seconds.
        switch (Preferences.Instance.Level)
        {
            case 1:
                // First phase of level 1. The truck is held still by disabling its control script
                // and making its Rigidbody kinematic, and the crane camera and crane controls are
                // shown.
                if (!level2check)
                {
                    txtTimer.text = "150";
                    Ptruck.GetComponent<TruckControl>().enabled = false;
                    Ptruck.GetComponent<Rigidbody>().isKinematic = true;

                    ActivateExcavator();
                    cranecontrol.SetActive(true);
                    drivingcontrol.SetActive(false);

                    cameracreane.SetActive(true);

                }


                else if (level2check)
                {
                    end1.SetActive(true);
                    txtTimer.text = "150";
                    truckloded.SetActive(true);
                    ActivateExcavator();
                    cranecontrol.SetActive(false);
                    drivingcontrol.SetActive(true);
                }
                break;
            case 2:
                cameracreane.SetActive(true);
                pcrane.transform.localPosition = new Vector3(12737.7f, 249.4f, 14114.5f);
                cranecontrol.SetActive(true);
                drivingcontrol.SetActive(false);

                txtTimer.text = "170";
                Ptruck.SetActive(true);
                Prolar.SetActive(false);
                ppainter.SetActive(false);
                pmover.SetActive(false);
                pmixer.SetActive(false);
                mud1.SetActive(true);
                mud2.SetActive(true);
                mud3.SetActive(true);

                break;
            case 3:
                txtTimer.text = "250";
                bridge.SetActive(true);
                ActivateTruck();
                pmixer.SetActive(false);
                Ptruck.SetActive(true);
                Prolar.SetActive(false);
                ppainter.SetActive(false);
                pmover.SetActive(false);
                ptrucck.SetActive(false);
                Ptruck.GetComponent<TruckControl>().enabled = false;
                GameObject.Find("Car Camera Rig").GetComponent<UnitySampleAssets.Cameras.AutoCam>().SetTarget(PlayerTruck.transform.FindChild("CamTarget"));
                break;
            case 4:
                txtTimer.text = "150";
                ActivateTruck();
                bridge.SetActive(true);
                Ptruck.SetActive(false);
                ppainter.SetActive(false);
                ptrucck.SetActive(false);
                Prolar.SetActive(true);
                pmover.SetActive(false);
                GameObject.Find("Car Camera Rig").GetComponent<UnitySampleAssets.Cameras.AutoCam>().SetTarget(PlayerRolar.transform.FindChild("CamTarget"));
                break;
            case 5:
                txtTimer.text = "150";
                bridge.SetActive(true);
                ActivateTruck();
                Ptruck.SetActive(false);
                ppainter.SetActive(true);
                Prolar.SetActive(false);
                ptrucck.SetActive(false);
                pmover.SetActive(false);
                pmixer.SetActive(false);
                GameObject.Find("Car Camera Rig").GetComponent<UnitySampleAssets.Cameras.AutoCam>().SetTarget(PlayerPainter.transform.FindChild("CamTarget"));
                break;
            default:
                txtTimer.text = "400";
                break;

        }

    }
    /// <summary>
    /// The label text is the only store of remaining time: each tick parses it, subtracts one and
    /// writes it back. Starting at "150", the label reads 0 after 150 ticks, and the next tick
    /// gives -1, which stops the repeat and calls GameOver.
    /// </summary>
    void timer()
    {
        int secondsLeft = int.Parse(txtTimer.text);
        secondsLeft--;
        if (secondsLeft < 0)
        {
            CancelInvoke("timer");
            GameOver();
        }
        else
        {
            txtTimer.text = secondsLeft.ToString();
        }

    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
        }
        Debug.Log("Sand picking count: " + SandPicker.pickingCount);
        // The story panel is shown only while the excavator is within 10 units of the truck, and
        // this is checked again every frame.
        float distanceToTruck = Vector3.Distance(excavator.position, truck.position);
        if (distanceToTruck < 10)
        {
            storyTeller.SetActive(true);
        }
        else
        {
            storyTeller.SetActive(false);
        }
    }
    void GameOver()
    {

        animationCanvas.Play("dialGameOver 0");
        // The two-second delay lets the game-over dialog animation play before setTimeScale
        // freezes time.
        StartCoroutine("setTimeScale", 2f);
    }

    /// <summary>
    /// The camera change and control enabling happen now. The rest of the hand-over, including
    /// disabling the truck's control, happens in LateActivatorExcavator half a second later.
    /// </summary>
    public void ActivateExcavator()
    {
        PlayerExcavator.GetComponent<UnitySampleAssets.Vehicles.Car.CarUserControl>().enabled = true;//activate Excavator control
        GameObject.Find("Car Camera Rig").GetComponent<UnitySampleAssets.Cameras.AutoCam>().SetTarget(PlayerExcavator.transform.FindChild("CamTarget"));
        ResetControls();
        Invoke("LateActivatorExcavator", 0.5f);
    }
    public void ActivateTruck()
    {
        // Indexed by level minus one, so endArrow needs at least as many entries as the highest
        // level that calls this; level 3 shows endArrow[2].
        endArrow[Preferences.Instance.Level - 1].SetActive(true);
        storyTeller.SetActive(false);

        GameObject.Find("Car Camera Rig").GetComponent<UnitySampleAssets.Cameras.AutoCam>().SetTarget(PlayerTruck.transform.FindChild("CamTarget"));
        ResetControls();
        Invoke("LateActivatorTruck", 0.5f);
    }

    void ResetControls()
    {
        // Every Scrollbar in the scene is set back to its midpoint, 0.5, before the other vehicle
        // takes control.
        Scrollbar[] objs = FindObjectsOfType(typeof(Scrollbar)) as Scrollbar[];
        foreach (Scrollbar scrollbar in objs)
        {
            scrollbar.value = 0.5f;
        }
    }
    void LateActivatorExcavator()
    {
        PlayerTruck.GetComponent<UnitySampleAssets.Vehicles.Car.CarUserControl>().enabled = false;
        // A drag of 5 slows the truck while it is not being driven; LateActivatorTruck sets it
        // back to 0.7 for driving.
        PlayerTruck.GetComponent<Rigidbody>().drag = 5f;
        ControlsTruck.SetActive(false);
        PlayerExcavator.GetComponent<UnitySampleAssets.Vehicles.Car.CarUserControl>().enabled = true;
        ControlsExcavator.SetActive(true);
    }

    void LateActivatorTruck()
    {
        ControlsExcavator.SetActive(false);
        PlayerTruck.GetComponent<UnitySampleAssets.Vehicles.Car.CarUserControl>().enabled = true;
        PlayerTruck.GetComponent<Rigidbody>().drag = 0.7f;
    }

    public void Paused()
    {
        animationCanvas.Play("dialPause");
        StartCoroutine("setTimeScale", 2f);
    }
    public void Continue()
    {
        // Stopping coroutines cancels a setTimeScale that is still waiting out its two seconds, so
        // resuming soon after Paused is not followed by a freeze.
        StopAllCoroutines();
        Time.timeScale = 1;
        AudioListener.pause = false;
        animationCanvas.Play("dialPauseOut");
    }

    IEnumerator setTimeScale(float t)
    {
        // WaitForSeconds runs on scaled time, so this wait ends before timeScale is set to zero.
        // GSSdk.ShowSequence(2) is called only when the PlayerPrefsX bool cts_unlock_remove_ads is
        // false.
        yield return new WaitForSeconds(t);
        Time.timeScale = 0;
        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            GSSdk.Instance.ShowSequence(2);
        }
        AudioListener.pause = true;
    }
    void UnloadTruckHere()
    {
    }

    void LevelComplete()
    {

        // Level 5 has no next level, which matches btnNextLevel, since that method only advances
        // below level 5.
        if (Preferences.Instance.Level == 5)
        { btnNext.SetActive(false); }
        successfulyPlaced += 1;
        // Read before any change, so the test further down compares the level with the unlock
        // value as it was on entry. Completing level 3 with LevelUnlock at 3 raises it to 4, while
        // replaying level 3 with LevelUnlock at 5 leaves it unchanged.
        int unlock = Preferences.Instance.LevelUnlock;
        Debug.Log("receiving lvl complete");
        Debug.Log("Level Finished");
        animationCanvas.Play("levelCompleteAnim");
        StartCoroutine("setTimeScale", 2f);
        GameObject.Find("btnPaused").SetActive(false);
        CancelInvoke("timer");
        if (level2check && Preferences.Instance.Level == 1)
        {
            Preferences.Instance.LevelUnlock = Preferences.Instance.LevelUnlock + 1;
        }
        if (Preferences.Instance.Level == unlock && Preferences.Instance.Level < 6)
        {
            Preferences.Instance.LevelUnlock = Preferences.Instance.LevelUnlock + 1;
        }
    }
    public void btnMenu()
    {
        // Scene index 0 is loaded for the menu; retry and next both reload scene index 1.
        Application.LoadLevel(0);
    }
    public void btnRetry()
    {
        Application.LoadLevel(1);
    }

    public void btnNextLevel()
    {

        if (Preferences.Instance.Level < 5)
        {
            // Level 1 is played twice. The first Next reloads the scene with level2check set
            // instead of raising Level, and only the second Next advances to the following level.
            if (Preferences.Instance.Level == 1 && !level2check)
            {
                Application.LoadLevel(1);
                level2check = true;

            }
            else
            {
                print("uper");
                Preferences.Instance.Level++;
                Application.LoadLevel(1);
            }
        }

    }

    /// <summary>
    /// Wrappers for the two activation methods, for use from buttons.
    /// </summary>
    public void Truck()
    {
        ActivateTruck();
    }
    public void Excavator()
    {
        ActivateExcavator();
    }

}
