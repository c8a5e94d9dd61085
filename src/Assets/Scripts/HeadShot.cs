using UnityEngine;

public class HeadShot : MonoBehaviour {
	GameObject player;
	public int speed;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		// Lives 0.7 seconds. After facing the player it moves along its own local up.
		Destroy(gameObject, 0.7f);
	}
	
	// Update is called once per frame
	void Update () {
		if(player != null){
			transform.LookAt(player.transform);
		}
		transform.Translate(Vector3.up * Time.deltaTime * speed);
	}

}
