/*
 * Plays the main menu through the host's commands and checks PlayerPrefs, which objects are shown,
 * and the texts and slider values. It covers saved settings on open, the daily reward, mode and
 * mission choice, buying and unlocking guns, coins for a video, settings, back and quit, and the
 * store link. Each test starts with cleared prefs and the menu already loaded by the base
 * constructor. Tests that need prefs set beforehand set them and then call Host.Start again: the
 * scene loads at the end of the first frame and one more frame runs its Start before the asserts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void MenuOpensWithSavedSettings() {
		// These prefs are set after the menu has started, so the Host.Start below rebuilds scene 0
		// so that it reads them.
		PlayerPrefs.SetFloat("Volume", 40);
		PlayerPrefs.SetFloat("Senstivity", 3);
		PlayerPrefs.SetInt("TotalCash", 250);
		// Opening the menu is expected to put the time scale back to 1.
		Time.timeScale = 0;
		Host.Start();
		// Gun0 is owned even with fresh prefs.
		Assert.Equal(1, Pref("Gun0"));
		Assert.Equal(40, Of<Slider>("AudioSlider").value);
		Assert.Equal(3, Of<Slider>("SensSlider").value);
		Assert.Equal("40", TextOf("AudioText"));
		Assert.Equal("3", TextOf("SensText"));
		// The slider value 40 becomes a listener volume of 0.4, that is, value / 100.
		Assert.Equal(0.4f, AudioListener.volume);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("250", TextOf("TotalText"));
		PlayerPrefs.SetInt("TotalCash", 300);
		// The empty command runs one frame, and the total already shows the new pref, so the text
		// is refreshed during play and not only on Start.
		Do("");
		Assert.Equal("300", TextOf("TotalText"));
	}

	[Fact]
	public void DailyRewardOnTheFirstDay() {
		// wait 1.9 is ceil(1.9 × 32) = 61 frames and wait 0.1 is 4 more, so the first day's 500
		// comes due between the two waits.
		Do("wait 1.9");
		Assert.Equal(0, Pref("TotalCash"));
		Do("wait 0.1");
		Assert.Equal(500, Pref("TotalCash"));
		Assert.True(Shown("RewardPanel") && Shown("RewardIcon0"));
		Assert.False(Shown("RewardIcon1"));
		Do("TimeRewardTest.closeReward");
		Assert.False(Shown("RewardPanel"));
	}

	// A new day gives the next reward, the same day none, and there is none after the seventh.
	[Theory]
	[InlineData(2, 1.2, 700)]
	[InlineData(2, 0.9, 0)]
	[InlineData(7, 3, 0)]
	public void DailyRewardDayRule(int taken, double daysAgo, int reward) {
		// The prefs are written before a second Host.Start so the reward check reads them;
		// sysString holds the last claim time as DateTime.ToBinary in text.
		PlayerPrefs.SetInt("oneTimeTime", 1);
		PlayerPrefs.SetInt("totalRewardGet", taken);
		PlayerPrefs.SetString("sysString", DateTime.Now.AddDays(-daysAgo).ToBinary().ToString());
		Host.Start();
		Do("wait 2");
		Assert.Equal(reward, Pref("TotalCash"));
		Assert.Equal(reward > 0, Shown("RewardPanel"));
		// The icons shown equal the rewards taken so far, counting the new one; for example 2
		// taken plus a reward gives 3 icons.
		Assert.Equal(Pref("totalRewardGet"), Enumerable.Range(0, 7).Count(i => Shown("RewardIcon" + i)));
		Assert.Equal(taken + (reward > 0 ? 1 : 0), Pref("totalRewardGet"));
	}

	[Fact]
	public void PlayThenChooseAMode() {
		Do("MainMenuManager.MainPlayFun");
		Assert.True(Shown("Bars") && Shown("ModePanel") && Shown("NextBtn"));
		Assert.False(Shown("MainPanel"));
		// Mode 1 opens the mission panel and stays in scene 0, while mode 2 loads the survival
		// scene.
		Do("MainMenuManager.ModeSelectionBtn 1", "MainMenuManager.NextButtonFun");
		Assert.True(Shown("MissionPanel"));
		Assert.Equal(0, Scene);
		Do("MainMenuManager.ModeBtnFun", "MainMenuManager.ModeSelectionBtn 2", "MainMenuManager.NextButtonFun");
		Assert.Equal(2, Scene);
	}

	[Fact]
	public void MissionsUpToTheUnlockedOneAreUsable() {
		PlayerPrefs.SetInt("LevelUnlocked", 3);
		Do("MainMenuManager.MissionBtnFun");
		Assert.True(Shown("MissionPanel"));
		// With LevelUnlocked 3, mission 3 is usable and numbered and mission 4 is not.
		Assert.True(Of<Button>("MissionButton3").interactable && Shown("MissionNumber3"));
		Assert.False(Of<Button>("MissionButton4").interactable || Shown("MissionNumber4"));
		Do("MainMenuManager.MissionSpecificButtonCode 3");
		Assert.Equal(3, Pref("SelectedLevel"));
		Assert.Equal(1, Scene);
	}

	[Fact]
	public void BuyAGunAndTakeItIntoTheMission() {
		PlayerPrefs.SetInt("TotalCash", 1000);
		Do("MainMenuManager.WeaponBtnFun");
		Assert.True(Shown("WeaponPanel") && Shown("Gun0") && Shown("SelectButton"));
		Do("MainMenuManager.ShowClickedGun 3");
		Assert.True(Shown("Gun3") && Shown("BuyBtn"));
		Assert.False(Shown("SelectButton") || Shown("VideoButton"));
		Do("MainMenuManager.BuyGunButton");
		// 1000 - 800 for gun 3 leaves 200, and the buy also selects the gun.
		Assert.Equal(200, Pref("TotalCash"));
		Assert.Equal(1, Pref("Gun3"));
		Assert.Equal(3, Pref("SelectedGun"));
		Assert.True(Shown("BuySuccessPanel"));
		ToMission();
		// The mission scene's weapon controller picks PlayerGun3 from SelectedGun and shows only
		// that gun.
		Assert.Equal("PlayerGun3", WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.name);
		Assert.True(Shown("PlayerGun3"));
		Assert.False(Shown("PlayerGun0"));
	}

	[Fact]
	public void ShopPricesAndTheCoinsShortBranch() {
		PlayerPrefs.SetInt("TotalCash", 1399);
		// Prices of guns 1 to 4; 1399 is one short of gun 4, so the buy below opens the no-coin
		// panel and spends nothing.
		string[] prices = { "400", "600", "800", "1400" };
		for (int gun = 1; gun <= 4; gun++) {
			Do("MainMenuManager.ShowClickedGun " + gun);
			Assert.Equal(prices[gun - 1], TextOf("GunPrice"));
		}
		Do("MainMenuManager.BuyGunButton");
		Assert.True(Shown("NoCoinPanel"));
		Assert.Equal(1399, Pref("TotalCash"));
		Assert.Equal(0, Pref("Gun4"));
		Do("MainMenuManager.nocoinsure");
		Assert.False(Shown("NoCoinPanel"));
		Assert.True(Shown("GetCoinPanel"));
	}

	[Fact]
	public void GunTwoForAVideo() {
		Do("MainMenuManager.ShowClickedGun 2");
		Assert.True(Shown("VideoButton"));
		// The ad stub rewards at once, so gun 2 is owned and selected and the video button hides.
		Do("MainMenuManager.ShowRewardedVideo");
		Assert.Equal(1, Pref("Gun2"));
		Assert.Equal(2, Pref("SelectedGun"));
		Assert.False(Shown("VideoButton"));
	}

	[Fact]
	public void CoinsForAVideo() {
		Do("MainMenuManager.showgetcoinpanel");
		Assert.True(Shown("GetCoinPanel"));
		Do("MainMenuManager.viewgetcoin");
		// One video adds 100 to an empty total.
		Assert.Equal(100, Pref("TotalCash"));
		Assert.False(Shown("GetCoinPanel"));
		Assert.True(Shown("GetCoinSuccessPanel"));
	}

	[Fact]
	public void SettingsAreShownAndSaved() {
		// Each slider is moved first and then its listener method is called, as the slider's value
		// event would.
		Do("MainMenuManager.SettingBtnFun", "set AudioSlider value 60", "MainMenuManager.AudioListenerValue", "set SensSlider value 7", "MainMenuManager.SensListenerValue");
		Assert.True(Shown("SettingPanel"));
		Assert.Equal("60", TextOf("AudioText"));
		Assert.Equal(60, PlayerPrefs.GetFloat("Volume"));
		// 60 / 100 gives a volume of 0.6.
		Assert.Equal(0.6f, AudioListener.volume);
		Assert.Equal("7", TextOf("SensText"));
		Assert.Equal(7, PlayerPrefs.GetFloat("Senstivity"));
	}

	// BackBtnFun: a sub-panel goes back to the mode panel, the mode panel to the main one, the main one opens the quit panel.
	[Fact]
	public void BackCloseAndQuit() {
		Do("MainMenuManager.SettingBtnFun", "MainMenuManager.BackBtnFun");
		Assert.True(Shown("ModePanel"));
		Assert.True(Of<Image>("Bars").enabled);
		Do("MainMenuManager.BackBtnFun");
		Assert.True(Shown("MainPanel"));
		Assert.False(Shown("QuitPanel") || Of<Image>("Bars").enabled);
		Do("MainMenuManager.BackBtnFun");
		Assert.True(Shown("QuitPanel"));
		Do("QuitPanel.NotQuitApp");
		Assert.False(Shown("QuitPanel"));
		Do("MainMenuManager.showgetcoinpanel", "MainMenuManager.closepanel GetCoinPanel");
		Assert.False(Shown("GetCoinPanel"));
		// Shown by hand, since CloseIT only hides it.
		Host.Find("BuySuccessPanel").SetActive(true);
		Do("CloseIT.Close");
		Assert.False(Shown("BuySuccessPanel"));
		Do("QuitPanel.QuitApp");
		Assert.True(Engine.quit);
		// Engine is static and shared by every test, so the flag is cleared for the next one.
		Engine.quit = false;
	}

	[Fact]
	public void RateUsOpensTheStorePage() {
		// Console output is captured to count the store-page openings.
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Do("MainMenuManager.RateUsFun");
		ToMission();
		Do("LevelManager.RateUs");
		// One opening from the menu and one from the mission split the output into three parts.
		Assert.Equal(3, output.ToString().Split("open https://play.google.com/store/apps/details?id=" + Application.identifier + "\n").Length);
	}
}
