/*
 * Marks this object to survive scene loads once Start runs.
 */
using UnityEngine;

public class DontDestroy_OnLOad : MonoBehaviour {

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
