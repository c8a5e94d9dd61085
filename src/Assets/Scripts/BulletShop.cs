/*
 * Shows cash and grenade stock every frame and sells ammo for cash. The reload button appears once
 * the current weapon has no ammo and an empty magazine, and a purchase spends 100 stored cash for
 * 60 rounds.
 */
using UnityEngine;
using UnityEngine.UI;
public class BulletShop : MonoBehaviour {
	public static BulletShop m_instance;
	public GameObject reloadButton;
	public Text totalCashText;
	public Text totalCashTextAni;
	public Text gernadeText;
	public GameObject frageGernade;
	public GameObject gernadeAnim;
	void Start () {
		if(!m_instance){
			m_instance = this;
		}
		reloadButton.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		totalCashText.text = PlayerPrefs.GetInt("TotalCash") + string.Empty;
		// With zero grenades the label reads BUY and the prompt animation shows.
		if(frageGernade.GetComponent<WeaponBehavior>().ammo >0){
			gernadeText.text = frageGernade.GetComponent<WeaponBehavior>().ammo.ToString();
			gernadeAnim.SetActive(false);
		}
		else {
			gernadeText.text = "BUY";
			gernadeAnim.SetActive(true);
		}
		// This only shows the button; it is hidden again after a purchase.
		if(WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.ammo == 0 && WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.bulletsLeft == 0) {
			reloadButton.SetActive(true);
		}
	}
	

	public void reloadThroughCashFun(){
		print("I0000000000nterecting");
		int totalCash = PlayerPrefs.GetInt("TotalCash");
		// Below 100 cash nothing happens. For example, 250 cash becomes 150 and ammo rises by 60.
		if (totalCash >= 100) {
            totalCash -= 100;
            PlayerPrefs.SetInt("TotalCash", totalCash);
            reloadButton.SetActive(true);
            totalCashTextAni.gameObject.SetActive(true);
            WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.ammo = WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.ammo + 60;
            reloadButton.SetActive(false);
        }
	}
}
