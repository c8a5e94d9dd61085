using UnityEngine;

public class HeadShot : MonoBehaviour {
	GameObject plyer;
	public int speed;
	// Use this for initialization
	void Start () {
		plyer = GameObject.FindGameObjectWithTag("Player");
		Destroy(gameObject, 0.7f);
	}
	
	// Update is called once per frame
	void Update () {
		if(plyer != null){
			transform.LookAt(plyer.transform);
		}
		transform.Translate(Vector3.up * Time.deltaTime * speed);
	}

}
