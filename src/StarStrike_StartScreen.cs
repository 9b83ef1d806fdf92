/*
 * Keeps the BackgroundMusic object alive across scene loads once the start screen starts.
 */
using UnityEngine;

class StarStrike_StartScreen:MonoBehaviour {
	void Start () {
		Object.DontDestroyOnLoad(GameObject.Find("BackgroundMusic"));
	
	}
	
}
