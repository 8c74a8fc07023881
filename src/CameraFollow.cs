/*
 * Turns this object every frame to face the player transform with LookAt in Update, leaving its
 * position wherever it is placed.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	private Vector3 offset;
    public Transform offset_copy;

	[Header("Variables")]
	public Transform player;

	[Space]
	[Header("Position")]
	public float camPosX;
	public float camPosY;
	public float camPosZ;

	[Space]
	[Header("Rotation")]
	public float camRotationX;
	public float camRotationY;
	public float camRotationZ;

	[Space]
	[Range(0, 10)]
	public float turnSpeed;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {

        transform.LookAt(player);
	}


}
