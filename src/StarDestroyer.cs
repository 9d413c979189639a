/*
 * Removes this component from its GameObject on the first frame, leaving the object.
 */
using UnityEngine;

public class StarDestroyer : MonoBehaviour {

	void Start () {
        Destroy(this);
	}
	
	void Update () {
	}
}
