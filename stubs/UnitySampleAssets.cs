// Stand-in for Unity's sample assets (the camera rig and the car's input): only what the game's
// scripts call. The camera keeps the target it is given and prints whom it follows.
using UnityEngine;

namespace UnitySampleAssets.Cameras
{
    public class AutoCam : MonoBehaviour
    {
        public Transform Target { get; private set; }

        public void SetTarget(Transform newTransform)
        {
            Target = newTransform;
            Debug.Log("camera follows " + newTransform.parent.name);
        }
    }
}

namespace UnitySampleAssets.Vehicles.Car
{
    // Turned on, it gives the player's input to its vehicle.
    public class CarUserControl : MonoBehaviour
    {
    }
}
