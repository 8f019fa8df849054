/*
 * Plays this object's AudioSource on each _TriggerSound call, looking the component up every time.
 */
using UnityEngine;

public class TriggerSound : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}

    public void _TriggerSound()
    {
        GetComponent<AudioSource>().Play();
    }
}
