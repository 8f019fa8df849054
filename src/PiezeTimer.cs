using UnityEngine;

public class PiezeTimer : MonoBehaviour
{
    /// <summary>
    /// Counter length for the start countdown.
    /// </summary>
    public int PiezeTime = 3; // value for the counter
}
