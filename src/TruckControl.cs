using UnityEngine;

/// <summary>
/// The truck's own driving script. GameManager turns it off where the truck is not driven.
/// </summary>
public class TruckControl : MonoBehaviour
{
}
