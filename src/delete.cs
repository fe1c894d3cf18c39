using UnityEngine;

public class delete : MonoBehaviour {

	// Use this for initialization

	void Start () {
		// The object destroys itself three seconds after it starts, unless deleteMe removes it
		// sooner.
		Destroy(gameObject, 3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void deleteMe(){
		Destroy(gameObject);
	}
}
