/*
 * Runs a park chooser screen. On start it takes each child of parki_box as a park entry, names it
 * from its child Text, and selects the first one. Selecting a park highlights its entry, shows its
 * description, and enables the 3D button only when a model is set; show_3d then copies that
 * model's mesh and material onto zaczep and switches canvases. Search builds result buttons whose
 * names hold the park index, so a click goes back through change. The sliders drive the
 * SmoothFollow camera every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class parki_engine : MonoBehaviour {
	public silnik_reklam reklamy;

	public GameObject parki_box;
	public GameObject[] lista_parkow;
	public Image color_activ_bt;
	public Image color_disable_bt;
	public Text opis;

	public Button button_3d;
	public Canvas chooser_canvas;
	public Canvas control_canvas;
	public GameObject zaczep;
	public Button back_bt;
	public Slider zoom_slider;
	public Slider height_slider;
	public SmoothFollow sf;

	public InputField inputfield;
	public GameObject lista_wyszukanych;
	public GameObject lista_znalezionych;
	public GameObject lista_wszystkich;
	public GameObject Button_template;
	public InputField szukana_field;
	public GameObject search_bt;


	/// <summary>
	/// Index into lista_parkow of the current selection; it is set only by change(int) and read by
	/// open_link and show_3d.
	/// </summary>
	int id_ogolne;
	
	public void open_link(){
		Application.OpenURL(lista_parkow[id_ogolne].GetComponent<park_sw>().link_do_map);
	}

	IEnumerator wlacz_reklamke(){
		yield return new WaitForSeconds(3f);
		reklamy.wlacz_reklame_pelnoekranowa();
	}

	// Use this for initialization
	void Start () {
		reklamy.pobierz_reklame_pelnoekranowa();
		StartCoroutine(wlacz_reklamke());
		// The sliders start from the camera's current values, so the first Update writes back the
		// same numbers instead of resetting the camera.
		zoom_slider.value = sf.distance;
		height_slider.value = sf.height;
		lista_parkow = new GameObject[parki_box.transform.childCount];
		for (int i = 0 ; i < parki_box.transform.childCount ; i++){
			lista_parkow[i] = parki_box.transform.GetChild(i).gameObject;
			// The GameObject name becomes the label text, and search matches against this name.
			lista_parkow[i].name = lista_parkow[i].GetComponentInChildren<Text>().text;
		}
		change(0);
	}

	public void show_3d(){
		control_canvas.enabled = true;
		chooser_canvas.enabled = false;
		back_bt.gameObject.SetActive(true);
		zaczep.GetComponent<MeshFilter>().sharedMesh = lista_parkow[id_ogolne].GetComponent<park_sw>().model3d.GetComponent<MeshFilter>().sharedMesh;
		zaczep.GetComponent<MeshRenderer>().material = lista_parkow[id_ogolne].GetComponent<park_sw>().model3d.GetComponent<Renderer>().sharedMaterial;
	}
	public void hide_bt_back(){
		back_bt.gameObject.SetActive(false);
	}
	public void search(){
		search_bt.SetActive(false);
		lista_wszystkich.SetActive(false);
		lista_wyszukanych.SetActive(true);
		// Each result sits Screen.height/7 below the previous one, starting below the template. On
		// a 1080-pixel screen this integer division gives 154 pixels.
		Vector3 vector_pos = new Vector3 (Button_template.GetComponent<RectTransform>().position.x, Button_template.GetComponent<RectTransform>().position.y-Screen.height/7, Button_template.GetComponent<RectTransform>().position.z);
		string szukana = szukana_field.text;
		// The query is upper-cased and IndexOf is case-sensitive, so a name matches only if it
		// contains the upper-case text; an empty query matches every park.
		szukana = szukana.ToUpper();
		Debug.Log(szukana);
		for (int i = 0 ; i < lista_parkow.Length ; i++){
			Debug.Log(i);
			if (lista_parkow[i].GetComponent<park_sw>().name.IndexOf(szukana) > -1){
			GameObject newbt = Instantiate(Button_template, vector_pos, Quaternion.identity);
			newbt.transform.SetParent(lista_znalezionych.transform);
			newbt.transform.position = vector_pos;
			newbt.transform.localScale = new Vector3 (1,1,1);
			newbt.GetComponentInChildren<Text>().text = lista_parkow[i].GetComponent<park_sw>().name;
			// The name stores the park index so change(Button) can parse it back.
			newbt.name = i.ToString();
			newbt.GetComponent<Button>().onClick.AddListener(()=>{change(newbt.GetComponent<Button>());});
			vector_pos = new Vector3 (newbt.GetComponent<RectTransform>().position.x, newbt.GetComponent<RectTransform>().position.y-Screen.height/7, newbt.GetComponent<RectTransform>().position.z);}
		}
		// After a search, the template button reloads the scene, which brings back the full list.
		Button_template.GetComponent<Button>().onClick.AddListener(restart);
		Button_template.GetComponent<Button>().image.color = color_activ_bt.color;





	}
	public void restart(){
		SceneManager.LoadScene("parki");
	}
	public void change(Button bt){
		Debug.Log(bt.GetComponentInChildren<Text>().text);
		change(int.Parse(bt.name));
	}
	public void change(int id){
		Debug.Log("WYBRANO: " + id);
		id_ogolne = id;
		
		// Every entry is dimmed first, so only the selected one keeps the active colour set below.
		for (int i = 0 ; i < lista_parkow.Length ; i++){
			lista_parkow[i].GetComponent<Image>().color = color_disable_bt.color;
		}

		if (lista_parkow[id].GetComponent<park_sw>().model3d == null){
			button_3d.interactable = false;
		}
		else{
			button_3d.interactable = true;
		}

		opis.text = lista_parkow[id].GetComponent<park_sw>().opis;
		lista_parkow[id].GetComponent<Image>().color = color_activ_bt.color;
	}
	// Update is called once per frame
	void Update () {
		// Copied every frame, so slider moves take effect on the camera right away.
		sf.distance = zoom_slider.value;
		sf.height = height_slider.value;
	}
}
