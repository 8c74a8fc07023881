/*
 * Dresses the scene's character from saved choices: Start loads five accessory indices and five
 * HTML-style color strings from PlayerPrefs, fills empty colors with a fixed default, then calls
 * ubierz. ubierz finds four bones and a shorts object on the character, gives each a
 * SkinnedMeshRenderer mesh picked by its index, tints the five shared materials and assigns them.
 * zapisz writes the same fields back under the same keys, so calling zapisz and later wczytaj
 * restores the outfit.
 */
using UnityEngine;
using UnityEngine.UI;

public class customize : MonoBehaviour
{
    /// <summary>
    /// These five object fields are overwritten by ubierz from the character hierarchy, so any
    /// value set in the inspector is replaced.
    /// </summary>
    public GameObject spodenki;
    public GameObject glowa;
    public GameObject twarz;
    public GameObject lewa_reka;
    public GameObject prawa_reka;
    public GameObject[] elementy_nakrycia_glowy;
    public GameObject[] elementy_twarzy;
    public GameObject[] elementy_reki_prawej;
    public GameObject[] elementy_reki_lewej;
    public GameObject[] lista_spodenek;
    public Material akcesoria_glowy;
    public Material akcesoria_twarzy;
    public Material akcesoria_lewej_reki;
    public Material akcesoria_prawej_reki;
    public Material spodenki_mat;
    /// <summary>
    /// Each id indexes its matching array in ubierz; a saved value outside that array's range
    /// throws there.
    /// </summary>
    public int id_head;
    public int id_face;
    public int id_left_hand;
    public int id_right_hand;
    public int id_spodenki;
    /// <summary>
    /// Colors are stored as strings in the form ColorUtility.TryParseHtmlString accepts, and only
    /// parsed into Color values inside ubierz.
    /// </summary>
    public string color_head_string;
    public string color_face_string;
    public string color_left_hand_string;
    public string color_right_hand_string;
    public string color_spodenki_string;
    /// <summary>
    /// Slot order is head, face, left hand, right hand, shorts, matching the parse and material
    /// steps in ubierz.
    /// </summary>
    Color[] kolorek = new Color[5];

    public void wczytaj()
    {
        // PlayerPrefs returns an empty string or 0 for a missing key, so a first run yields empty
        // colors and index 0 for every slot.
        color_head_string = PlayerPrefs.GetString("color_head");
        color_face_string = PlayerPrefs.GetString("color_face");
        color_left_hand_string = PlayerPrefs.GetString("color_left_hand");
        color_right_hand_string = PlayerPrefs.GetString("color_right_hand");
        color_spodenki_string = PlayerPrefs.GetString("color_spodenki");
        id_head = PlayerPrefs.GetInt("id_head");
        id_face = PlayerPrefs.GetInt("id_face");
        id_left_hand = PlayerPrefs.GetInt("id_left_hand");
        id_right_hand = PlayerPrefs.GetInt("id_right_hand");
        id_spodenki = PlayerPrefs.GetInt("id_spodenki");
    }

    public void zapisz()
    {
        PlayerPrefs.SetString("color_head", color_head_string);
        PlayerPrefs.SetString("color_face", color_face_string);
        PlayerPrefs.SetString("color_left_hand", color_left_hand_string);
        PlayerPrefs.SetString("color_right_hand", color_right_hand_string);
        PlayerPrefs.SetString("color_spodenki", color_spodenki_string);
        PlayerPrefs.SetInt("id_head", id_head);
        PlayerPrefs.SetInt("id_face", id_face);
        PlayerPrefs.SetInt("id_left_hand", id_left_hand);
        PlayerPrefs.SetInt("id_right_hand", id_right_hand);
        PlayerPrefs.SetInt("id_spodenki", id_spodenki);
    }
    void Start()
    {
        wczytaj();
        // Only exactly empty strings get the default here; any other unparsable text is kept and
        // reaches TryParseHtmlString unchanged.
        if (color_head_string == string.Empty) { color_head_string = "#181818"; }
        if (color_face_string == string.Empty) { color_face_string = "#181818"; }
        if (color_left_hand_string == string.Empty) { color_left_hand_string = "#181818"; }
        if (color_right_hand_string == string.Empty) { color_right_hand_string = "#181818"; }
        if (color_spodenki_string == string.Empty) { color_spodenki_string = "#181818"; }
        ubierz();
    }

