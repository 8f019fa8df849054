using UnityEngine;

public class CameraPointChanger : MonoBehaviour
{
    public Transform[] CameraPoints; // the places the menu camera can stand at

    public void ChangeCameraAngle(int index) // moves the menu camera to the chosen point
    {
        transform.position = CameraPoints[index].position;
        transform.rotation = CameraPoints[index].rotation;
    }
}
