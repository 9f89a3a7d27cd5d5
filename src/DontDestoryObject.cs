/*
 * Keeps the first instance alive across scene loads and destroys the game object of any later
 * duplicate.
 */
using UnityEngine;

public class DontDestoryObject : MonoBehaviour {

	static DontDestoryObject _instance;

	// Use this for initialization
	void Awake () {

		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad (this);
		} 
		else {
			if (this != _instance) {
				Destroy (this.gameObject);
			}
		}
	}
}
