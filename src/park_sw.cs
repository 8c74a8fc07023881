using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class park_sw : MonoBehaviour {
    	[TextArea(3,10)]
	public string opis;
	/// <summary>
	/// Left null when a park has no 3D view; the engine then disables its 3D button.
	/// </summary>
	public GameObject model3d;
	public string link_do_map;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
