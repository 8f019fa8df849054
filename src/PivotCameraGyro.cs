using UnityEngine;

public class PivotCameraGyro : MonoBehaviour
{

    public int HasGyroControls; // remembers what the user choses at the setting panel

    float XZ; // Tilt Angle
    public float TiltMutiply = 1; // for faster tilting
    public float TiltSpeed = 4; // speed of the rotation

    void Start()
    {
        HasGyroControls = PlayerPrefs.GetInt("GyroToggle", 0); // setting the value to what the player has chosen
        // Disabling the component stops Update, so tilt is only picked up again after a restart.
        if (HasGyroControls == 0) { enabled = false; } // if no rotation then don't calculate maths
    }

    void Update()
    {
        if (HasGyroControls == 1) // if the player chose the tilt settings
        {
            // Tilt under 0.05 counts as level, and the angle eases back to 0 at half speed.
            if (Mathf.Abs(Input.acceleration.x) < 0.05f) { XZ = Mathf.MoveTowards(XZ, 0, TiltSpeed / 2 * Time.smoothDeltaTime); } // disable the rotation when it is under the value of the rotation
            else { XZ = Mathf.MoveTowards(XZ, Input.acceleration.x, TiltSpeed * Time.smoothDeltaTime); } // get the tilting force from the phone and normalize it, then rotate the Camera pivot

            // The sign is flipped so the pivot rolls against the device tilt; TiltMutiply scales
            // the final angle.
            transform.localEulerAngles = new Vector3(0, 0, -XZ * TiltMutiply); // set the equation to tilt the pivot rotation
        }
    }
}
