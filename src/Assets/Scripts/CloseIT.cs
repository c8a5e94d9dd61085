/*
 * Hides its own game object, for use as a close-button handler.
 */
using UnityEngine;

public class CloseIT : MonoBehaviour {

	public void Close(){
		gameObject.SetActive(false);
	}
}
