using UnityEngine;

public class CarController : MonoBehaviour
{
    public float driftAngle; // angle in radians between where the car faces and where it moves, read by SkidMarksManager

    Rigidbody body;

    void Start()
    {
        body = GetComponent<Rigidbody>();
    }

    void Update()
    {
        // Vector3.Angle is 0 when the car stands still, so no drift is seen then.
        driftAngle = Vector3.Angle(transform.forward, body.velocity) * Mathf.Deg2Rad;
    }
}
