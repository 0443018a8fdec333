using UnityEngine;

/// <summary>
/// Picks up sand with the excavator; pickingCount counts the loads, and GameManager logs it.
/// </summary>
public class SandPicker : MonoBehaviour
{
    public static int pickingCount;
}
