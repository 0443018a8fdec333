/*
 * Positions the level's vehicles at scene start by taking, from spawn lists filled in the
 * inspector, the entry at index Level minus one, so level 3 uses truckSpawns[2]. All truck and
 * placing markers are hidden first. Then only the current level's placing marker is shown again
 * and published through TargetPlacingSpawn. It reads GameManager's static vehicle fields, so those
 * must already be assigned when this Start runs, and each list needs at least Level entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static Transform TargetPlayerSpawn = null;
    public static Transform TargetTruckSpawn = null;
    public static Transform TargetPlacingSpawn;
    /// <summary>
    /// The three lists are parallel by level: entry i belongs to level i + 1.
    /// </summary>
    public List<Transform> truckSpawns = new List<Transform>();
    public List<Transform> playerSpawns = new List<Transform>();
    public List<Transform> placingSpawns = new List<Transform>();

    void Start()
    {
        Debug.Log(Preferences.Instance.Level);
        foreach (Transform spawn in truckSpawns)
        {
            spawn.gameObject.SetActive(false);
        }

        foreach (Transform spawn in placingSpawns)
        {
            spawn.gameObject.SetActive(false);
        }
        // The vehicle moved to the truck spawn depends on the level. The excavator is always
        // placed at its player spawn afterwards.
        if (Preferences.Instance.Level == 3)
        {
            TargetTruckSpawn = truckSpawns[Preferences.Instance.Level - 1].transform;
            GameManager.PlayerTruck.transform.position = TargetTruckSpawn.position;
            GameManager.PlayerTruck.transform.rotation = TargetTruckSpawn.rotation;
        }
        else if (Preferences.Instance.Level == 4)
        {
            TargetTruckSpawn = truckSpawns[Preferences.Instance.Level - 1].transform;
            GameManager.PlayerRolar.transform.position = TargetTruckSpawn.position;
            GameManager.PlayerRolar.transform.rotation = TargetTruckSpawn.rotation;
        }
        else if (Preferences.Instance.Level == 5)
        {
            TargetTruckSpawn = truckSpawns[Preferences.Instance.Level - 1].transform;
            GameManager.PlayerRolar.transform.position = TargetTruckSpawn.position;
            GameManager.PlayerRolar.transform.rotation = TargetTruckSpawn.rotation;
        }
        else
        {
            TargetTruckSpawn = truckSpawns[Preferences.Instance.Level - 1].transform;
            GameManager.PlayerPainter.transform.position = TargetTruckSpawn.position;
            GameManager.PlayerPainter.transform.rotation = TargetTruckSpawn.rotation;
        }

        TargetPlayerSpawn = playerSpawns[Preferences.Instance.Level - 1].transform;
        GameManager.PlayerExcavator.transform.rotation = TargetPlayerSpawn.rotation;
        GameManager.PlayerExcavator.transform.position = TargetPlayerSpawn.position;

        placingSpawns[Preferences.Instance.Level - 1].gameObject.SetActive(true);
        TargetPlacingSpawn = placingSpawns[Preferences.Instance.Level - 1].transform;
    }
    void Update()
    {

    }
}
