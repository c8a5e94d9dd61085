using UnityEngine;

public class CollisionDetection : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Every trigger entry counts as a kill. Only colliders whose root has CharacterDamage are
	/// destroyed.
	/// </summary>
	void OnTriggerEnter(Collider other){
		print(other.name);
		if(SurvivalModeManager.m_instance)
		{
			SurvivalModeManager.m_instance.EnemyKilled();
		}
		if(other.transform.root.GetComponent<CharacterDamage>() != null)
		{
			Destroy(other.transform.root.gameObject);
		}
	}
}
