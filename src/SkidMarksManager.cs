using UnityEngine;

public class SkidMarksManager : MonoBehaviour {

    public Transform SkidMark; // skid onject to instantiate 
    public WheelCollider LeftWHeel; // wheel koliders to calculate the state of the friction on 
    public WheelCollider RightWHeel;
    public Transform LeftParent; // these transforms determine the skid binding parents transforms
    public Transform RightParent; // so that when the wheel turns the skid turns witht the wheel
    public CarController controller; // refrence for the car controller to see the state of in what direction the wheel is turning

    /// <summary>
    /// Threshold compared against controller.driftAngle; skids start only above it.
    /// </summary>
    public float driftAngle = 0.4f; // on what condition to instantiate

    Transform left;
    Transform Right;

    void Start () {
    }
	
	void Update () {

        if (LeftWHeel.isGrounded) // left wheel biding
        {
            if (controller.driftAngle > driftAngle) // if the angle is more than the required angle
            {
                // Only one skid is attached per wheel at a time; an empty parent means the last
                // one was let go.
                if (LeftParent.childCount == 0) // and if there is no aktive skid on the bind parent (so we know where the wheel is turning)
                {
                    left = Instantiate(SkidMark, LeftParent.transform.position, LeftParent.transform.rotation); // instantiate a skigMark
                    left.transform.parent = LeftParent; // make it follow the wheel
                    left.transform.localPosition = Vector3.zero;
                }
            } else if (left != null) // else if the skid meets the no instance conditions and there is a skid left, leave it into the world so it will be static
            {
                    // Unparenting leaves the mark where it is, so it stays behind on the ground.
                    left.parent = null; // static
            }
        } else if (left != null) left.parent = null; // endif the skid left the track

        if (RightWHeel.isGrounded) // like the left part
        {
            if (controller.driftAngle > driftAngle)
            {
                if (RightParent.childCount == 0)
                {
                    // Same steps as the left wheel, with its own parent and its own reference.
                    Right = Instantiate(SkidMark, RightParent.transform.position, RightParent.transform.rotation);
                    Right.transform.parent = RightParent;
                    Right.transform.localPosition = Vector3.zero;
                }
            }
            else if (Right != null)
            {
                Right.parent = null;
            }
        }
        else if (Right != null) Right.parent = null;
    }
}
