using UnityEngine;

public class rotation_advenced : MonoBehaviour {

	float rot_speed = 250f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnMouseDrag(){
		// Drag speed scales mouse axis by 250 then converts to radians, giving about 4.4 degrees
		// per axis unit.
		float h = Input.GetAxis("Mouse X") * rot_speed * Mathf.Deg2Rad;
		float v = Input.GetAxis("Mouse Y") * rot_speed * Mathf.Deg2Rad;
		transform.Rotate(Vector3.up, -h);
		transform.Rotate(Vector3.right, v);
	}
}
