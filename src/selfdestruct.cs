using UnityEngine;

public class selfdestruct : MonoBehaviour {

	public float dead_time = 1f;

	// Use this for initialization
	void Start () {
		// Removes this object dead_time seconds after it starts.
		Destroy(gameObject, dead_time);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
