/*
 * Revives the player after a rewarded ad. Adbutton hands the revive method to the ad helper as a
 * callback. The revive undoes what the level or survival manager did on death: it resets health to
 * 100 and reactivates the player and the weapons.
 */
using UnityEngine;
public class AplovinAd : MonoBehaviour {
	public GameObject fpsMainPlayer;
	public static AplovinAd instance;
	private bool IsPreloadingRewardedVideo;
	// Use this for initialization

	void Start () {
		if(instance == null){
			instance = this ;
		}

		InvokeRepeating("afteragain",1.0f,1.0f);
	}
	void afteragain(){
		
	}

	// Update is called once per frame
	void Update () {
		
		}

	public void Adbutton(){
		UIData._Instance.ShowAdXX(this.watchVideotoRevive);
	}

	/// <summary>
	/// Unfreezes the time that PlayerDiedFun stopped. It handles whichever manager sits on this
	/// same object, so one component serves both modes.
	/// </summary>
	public void watchVideotoRevive(){
		Time.timeScale = 1;
		if(GetComponent<LevelManager>()!= null){
			GetComponent<LevelManager>().play.hitPoints = 100;
			GetComponent<LevelManager>().RevivePanel.SetActive(false);
			GetComponent<LevelManager>().LevelPanels[6].SetActive(true);
			fpsMainPlayer.SetActive(true);
			if(WeaponSystemControll.instance)
			{
				WeaponSystemControll.instance.AllGunsOn();
			}
		}
		if(GetComponent<SurvivalModeManager>()!= null){
			GetComponent<SurvivalModeManager>().play.hitPoints = 100;
			GetComponent<SurvivalModeManager>().RevivePanel.SetActive(false);
			fpsMainPlayer.SetActive(true);
			if(WeaponSystemControll.instance)
			{
				WeaponSystemControll.instance.AllGunsOn();
			}
		}
	}

}
