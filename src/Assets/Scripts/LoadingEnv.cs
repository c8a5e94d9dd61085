using UnityEngine;

public class LoadingEnv : MonoBehaviour {
	public GameObject envv;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Set in Awake so envv is active before any Start in the scene runs.
	/// </summary>
	void Awake(){
		envv.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
