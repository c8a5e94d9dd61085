/*
 * Runs a mission level. It loads the selected level from saved preferences, counts play time,
 * shows health and ammo, and moves between the pause, failed, completed and in-game panels held in
 * LevelPanels. Public methods let other components report kills, objective completion and player
 * death. Update ends the level once the objective is done and no enemies remain. Results go back
 * to preferences, which the next scene load reads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {
	public Text bulletTxt;
	public Level[] m_levels;
	public GameObject[] LevelPanels;
	public static int m_CurrentSelectedLevel = 0;
	public static int m_CurrentPanel;
	public GameObject Player;
	private bool Paused;
	public int Timer;
	public Text TimerText;
	private bool once;
	public static LevelManager m_instance;
	public Text TotalCash;
	public Text TotalTime;
	public Text Killed;
	public Text Killed2;
	int enemykilled;
	public GameObject Logic;
	public Slider Health;
	public FPSPlayer play;
	public GameObject MissionStatement;
	public GameObject RateUsPanel;
	public Text MissionText;
	public string[] Missions;
	public static int counting;
	bool changed;
	bool changed2;
	public GameObject RevivePanel;
	public GameObject restartpanel,mainpanel;
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 40;
		Time.timeScale = 1;
		if(m_instance == null){
			m_instance = this;
		}
		// m_CurrentSelectedLevel must be set before LoadSpecificLevel, which reads it rather than
		// its argument.
		m_CurrentSelectedLevel = PlayerPrefs.GetInt("SelectedLevel");
		LoadSpecificLevel(PlayerPrefs.GetInt("SelectedLevel"));
		MissionText.text = Missions[m_CurrentSelectedLevel];
		InvokeRepeating("TimerTick",1f,1f);

		// Gameplay logic starts after 2 seconds and the mission text hides after 4.
		Invoke("wait",2f);
		Invoke ("wait2",4f);
	}

	void wait(){
		Logic.SetActive(true);
	}

	void wait2(){
		MissionStatement.SetActive(false);
	}

	void TimerTick(){
		Timer++;
		TimerText.text = Timer.ToString();
		TotalTime.text = Timer.ToString();
		}
	
	// Update is called once per frame
	void Update () {
		if(bulletTxt){
			bulletTxt.text = string.Empty + WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.bulletsLeft + "/" + WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.ammo;
		}
		Health.value = play.hitPoints;

		// Each sound plays once per scene. The flags latch when health first drops below 100 and
		// then below 80.
		if(!changed && play.hitPoints < 100){
			changed = true;
			SoundPlay();
		}
		if(!changed2 && play.hitPoints < 80){
			changed2 = true;
			SoundPlay2();
		}
		if(Input.GetKeyUp(KeyCode.Escape)){
			PausedBtnFun();
		}
		// The once flag stops later frames from scheduling LevelCompletedFun again during the 3
		// second delay.
		if(m_levels[m_CurrentSelectedLevel].Objective_Completed &&  m_levels[m_CurrentSelectedLevel].No_of_Enemies == 0 &&!once){
			once = true;
			Invoke("LevelCompletedFun",3f);
		}
		Killed.text = enemykilled.ToString();
		Killed2.text = enemykilled.ToString();

	}

	void SoundPlay(){
		LevelPanels[5].GetComponent<AudioSource>().Play();
	}
	void SoundPlay2(){
		LevelPanels[3].GetComponent<AudioSource>().Play();
	}
	public void RateUs(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
	}
	public void LoadSpecificLevel(int level){
		Player.transform.position = m_levels[m_CurrentSelectedLevel].Player_Postion.position;
		Player.SetActive(true);
		m_levels[m_CurrentSelectedLevel].Level_Object.SetActive(true);
	}
	/// <summary>
	/// Shows only the panel at Number; callers then set panels 4 to 6 themselves.
	/// </summary>
	public void ChangeToSpecificPanel(int Number)
	{
		m_CurrentPanel = Number;
		for(int i = 0 ;i < LevelPanels.Length;i++){
			if(i == Number){
				LevelPanels[i].SetActive(true);
			}
			else{
				LevelPanels[i].SetActive(false);
			}
		}
	}
	public void PausedBtnFun()
	{
		UIData._Instance.ShowAd("noshow");
		// Each call flips the state. Pausing freezes time and shows panel 0; resuming restores
		// time and shows the in-game panel 3.
		Paused = !Paused;
		if(Paused){
			Time.timeScale = 0;
			ChangeToSpecificPanel(0);
			LevelPanels[4].SetActive(true);
			LevelPanels[5].SetActive(false);
			LevelPanels[6].SetActive(false);
		}
		else{
			Time.timeScale = 1;
			ChangeToSpecificPanel(3);
			LevelPanels[4].SetActive(false);
			LevelPanels[5].SetActive(true);
			LevelPanels[6].SetActive(true);
		}
	}

	public void showInter(){
	}

	public void LevelCompletedFun(){
		UIData._Instance.ShowAd("noshow");
		CancelInvoke("TimerTick");
		ChangeToSpecificPanel(2);
		LevelPanels[4].SetActive(true);
		LevelPanels[5].SetActive(false);
		LevelPanels[6].SetActive(false);
		// Unlocks the next level only when this level is the highest reached. For example,
		// SelectedLevel 3 with LevelUnlocked 3 saves 4, while replaying level 1 leaves it
		// unchanged.
		if(PlayerPrefs.GetInt("LevelUnlocked") <= PlayerPrefs.GetInt("SelectedLevel"))
		{
			PlayerPrefs.SetInt("LevelUnlocked",PlayerPrefs.GetInt("SelectedLevel") + 1);
		}
		PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash") + 200);
		TotalCash.text = PlayerPrefs.GetInt("TotalCash").ToString();
		Invoke("showInter", 2f);
	}
	public void ratePanelClose(){
			}

	public void LevelFailedFun(){
		UIData._Instance.ShowAd("noshow");
		if(AplovinAd.instance)
			AplovinAd.instance.fpsMainPlayer.SetActive(true);
		RevivePanel.SetActive(false);
		// Static, so the failure count survives the scene reloads done by restart.
		counting++;
		CancelInvoke("TimerTick");
		ChangeToSpecificPanel(1);
		LevelPanels[4].SetActive(true);
		LevelPanels[5].SetActive(false);
		LevelPanels[6].SetActive(false);
		
	}
	public void PlayerDiedFun(){
		UIData._Instance.ShowAd("noshow");
		// The revive callback in AplovinAd and the Start of a reloaded scene both set time back to
		// 1.
		Time.timeScale = 0;
		RevivePanel.SetActive(true);
		if(AplovinAd.instance)
		AplovinAd.instance.fpsMainPlayer.SetActive(false);
		
		LevelPanels[6].SetActive(false);
	}

	public void LevelObjectiveisCompleted(){
		m_levels[m_CurrentSelectedLevel].Objective_Completed = true;
	}

	public void EnemyKilled(){
		// Completion needs No_of_Enemies to reach exactly 0, so each kill must be reported once.
		m_levels[m_CurrentSelectedLevel].No_of_Enemies --;
		enemykilled++;
	}
	public void NextBtnFun(){
		UIData._Instance.ShowAd("noshow");
		// Reloading the same scene makes Start load the next level from the incremented
		// preference.
		PlayerPrefs.SetInt("SelectedLevel",PlayerPrefs.GetInt("SelectedLevel") + 1);
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
	public void ReloadBtnFun(){
		UIData._Instance.ShowAd("show");
		restartpanel.SetActive(true);
	}
	public void closepanel(GameObject gameObject){
		UIData._Instance.hideAdBN();
		gameObject.SetActive(false);
	}
	public void restartsure(){
		UIData._Instance.hideAdBN();
		restartpanel.SetActive(false);
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void HomeBtnFun(){
		UIData._Instance.ShowAd("show");
		mainpanel.SetActive(true);
	}
	public void mainsure(){
		UIData._Instance.hideAdBN();
		mainpanel.SetActive(false);
		SceneManager.LoadScene(0);
	}
	public void FreeCoinsAdBtnFun(){
	}
	
	public void ReviveAdBtnFun(){
	}
}
