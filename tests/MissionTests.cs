/*
 * Plays a mission scene, and once the survival scene, through the host's commands and checks HUD
 * texts, panels, the time scale, prefs and removed objects. ToMission picks mission 1 from the
 * menu, which loads scene 1 within that same command. Waits are counted in frames of 1/32 s of
 * game time, rounded up, so time stands still while the time scale is 0. Player state is changed
 * with set commands on fields such as hitPoints, and the frame that follows shows the result.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest {
	[Fact]
	public void MissionStartsAndTheHudFollows() {
		ToMission();
		Assert.True(Shown("Player") && Shown("Level1") && Shown("Environment"));
		// Mission 1's start point is at x = 10 × 1.
		Assert.Equal(10, Host.Find("Player").transform.position.x);
		Assert.Equal("Mission 1: kill the enemies and take the documents", TextOf("MissionText"));
		// The magazine and reserve of PlayerGun0 as Scenes sets them, 30 and 90.
		Assert.Equal("30/90", TextOf("BulletText"));
		Do("wait 2");
		Assert.Equal("2", TextOf("TimerText"));
		Assert.True(Shown("Logic") && Shown("MissionStatement"));
		Do("wait 2");
		Assert.Equal("4", TextOf("TotalTime"));
		// The mission statement is expected to be hidden somewhere between 2 and 4 seconds in.
		Assert.False(Shown("MissionStatement"));
		Do("set Player hitPoints 90");
		// The health slider follows hitPoints on the next frame.
		Assert.Equal(90, Of<Slider>("Health").value);
		Assert.True(Of<AudioSource>("GamePanel").isPlaying);
		Assert.False(Of<AudioSource>("ControlsPanel").isPlaying);
		// At 90 only the game panel's sound plays; at 70 the controls panel's sound is expected as
		// well.
		Do("set Player hitPoints 70", "LevelManager.EnemyKilled");
		Assert.True(Of<AudioSource>("ControlsPanel").isPlaying);
		Assert.Equal("1", TextOf("Killed"));
	}

	[Fact]
	public void PauseStopsTimeAndTogglesBack() {
		ToMission();
		// With the time scale at 0, wait 3 runs 96 frames in which game time does not advance.
		Do("LevelManager.PausedBtnFun", "wait 3");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("PausePanel") && Shown("MenuBackground"));
		Assert.False(Shown("HUD") || Shown("Logic"));
		// The key is up for one frame only, which is expected to toggle the pause off.
		Do("key Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("HUD") && Shown("ControlsPanel"));
		Assert.False(Shown("PausePanel"));
	}

	[Fact]
	public void WinAMissionThenTheNext() {
		ToMission();
		// Two kills match level 1's No_of_Enemies; wait 2.9 is 93 frames (about 2.91 s) and wait
		// 0.2 is 7 more (about 3.13 s), so the complete panel appears between 2.9 and 3.13 s.
		Do("LevelManager.EnemyKilled", "LevelManager.EnemyKilled", "LevelManager.LevelObjectiveisCompleted", "wait 2.9");
		Assert.False(Shown("CompletePanel"));
		Do("wait 0.2");
		Assert.True(Shown("CompletePanel"));
		// A win pays 200, both in the pref and in the text.
		Assert.Equal(200, Pref("TotalCash"));
		Assert.Equal("200", TextOf("TotalCash"));
		Assert.Equal(2, Pref("LevelUnlocked"));
		Do("LevelManager.NextBtnFun");
		Assert.Equal(2, Pref("SelectedLevel"));
		Assert.False(Shown("CompletePanel"));
		Assert.True(Shown("Level2") && !Shown("Level1"));
		// Level 2's start point is at x = 20.
		Assert.Equal(20, Host.Find("Player").transform.position.x);
		Assert.StartsWith("Mission 2:", TextOf("MissionText"));
	}

	// A win needs every enemy killed, and never lowers LevelUnlocked.
	[Fact]
	public void WinNeedsAllEnemiesAndOnlyRaisesTheUnlocked() {
		PlayerPrefs.SetInt("LevelUnlocked", 5);
		ToMission();
		// One kill of two is not enough, even with the objective reported and 4 s waited.
		Do("LevelManager.EnemyKilled", "LevelManager.LevelObjectiveisCompleted", "wait 4");
		Assert.False(Shown("CompletePanel"));
		// The second kill completes the mission without the objective being reported again.
		Do("LevelManager.EnemyKilled", "wait 3");
		Assert.True(Shown("CompletePanel"));
		Assert.Equal(5, Pref("LevelUnlocked"));
	}

	[Fact]
	public void DieThenReviveOrFail() {
		ToMission();
		Do("set Player hitPoints 0", "LevelManager.PlayerDiedFun");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("RevivePanel"));
		Assert.False(Shown("Player") || Shown("HUD"));
		// The gun is hidden by hand to check that reviving shows the current gun again.
		Host.Find("PlayerGun0").SetActive(false);
		// The ad stub counts the video as watched, so the revive runs at once: full hitPoints and
		// time scale 1.
		Do("AplovinAd.Adbutton");
		Assert.Equal(100, Of<FPSPlayer>("Player").hitPoints);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("RevivePanel"));
		Assert.True(Shown("HUD") && Shown("Player") && Shown("PlayerGun0"));
		// A second death followed by a fail shows the failed panel with the player shown.
		Do("LevelManager.PlayerDiedFun", "LevelManager.LevelFailedFun");
		Assert.True(Shown("FailedPanel") && Shown("Player"));
		Assert.False(Shown("RevivePanel"));
	}

	[Fact]
	public void RestartRunsAgainAndHomeLoadsTheMenu() {
		ToMission();
		Do("LevelManager.PausedBtnFun", "LevelManager.ReloadBtnFun");
		Assert.True(Shown("RestartPanel"));
		Do("LevelManager.closepanel RestartPanel");
		Assert.False(Shown("RestartPanel"));
		// After the restart, the timer counts from zero again.
		Do("LevelManager.restartsure", "wait 2");
		Assert.Equal("2", TextOf("TimerText"));
		Assert.True(Shown("Logic"));
		Do("LevelManager.HomeBtnFun");
		Assert.True(Shown("HomePanel"));
		Do("LevelManager.mainsure");
		Assert.Equal(0, Scene);
	}

	[Fact]
	public void AmmoForCoins() {
		PlayerPrefs.SetInt("TotalCash", 150);
		ToMission();
		Assert.Equal("150", TextOf("ShopCash"));
		Assert.Equal("3", TextOf("GrenadeText"));
		Assert.False(Shown("GrenadeAnim") || Shown("ReloadButton"));
		// Emptying the grenade and both counts of the gun brings up BUY, the grenade hint and the
		// reload button.
		Do("set FragGrenade ammo 0", "set PlayerGun0 ammo 0", "set PlayerGun0 bulletsLeft 0");
		Assert.Equal("BUY", TextOf("GrenadeText"));
		Assert.True(Shown("GrenadeAnim") && Shown("ReloadButton"));
		Do("BulletShop.reloadThroughCashFun");
		// A reload costs 100 and gives 60 in reserve: 150 becomes 50 and "0/60".
		Assert.Equal(50, Pref("TotalCash"));
		Assert.Equal("0/60", TextOf("BulletText"));
		Assert.False(Shown("ReloadButton"));
		// With only 50 left the reload is refused: nothing is spent and the gun stays empty.
		Do("set PlayerGun0 ammo 0", "BulletShop.reloadThroughCashFun");
		Assert.Equal(50, Pref("TotalCash"));
		Assert.Equal("0/0", TextOf("BulletText"));
		Assert.True(Shown("ReloadButton"));
	}

	[Fact]
	public void HeadShotMarkTurnsToThePlayerRisesAndGoes() {
		ToMission();
		Transform mark = Host.Find("HeadShotMark").transform;
		Do("wait 0.5");
		// The mark is at x 0 and the player at x 10, and the stub's LookAt keeps the raw
		// difference.
		Assert.Equal(10, mark.forward.x);
		// Rising at its speed of 2 a second for about half a second puts y near 1.
		Assert.InRange(mark.position.y, 1f, 1.1f);
		Do("wait 0.2");
		Assert.Null(Host.Find("HeadShotMark"));
	}

	[Fact]
	public void SurvivalCountsAndRemovesWhatEntersTheTrigger() {
		Do("MainMenuManager.MainPlayFun", "MainMenuManager.ModeSelectionBtn 2", "MainMenuManager.NextButtonFun");
		// The trigger gets the body, and the whole enemy is removed, its child body with it, while
		// the other enemy stays.
		Do("CollisionDetection.OnTriggerEnter Enemy1Body");
		Assert.Null(Host.Find("Enemy1"));
		Assert.Null(Host.Find("Enemy1Body"));
		Assert.NotNull(Host.Find("Enemy2"));
		Assert.Equal("1", TextOf("KilledText"));
		// Shown by hand; the survival revive is expected to hide it again.
		Host.Find("RevivePanel").SetActive(true);
		Do("set Player hitPoints 0", "AplovinAd.Adbutton");
		Assert.Equal(100, Of<FPSPlayer>("Player").hitPoints);
		Assert.False(Shown("RevivePanel"));
	}
}
