/*
 * Destroys its game object a number of seconds after Start, set by the Time field.
 */
using UnityEngine;

public class TimeObjectDestruct : MonoBehaviour {

    public float Time = 3;

    void Start () {
        Invoke("_Destroy", Time);
    }

    void _Destroy () {
        Destroy(gameObject);
    }
}
