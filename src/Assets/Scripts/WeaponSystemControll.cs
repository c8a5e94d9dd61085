/*
 * On Start, takes the gun at index PlayerPrefs SelectedGun (0 when unset) from Guns, makes it the
 * weapon holder's current gun and shows it; the first instance to start becomes instance.
 */
using UnityEngine;

public class WeaponSystemControll : MonoBehaviour {
	public static WeaponSystemControll instance;
	public PlayerWeapons WeaponScript;
	public GameObject[] Guns;
	// Use this for initialization
	void Start () {
		if(!instance){
			instance = this;
		}
		WeaponScript.CurrentWeaponBehaviorComponent = Guns[PlayerPrefs.GetInt("SelectedGun")].GetComponent<WeaponBehavior>();
		AllGunsOn();
	}

	public void AllGunsOn(){
		WeaponScript.CurrentWeaponBehaviorComponent.gameObject.SetActive(true);
	}
}
