using UnityEngine;

public class rotation_obj : MonoBehaviour {

	float rot_speed = 250f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnMouseDrag(){
		// Only horizontal drag is used, so the object turns about its vertical axis alone.
		float h = Input.GetAxis("Mouse X") * rot_speed * Mathf.Deg2Rad;
		transform.Rotate(Vector3.up, -h);
	}
}
