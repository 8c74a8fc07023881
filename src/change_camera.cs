/*
 * On scene start, keeps this camera on for 3.5 seconds when the saved attempt count ile_prob
 * equals 3, and otherwise switches it off at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class change_camera : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("ile_prob") == 3) {
			StartCoroutine (zmien_w_czasie (3.5f));
		} else {
			GetComponent<Camera>().enabled=false;
		}
	}

	// Update is called once per frame
	void Update () {

	}

	IEnumerator zmien_w_czasie(float ile){
		yield return new WaitForSeconds (ile);
		GetComponent<Camera> ().enabled = false;
	}

}
