using UnityEngine;

public class PiezeTimer : MonoBehaviour
{
    /// <summary>
    /// Counter length for the start countdown.
    /// </summary>
    public int PiezeTime = 3; // value for the counter

    public void StartCounter() // sent by Loading_Manager.StartPiece when the level starts
    {
        print(PiezeTime);
        if (PiezeTime > 0) Invoke("CountDown", 1f); // one number a second, down to 0
    }

    void CountDown()
    {
        PiezeTime--;
        StartCounter();
    }
}
