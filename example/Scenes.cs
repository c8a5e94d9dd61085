/*
 * Builds the objects of each scene index when the engine asks: index 0 the main menu, 1 a mission
 * and 2 survival. Each object is created with its shown or hidden state and components, and the
 * scripts' public fields are wired to them the way the inspector would. Mission and survival share
 * the player and the five guns; a mission adds LevelManager, its panels, HUD texts and the bullet
 * shop, while survival adds the survival manager, a kill zone and two enemies. Both end by giving
 * the scene's AplovinAd the player. The host and the tests find objects by name and take the first
 * match, so each name is used once per scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The scenes' objects, with the inspector fields the scripts read, as the scene files would hold them.
public static class Scenes {
	/// <summary>
	/// Every object made here is registered in the engine's object list by the GameObject
	/// constructor, so it is part of the scene at once.
	/// </summary>
	static GameObject Go(string name, bool active = true) {
		GameObject g = new GameObject(name);
		g.SetActive(active);
		return g;
	}
	/// <summary>
	/// The component is added to a new object of the same name, so a command can reach it by that
	/// name.
	/// </summary>
	static T Add<T>(string name, bool active = true) where T : Component, new() {
		return Go(name, active).AddComponent<T>();
	}
	/// <summary>
	/// Names run from name0 to name(count-1), and these objects start hidden unless asked
	/// otherwise; for example Gos("Gun", 5) gives Gun0 to Gun4.
	/// </summary>
	static GameObject[] Gos(string name, int count, bool active = false) {
		return Enumerable.Range(0, count).Select(i => Go(name + i, active)).ToArray();
	}

	public static void Build(int index) {
		if (index == 0) {
			Menu();
			return;
		}
		AplovinAd ad;
		// The player is shown at build only in survival (index 2); in a mission it starts hidden.
		GameObject player = Go("Player", index == 2);
		// The stub's FindGameObjectWithTag matches only shown objects, so this tag is found once
		// the player is shown.
		player.tag = "Player";
		FPSPlayer play = player.AddComponent<FPSPlayer>();
		WeaponSystemControll weapons = Add<WeaponSystemControll>("Weapons");
		weapons.WeaponScript = weapons.gameObject.AddComponent<PlayerWeapons>();
		// Five hidden guns, PlayerGun0 to PlayerGun4; WeaponSystemControll shows the one at index
		// SelectedGun, so that pref must be 0 to 4.
		weapons.Guns = Gos("PlayerGun", 5);
		foreach (GameObject gun in weapons.Guns) {
			WeaponBehavior w = gun.AddComponent<WeaponBehavior>();
			// 30 in the magazine and 90 in reserve give the HUD's "30/90".
			w.ammo = 90;
			w.bulletsLeft = 30;
		}
		if (index == 1) {
			ad = Mission(player, play);
		}
		else {
			SurvivalModeManager s = Add<SurvivalModeManager>("SurvivalManager");
			ad = s.gameObject.AddComponent<AplovinAd>();
			s.play = play;
			s.RevivePanel = Go("RevivePanel", false);
			s.Killed = Add<Text>("KilledText");
			Add<CollisionDetection>("KillZone");
			for (int i = 1; i <= 2; i++) {
				GameObject enemy = Go("Enemy" + i);
				enemy.AddComponent<CharacterDamage>();
				// The body collider is made a child of its enemy, so its Transform.root is the
				// enemy, and killing the enemy also removes the body.
				Add<Collider>("Enemy" + i + "Body").transform.parent = enemy.transform;
			}
		}
		// Both branches have set ad by here, so this line works for either scene.
		ad.fpsMainPlayer = player;
	}

	static void Menu() {
		MainMenuManager m = Add<MainMenuManager>("MainMenu");
		// Order matters: 0 main, 1 weapon, 2 mode, 3 mission and 4 setting; only the main panel
		// starts shown.
		m.Panels = new[] { Go("MainPanel"), Go("WeaponPanel", false), Go("ModePanel", false), Go("MissionPanel", false), Go("SettingPanel", false) };
		m.Bars = Go("Bars", false);
		m.Bars.AddComponent<Image>();
		m.NextBtn = Go("NextBtn", false);
		m.GunsStatus = Gos("Gun", 5);
		m.BuyBtn = Go("BuyBtn", false);
		m.SelectButton = Go("SelectButton", false);
		m.rewaedVIdeoButton = Go("VideoButton", false);
		m.TotalText = Add<Text>("TotalText");
		m.GunPrice = Add<Text>("GunPrice");
		m.SettingSensText = Add<Text>("SensText");
		m.SettingAudioText = Add<Text>("AudioText");
		m.SettingSensSlider = Add<Slider>("SensSlider");
		m.SettingAudioSlider = Add<Slider>("AudioSlider");
		m.LoadingScreen = Go("LoadingScreen", false);
		m.getcoinpanel = Go("GetCoinPanel", false);
		m.nocoinpanel = Go("NoCoinPanel", false);
		m.getcoinsuccesspanel = Go("GetCoinSuccessPanel", false);
		m.buysuccesspanel = Go("BuySuccessPanel", false);
		m.buysuccesspanel.AddComponent<CloseIT>();
		// There are twenty mission buttons, MissionButton0 to MissionButton19, and at build only
		// MissionButton1 can be pressed.
		m.missionButtons = Enumerable.Range(0, 20).Select(i => Add<Button>("MissionButton" + i)).ToArray();
		foreach (Button b in m.missionButtons) {
			b.interactable = b.name == "MissionButton1";
		}
		m.missionNumberText = Gos("MissionNumber", 20);
		m.QuitPanel = Go("QuitPanel", false);
		m.QuitPanel.AddComponent<QuitPanel>().quitPanel = m.QuitPanel;
		TimeRewardTest r = Add<TimeRewardTest>("TimeReward");
		r.rewardPanel = Go("RewardPanel", false);
		r.rewardIcon = Gos("RewardIcon", 7);
	}

	static AplovinAd Mission(GameObject player, FPSPlayer play) {
		LevelManager l = Add<LevelManager>("LevelManager");
		// Order matters: 0 pause, 1 failed, 2 complete, 3 controls, 4 menu background, 5 game
		// panel and 6 HUD; the controls, game panel and HUD start shown.
		l.LevelPanels = new[] { Go("PausePanel", false), Go("FailedPanel", false), Go("CompletePanel", false), Go("ControlsPanel"), Go("MenuBackground", false), Go("GamePanel"), Go("HUD") };
		// Sound sources on the controls and game panels, whose isPlaying the tests read.
		l.LevelPanels[3].AddComponent<AudioSource>();
		l.LevelPanels[5].AddComponent<AudioSource>();
		l.m_levels = new Level[20];
		for (int i = 0; i < 20; i++) {
			// Each of the 20 levels needs two kills and has a hidden level object; the start point
			// x is 10 times the index, so level 1 starts at (10, 0, 5) and level 2 at x 20.
			l.m_levels[i] = new Level { No_of_Enemies = 2, Player_Postion = Go("StartPoint" + i).transform, Level_Object = Go("Level" + i, false) };
			l.m_levels[i].Player_Postion.position = new Vector3(10 * i, 0, 5);
		}
		l.Player = player;
		l.play = play;
		l.bulletTxt = Add<Text>("BulletText");
		l.TimerText = Add<Text>("TimerText");
		l.TotalTime = Add<Text>("TotalTime");
		l.TotalCash = Add<Text>("TotalCash");
		l.Killed = Add<Text>("Killed");
		l.Killed2 = Add<Text>("Killed2");
		l.Health = Add<Slider>("Health");
		l.Logic = Go("Logic", false);
		l.MissionStatement = Go("MissionStatement");
		l.MissionText = Add<Text>("MissionText");
		l.Missions = Enumerable.Range(0, 20).Select(i => "Mission " + i + ": kill the enemies and take the documents").ToArray();
		l.RevivePanel = Go("RevivePanel", false);
		l.restartpanel = Go("RestartPanel", false);
		l.mainpanel = Go("HomePanel", false);
		BulletShop shop = Add<BulletShop>("BulletShop");
		shop.reloadButton = Go("ReloadButton");
		shop.totalCashText = Add<Text>("ShopCash");
		shop.totalCashTextAni = Add<Text>("ShopCashAnim", false);
		shop.gernadeText = Add<Text>("GrenadeText");
		shop.frageGernade = Go("FragGrenade");
		// The frag grenade starts with 3, which the shop shows as "3".
		shop.frageGernade.AddComponent<WeaponBehavior>().ammo = 3;
		shop.gernadeAnim = Go("GrenadeAnim", false);
		Add<LoadingEnv>("LoadingEnv").envv = Go("Environment", false);
		Add<HeadShot>("HeadShotMark").speed = 2;
		// The mission's AplovinAd sits on the LevelManager's object.
		return l.gameObject.AddComponent<AplovinAd>();
	}
}
