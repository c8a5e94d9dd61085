/*
 * Grants a daily cash reward from a timestamp saved in PlayerPrefs. Each claim pays the next
 * amount from a seven-step table, raises the claim count and resets the timestamp.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TimeRewardTest : MonoBehaviour {
	public GameObject rewardPanel;
	public Text totalCashText;
	public static TimeRewardTest instance;
	private DateTime currentDate;
	private DateTime oldDate;
	private double result;
	public GameObject[] rewardIcon;

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		// oneTimeTime makes sure the timestamp is written only on the very first start.
		if(PlayerPrefs.GetInt("oneTimeTime") == 0){
			PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
			PlayerPrefs.SetInt("oneTimeTime", 1);
		}
		currentDate = DateTime.Now;
		long storedTime = Convert.ToInt64(PlayerPrefs.GetString("sysString"));
		DateTime savedDate = DateTime.FromBinary(storedTime);
		print("oldDate: " + savedDate);
		TimeSpan difference = currentDate.Subtract(savedDate);
		print("Difference: " + difference);
		// Fractional days since the last stored time; for example, 36 hours gives 1.5.
		result = currentDate.Subtract(savedDate).TotalDays;
		print("REsult: " + result);
		Invoke("unlockReward", 2f);
		Invoke("rewardPanelFunc", 2f);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void rewardPanelFunc(){
		for(int i = 0; i < PlayerPrefs.GetInt("totalRewardGet"); i++){
			// rewardIcon needs as many entries as claims made, up to seven.
			rewardIcon[i].SetActive(true);
		}
	}

	void unlockReward(){
		int[] rewardCash = {500, 600, 700, 800, 900, 1000, 1500};
		int rewardsTaken = PlayerPrefs.GetInt("totalRewardGet");
		// The first claim needs no wait because the minimum is 0, and later claims need a full
		// day. For example, two claims and 1.5 days pay 700 and save a count of 3. After seven
		// claims nothing more is paid.
		if(rewardsTaken >= 0 && rewardsTaken < rewardCash.Length && result >= Math.Min(rewardsTaken, 1)){
			PlayerPrefs.SetInt("totalRewardGet", rewardsTaken + 1);
			PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
			int totalCash = PlayerPrefs.GetInt("TotalCash");
			totalCash += rewardCash[rewardsTaken];
			PlayerPrefs.SetInt("TotalCash", totalCash);
			rewardPanel.SetActive(true);
		}
	}

	public void closeReward(){
		rewardPanel.SetActive(false);
	}
}
