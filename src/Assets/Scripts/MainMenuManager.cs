/*
 * Drives the main menu. ChangeToSpecific switches among the Panels array. The buttons route
 * through mode choice, mission list, weapon shop and settings, then load scene 1 for missions or
 * scene 2 for survival. Cash, owned guns, the chosen gun, level unlocks, volume and sensitivity
 * all live in PlayerPrefs, which the level scenes also read. Coin rewards and the gun 2 unlock
 * come from callbacks passed to ShowAdXX.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour {
	public GameObject[] Panels;
	public GameObject Bars;
	public int m_currentPanel;
	public static MainMenuManager instance;
	
	public GameObject NextBtn;
	
	public GameObject[] GunsStatus;
	
	public GameObject BuyBtn;
	public GameObject SelectButton;
	public Text TotalText;
	public Text GunPrice;
	public Text SettingSensText;
	public Text SettingAudioText;
	public Slider SettingSensSlider;
	public Slider SettingAudioSlider;
	public GameObject LoadingScreen;
	public int MissionSelect = -1;
	public int GunChoosed = -1;
	public GameObject Missions;
	public int ModeChoosed;
	bool bannermade;
	public GameObject rewaedVIdeoButton;
	bool unityAdsOnce;
	public GameObject getcoinpanel,nocoinpanel,getcoinsuccesspanel,buysuccesspanel;
	public Button [] missionButtons;
	public GameObject[] missionNumberText;

	public GameObject QuitPanel;
	// Use this for initialization
	void Start () {
		if(!instance){
			instance = this;
		}
		Time.timeScale = 1;
		// Gun 0 is marked owned on each start.
		PlayerPrefs.SetInt("Gun0",1);
		
		// A missing key reads as 0, so a stored value of exactly 0 is not restored and the slider
		// keeps its scene default.
		if (PlayerPrefs.GetFloat("Volume") != 0)
		{
			SettingAudioSlider.value = PlayerPrefs.GetFloat("Volume");
			AudioListenerValue();
		}
		if (PlayerPrefs.GetFloat("Senstivity") != 0)
		{
			SettingSensSlider.value = PlayerPrefs.GetFloat("Senstivity");
			
			SensListenerValue();
		}
		// Both start at -1, meaning nothing is chosen; NextButtonFun will not load a mission while
		// MissionSelect is -1.
		MissionSelect = -1;
		GunChoosed = -1;
	}

	// Update is called once per frame
	void Update () {
		TotalText.text = PlayerPrefs.GetInt("TotalCash").ToString();
	}
	void AdsAfterTime(){
		Debug.Log ("requesting banner 22222222222222222222222222222222");
	}
	
	public void MainPlayFun(){
		UIData._Instance.ShowAd("noshow");
		Bars.SetActive(true);
		ChangeToSpecific(2);
	}

	public void showgetcoinpanel(){
		UIData._Instance.ShowAd("show");
		getcoinpanel.SetActive(true);
	}
	public void closepanel(GameObject gameObject){
		UIData._Instance.hideAdBN();
		gameObject.SetActive(false);
	}
	public void viewgetcoin(){
		print("观看视频");
		UIData._Instance.ShowAdXX(this.viewsuccess);
	}

	/// <summary>
	/// Runs as the ShowAdXX callback from viewgetcoin. For example, 350 cash becomes 450.
	/// </summary>
	public void viewsuccess(){
		UIData._Instance.hideAdBN();
		getcoinpanel.SetActive(false);
		PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash") + 100);
		UIData._Instance.ShowAd("show");
		getcoinsuccesspanel.SetActive(true);
	}
	
	public void ChangeToSpecific(int index) {
		
		// It also hides the buy and select buttons and resets ModeChoosed to 0, so a mode must be
		// picked again after every panel change. The Next button appears only on panels 2 and 3.
		m_currentPanel = index;
				BuyBtn.SetActive(false);
				SelectButton.SetActive(false);
				for(int i =0;i < Panels.Length;i++){
					if(i == index){
						Panels[i].SetActive(true);
					}
					else{
						Panels[i].SetActive(false);
					}
						if(index == 2 || index ==3){
							NextBtn.SetActive(true);
							
						}
						else{
							NextBtn.SetActive(false);
						}
			
				}
		ModeChoosed = 0;
	}
	
	public void ModeBtnFun()
	{
		ChangeToSpecific(2);
	}
	public void WeaponBtnFun()
	{
		UIData._Instance.ShowAd("noshow");
		ChangeToSpecific(1);
		ShowClickedGun(0);
		Bars.GetComponent<Image>().enabled = true;
	}
	public void SettingBtnFun()
	{
		UIData._Instance.ShowAd("noshow");
		ChangeToSpecific(4);
	}
	public void MissionBtnFun(){
		ChangeToSpecific(3);
		// Covers indices 1 to 19, so both arrays need at least 20 entries. Mission 0 is left as
		// set in the scene. Buttons above LevelUnlocked are not made non-interactable here; only
		// their number text is hidden.
		for(int i =1; i<20;i++){
			if(i <= PlayerPrefs.GetInt("LevelUnlocked")){
				missionButtons[i].interactable = true;
				missionNumberText[i].SetActive(true);
			}
			else {
				missionNumberText[i].SetActive(false);
			} 
		}
	}
	public void BackBtnFun(){
		// On panel 0 the quit prompt opens, and the else branch below also runs, which shows panel
		// 0 again. Panel 2 goes back to panel 0, and every other panel returns to mode selection.
		if(m_currentPanel == 0){
			QuitPanel.SetActive(true);
		}
		if(m_currentPanel != 2 && m_currentPanel != 0){
			ModeBtnFun();
			Bars.GetComponent<Image>().enabled = true;
		}
		
		else{
			ChangeToSpecific(0);
			
			Bars.GetComponent<Image>().enabled = false;
			
		}
	}
	public void RateUsFun(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
	}
	public void ShowClickedGun(int val)
	{
		
		GunChoosed = val;
		for(int i = 0;i < GunsStatus.Length;i++){
			if(i == val){
				GunsStatus[i].SetActive(true);
			}
			else{
				GunsStatus[i].SetActive(false);
			}
		}
		// A gun is owned when the preference named Gun plus its index is set to 1. Unowned guns
		// show a buy button with prices 400, 600, 800 and 1400 for guns 1 to 4, and only gun 2
		// also offers the video unlock.
		if(PlayerPrefs.GetInt("Gun" + val.ToString()) == 1){
			SelectButton.SetActive(true);
			BuyBtn.SetActive(false);
			if(rewaedVIdeoButton){
				rewaedVIdeoButton.SetActive(false);
			}
		}
		
			
		else
		{
			BuyBtn.SetActive(true);
			if(val ==2){
				rewaedVIdeoButton.SetActive(true);
			}
			else{
				rewaedVIdeoButton.SetActive(false);
			}
			
			SelectButton.SetActive(false);
			if(GunChoosed == 1)
			{
				GunPrice.text = "400";
			}
			if(GunChoosed == 2)
			{
				GunPrice.text = "600";
			}
			if(GunChoosed == 3)
			{
				GunPrice.text = "800";
			}
			if(GunChoosed == 4)
			{
				GunPrice.text = "1400";
			}
		}
	}
	public void AudioListenerValue()
	{
		SettingAudioText.text = SettingAudioSlider.value.ToString();
		// The slider value is treated as a percentage; for example, 75 sets the listener volume to
		// 0.75.
		AudioListener.volume = SettingAudioSlider.value/100;
		PlayerPrefs.SetFloat("Volume",SettingAudioSlider.value);
		
	}
	
	public void SensListenerValue()
	{
		SettingSensText.text = SettingSensSlider.value.ToString();
		PlayerPrefs.SetFloat("Senstivity",SettingSensSlider.value);
	}
	
	
	
	public void ModeSelectionBtn(int Index)
	{
		ModeChoosed = Index;
	}
	
	public void NextButtonFun()
	{
		UIData._Instance.ShowAd("noshow");
		if(m_currentPanel == 2)
		{
			
			// Mode 1 opens the mission list and mode 2 loads the survival scene; with mode 0
			// nothing happens.
			if(ModeChoosed == 1){
				MissionBtnFun();
			}
			if(ModeChoosed == 2){
				SurvivalButtonFun();
			}
		}
		// This check runs after the mode branch, so it sees any panel change made just above.
		if(m_currentPanel == 3 && MissionSelect != -1){
			
			PlayerPrefs.SetInt("SelectedLevel",MissionSelect);
			LoadingScreen.SetActive(true);
			SceneManager.LoadSceneAsync(1);
		}
		
	}
	
	void SurvivalButtonFun()
	{
		LoadingScreen.SetActive(true);
		SceneManager.LoadSceneAsync(2);
	}
	/// <summary>
	/// Bypasses the Next button: the chosen mission is saved and scene 1 loads at once.
	/// </summary>
	public void MissionSpecificButtonCode(int indx)
	{
		UIData._Instance.ShowAd("noshow");
		MissionSelect  = indx;
		PlayerPrefs.SetInt("SelectedLevel",MissionSelect);
		LoadingScreen.SetActive(true);
		SceneManager.LoadSceneAsync(1);
	}
	
	
	public void SelectGunButton()
	{
		PlayerPrefs.SetInt("SelectedGun",GunChoosed);
		ModeBtnFun();
	}
	public void BuyGunButton()
	{
		UIData._Instance.ShowAd("show");
		// Each gun's branch deducts its price, marks the gun owned and selects it; for example,
		// buying gun 1 with 500 cash leaves 100. Without enough cash the no-coin panel opens, and
		// its confirm button leads to the free-coin panel.
		if(GunChoosed == 1&& PlayerPrefs.GetInt("TotalCash") >= 400)
		{
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash") - 400);
			PlayerPrefs.SetInt("Gun" + GunChoosed.ToString(),1);
			SelectGunButton();
			buysuccesspanel.SetActive(true);
		} else if (GunChoosed == 1 && PlayerPrefs.GetInt("TotalCash") < 400) {
			
			print("金币不足111111111");
			nocoinpanel.SetActive(true);
				}
		if(GunChoosed == 2 && PlayerPrefs.GetInt("TotalCash") >= 600){
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash") - 600);
			PlayerPrefs.SetInt("Gun" + GunChoosed.ToString(),1);
			SelectGunButton();
			buysuccesspanel.SetActive(true);
		}
		else if (GunChoosed == 2 && PlayerPrefs.GetInt("TotalCash") < 600){
			print("金币不足22222222222");
			nocoinpanel.SetActive(true);
		}
		if(GunChoosed == 3 && PlayerPrefs.GetInt("TotalCash") >= 800){
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash") - 800);
			PlayerPrefs.SetInt("Gun" + GunChoosed.ToString(),1);
			SelectGunButton();
			buysuccesspanel.SetActive(true);
		}else if (GunChoosed == 3 && PlayerPrefs.GetInt("TotalCash") < 800){
			print("金币不足333333333333");
			nocoinpanel.SetActive(true);
				}
		if(GunChoosed == 4 && PlayerPrefs.GetInt("TotalCash") >= 1400){
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash") - 1400);
			PlayerPrefs.SetInt("Gun" + GunChoosed.ToString(),1);
			SelectGunButton();
			buysuccesspanel.SetActive(true);
		}
		else if (GunChoosed == 4 && PlayerPrefs.GetInt("TotalCash") < 1400){
			print("金币不足44444444444");
			nocoinpanel.SetActive(true);
		}
		
	}

	public void nocoinsure(){
		UIData._Instance.hideAdBN();
		nocoinpanel.SetActive(false);
		UIData._Instance.ShowAd("show");
		getcoinpanel.SetActive(true);
	}

	public void buyVideobuyReward(){
		// Only gun 2 can be unlocked by video; the callback from ShowRewardedVideo ignores any
		// other choice.
		if(GunChoosed == 2){
			PlayerPrefs.SetInt("Gun" + GunChoosed.ToString(),1);
			SelectGunButton();
			rewaedVIdeoButton.SetActive(false);
		
		}
		
	}
	
	public void ShowRewardedVideo()
	{
		UIData._Instance.ShowAdXX(this.buyVideobuyReward);
			}

}
