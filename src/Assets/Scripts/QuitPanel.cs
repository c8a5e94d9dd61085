/*
 * Backs the quit prompt: one button exits, the other hides it.
 */
using UnityEngine;

public class QuitPanel : MonoBehaviour {

	public GameObject quitPanel;

	public void QuitApp(){
		Application.Quit();
	}

	public void NotQuitApp(){
		quitPanel.SetActive(false);
	}
}
