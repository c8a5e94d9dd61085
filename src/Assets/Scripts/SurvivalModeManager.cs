/*
 * Counts survival kills: each EnemyKilled call adds one and writes the total into the Killed text,
 * and the first started instance becomes m_instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurvivalModeManager : MonoBehaviour {
	public static SurvivalModeManager m_instance;
	public FPSPlayer play;
	public GameObject RevivePanel;
	public Text Killed;
	int enemykilled;
	// Use this for initialization
	void Start () {
		if(m_instance == null){
			m_instance = this;
		}
	}

	public void EnemyKilled(){
		enemykilled++;
		Killed.text = enemykilled.ToString();
	}
}