    public void ubierz()
    {
        // The character is looked up again for each bone, and Transform.Find throws on .gameObject
        // if a path is missing.
        glowa = FindObjectOfType<character>().transform.Find("Character/hip/abdomen/chest/neck/head").gameObject;
        twarz = FindObjectOfType<character>().transform.Find("Character/hip/abdomen/chest/neck/head/head_end").gameObject;
        lewa_reka = FindObjectOfType<character>().transform.Find("Character/hip/abdomen/chest/lCollar/lShldr/lForeArm").gameObject;
        prawa_reka = FindObjectOfType<character>().transform.Find("Character/hip/abdomen/chest/rCollar/rShldr/rForeArm").gameObject;
        spodenki = FindObjectOfType<character>().transform.Find("spodnie").gameObject;

        // The four bone objects get a renderer on demand so ubierz can be called repeatedly, and
        // the AddComponent branch only runs the first time.
        if (glowa.GetComponent<SkinnedMeshRenderer>() == null)
        {
            glowa.AddComponent<SkinnedMeshRenderer>();
        }
        if (twarz.GetComponent<SkinnedMeshRenderer>() == null)
        {
            twarz.AddComponent<SkinnedMeshRenderer>();
        }
        if (lewa_reka.GetComponent<SkinnedMeshRenderer>() == null)
        {
            lewa_reka.AddComponent<SkinnedMeshRenderer>();
        }
        if (prawa_reka.GetComponent<SkinnedMeshRenderer>() == null)
        {
            prawa_reka.AddComponent<SkinnedMeshRenderer>();
        }

        // Each accessory's root bone is its own bone, so the mesh follows that single bone.
        glowa.GetComponent<SkinnedMeshRenderer>().rootBone = glowa.transform;
        // The accessory prefabs supply plain meshes through MeshFilter, while the shorts below
        // come from a skinned child instead.
        glowa.GetComponent<SkinnedMeshRenderer>().sharedMesh = elementy_nakrycia_glowy[id_head].GetComponent<MeshFilter>().sharedMesh;
        twarz.GetComponent<SkinnedMeshRenderer>().rootBone = twarz.transform;
        twarz.GetComponent<SkinnedMeshRenderer>().sharedMesh = elementy_twarzy[id_face].GetComponent<MeshFilter>().sharedMesh;
        lewa_reka.GetComponent<SkinnedMeshRenderer>().rootBone = lewa_reka.transform;
        lewa_reka.GetComponent<SkinnedMeshRenderer>().sharedMesh = elementy_reki_lewej[id_left_hand].GetComponent<MeshFilter>().sharedMesh;
        prawa_reka.GetComponent<SkinnedMeshRenderer>().rootBone = prawa_reka.transform;
        prawa_reka.GetComponent<SkinnedMeshRenderer>().sharedMesh = elementy_reki_prawej[id_right_hand].GetComponent<MeshFilter>().sharedMesh;
        // Unlike the four bones, the shorts object must already have a SkinnedMeshRenderer, since
        // none is added for it.
        spodenki.GetComponent<SkinnedMeshRenderer>().sharedMesh = lista_spodenek[id_spodenki].GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh;


        // The boolean result is not checked, so kolorek keeps whatever the parser writes out for a
        // bad string.
        ColorUtility.TryParseHtmlString(color_head_string, out kolorek[0]);
        ColorUtility.TryParseHtmlString(color_face_string, out kolorek[1]);
        ColorUtility.TryParseHtmlString(color_left_hand_string, out kolorek[2]);
        ColorUtility.TryParseHtmlString(color_right_hand_string, out kolorek[3]);
        ColorUtility.TryParseHtmlString(color_spodenki_string, out kolorek[4]);

        // These set color on the shared Material assets, so every renderer using the same material
        // changes too.
        akcesoria_glowy.color = kolorek[0];
        akcesoria_twarzy.color = kolorek[1];
        akcesoria_lewej_reki.color = kolorek[2];
        akcesoria_prawej_reki.color = kolorek[3];
        spodenki_mat.color = kolorek[4];
        
        // sharedMaterial assigns the tinted assets directly without creating per-renderer copies.
        glowa.GetComponent<SkinnedMeshRenderer>().sharedMaterial = akcesoria_glowy;
        twarz.GetComponent<SkinnedMeshRenderer>().sharedMaterial = akcesoria_twarzy;
        lewa_reka.GetComponent<SkinnedMeshRenderer>().sharedMaterial = akcesoria_lewej_reki;
        prawa_reka.GetComponent<SkinnedMeshRenderer>().sharedMaterial = akcesoria_prawej_reki;
        spodenki.GetComponent<SkinnedMeshRenderer>().sharedMaterial = spodenki_mat;
    }
    void Update()
    {

    }
}
