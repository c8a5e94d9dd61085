using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does, from fresh PlayerPrefs, and plays it by the example's commands.
public abstract class GameTest {
	protected GameTest() {
		// PlayerPrefs is a file that outlives each test, so it is cleared before the menu reads
		// it.
		PlayerPrefs.DeleteAll();
		Host.Start();
	}

	protected static void Do(params string[] lines) {
		foreach (string line in lines) {
			Host.Do(line);
		}
	}

	protected static void ToMission() {
		// Mission 1's button loads scene 1, and the load frames run inside this same Do.
		Do("MainMenuManager.MissionSpecificButtonCode 1");
	}

	protected static bool Shown(string name) {
		return Host.Find(name).activeSelf;
	}

	protected static string TextOf(string name) {
		return Host.Find(name).GetComponent<Text>().text;
	}

	protected static T Of<T>(string name) {
		return Host.Find(name).GetComponent<T>();
	}

	protected static int Pref(string key) {
		return PlayerPrefs.GetInt(key);
	}

	protected static int Scene {
		get { return SceneManager.GetActiveScene().buildIndex; }
	}
}
