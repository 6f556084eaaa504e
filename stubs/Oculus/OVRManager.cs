// Stand-in for the Oculus SDK's OVRManager: no headset here. Its display's RecenterPose turns the camera
// controller it sits on back to the rotation it had when the manager woke.
using UnityEngine;

public class OVRManager : MonoBehaviour
{
    public OVRDisplay display { get; private set; }

    void Awake()
    {
        display = new OVRDisplay(transform);
    }
}

public class OVRDisplay
{
    readonly Transform cameraController;
    readonly Quaternion start;

    public OVRDisplay(Transform cameraController)
    {
        this.cameraController = cameraController;
        start = cameraController.rotation;
    }

    public void RecenterPose()
    {
        cameraController.rotation = start;
        MonoBehaviour.print("Recentered: " + start);
    }
}
