// Stand-in for the first-person shooter asset the game is built on: only the members the scripts use.
using UnityEngine;

// The player: hitPoints, full at 100.
public class FPSPlayer : MonoBehaviour {
	public float hitPoints = 100;
}

// A gun or the frag grenade: the ammo in reserve and the bullets in the magazine.
public class WeaponBehavior : MonoBehaviour {
	public int ammo, bulletsLeft;
}

// The player's weapon holder: the gun in hand.
public class PlayerWeapons : MonoBehaviour {
	public WeaponBehavior CurrentWeaponBehaviorComponent;
}

// At an enemy's root.
public class CharacterDamage : MonoBehaviour {
}
