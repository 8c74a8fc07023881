/*
 * Handles scene switching, the music name label, and a password gate. ustaw_next_place stores a
 * scene name in PlayerPrefs and loads "wait". Start, on an instance whose next_load is set, reads
 * that name back and loads it after two seconds. With przelaczyc set, Start loads "menu" after two
 * seconds. The music methods reach the player on the object named "#LIVE".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class menager_scen : MonoBehaviour {
    public bool przelaczyc;
    public bool next_load;
    public string next_level;
    bool poprawne_haslo;
    public string haslo = "20per2840";

    public void ustaw_next_place(string name)
    {
        PlayerPrefs.SetString("next_level",name);
        SceneManager.LoadScene("wait");
    }

    public void open_url(string name)
    {
        Application.OpenURL(name);
    }
	// Use this for initialization
	void Start ()
    {
        if(przelaczyc)
        {
            // The string form of StartCoroutine passes 2f as the single argument ile.
            StartCoroutine("zmien_w_czasie", 2f);
        }
        // Read before zmien_na_next starts, so the coroutine loads the name saved by the last
        // ustaw_next_place call.
        next_level =PlayerPrefs.GetString("next_level");
        if (next_load)
        {
            StartCoroutine("zmien_na_next");
        }
        // If either named object or its component is absent, GameObject.Find or GetComponent gives
        // null, the access throws, and the exception is ignored here.
        try
        {
            aktualizuj_nawe_muzyki();
        }
        catch (Exception)
        {

        }
    }
    
    public void aktualizuj_nawe_muzyki()
    {
        GameObject.Find("music_name_in_player").GetComponent<Text>().text =GameObject.Find("#LIVE").GetComponent<music_player>().nazwa();
    }

    public void next_music()
    {
        GameObject.Find("#LIVE").GetComponent<music_player>().nastepna();
        aktualizuj_nawe_muzyki();
    }
    public void previus_music()
    {
        GameObject.Find("#LIVE").GetComponent<music_player>().poprzednia();
        aktualizuj_nawe_muzyki();
    }
    public void zaloguj_do_levelu( InputField text_field)
    {
        // Exact, case-sensitive comparison with haslo; a mismatch does nothing.
        if(text_field.text == haslo)
        {
            SceneManager.LoadScene("modify_char");
        }
    }

    void Update ()
    {
    
    }
    IEnumerator zmien_w_czasie(float ile)
    {
        
        yield return new WaitForSeconds(ile);
        SceneManager.LoadScene("menu");
    }
    IEnumerator zmien_na_next()
    {

        yield return new WaitForSeconds(2f);
        // Uses next_level as read in Start, two seconds after the coroutine began.
        SceneManager.LoadScene(next_level);
    }

    public void enable_canvas(Canvas canvas)
    {
        canvas.enabled = true;
    }

    public void disable_canvas(Canvas canvas)
    {
        canvas.enabled = false;
    }

    public void change_scene(string name)
    {
        SceneManager.LoadScene(name);
    }
}
