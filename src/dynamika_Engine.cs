/*
 * Runs one training attempt in which a marker swings along a GUI animator bar, and pressing while
 * it sits between 0.45 and 0.55 counts as a hit. Start reads the exercise id and the attempts left
 * from PlayerPrefs, places the player and camera, and fills the skill slider. A hit raises the
 * stored skill and animates the slider up. A miss runs a coroutine chain that turns the
 * character's rigidbodies loose in slow motion. Each press spends an attempt, and the next attempt
 * reloads the scene with the lower count saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class dynamika_Engine : MonoBehaviour {

    public AudioSource audio;

    public AudioClip slow_motion_clip;
    public AudioClip fail_clip;
    public AudioClip victory_clip;

    public Animator animator_gui;
    public Animator animator_postaci;
    public Animation panel1;
    public Animation panel2;
    public Animation slider_anim;
    public Text fail_txt;

    /// <summary>
    /// Holds the bar value captured at the press; Update animates the bar only while this is 0, so
    /// a press freezes it.
    /// </summary>
    public float trafiono;
    public int id_cwiczenia;
    public GameObject[] pozycjia_gracza;
    public GameObject[] pozycjia_kamery;
    public GameObject gracz;
    public GameObject kamera;
    public character gracz_obj;
    public Button akcja_bt;
    public Canvas next_canvas;
    public Canvas end_canvas;
    public Text proby_txt;
    /// <summary>
    /// Sets the skill points granted per hit and the size of the slider's climb after one.
    /// </summary>
    private int ile_punktow = 1;
    /// <summary>
    /// Counts the attempts left; Start loads it and restart_scene saves it back so it survives the
    /// reload.
    /// </summary>
    private int proby = 3;
    /// <summary>
    /// Delays sprawdz_proby before it shows a panel: 3 seconds after a hit, 2 after a miss.
    /// </summary>
    private float czas;

    public Color win;
    public Color fail;
    public Slider level_slider;
    public Text level_txt;
    private int wartosc_poczatkowa;
    public bool aktywuj_animacje;

    public Component[] rgbody;

    /// <summary>
    /// Only ids 0 to 7 set the slider; id 0 keeps whatever maximum the slider already has, and any
    /// other id leaves the value untouched before it is written to the text.
    /// </summary>
    public void wczytanie_do_slidera(){
        if (id_cwiczenia == 0) {
            level_slider.value = gracz_obj.rotate_level;
        } else if (id_cwiczenia == 1) {
            level_slider.maxValue = 20;
            level_slider.value = gracz_obj.dip_jump_level;
        } else if (id_cwiczenia == 2) {
            level_slider.maxValue = 50;
            level_slider.value = gracz_obj.jump_over_the_bar_level;
        } else if (id_cwiczenia == 3) {
            level_slider.maxValue = 100;
            level_slider.value = gracz_obj.bar_spin_1_level;
        } else if (id_cwiczenia == 4) {
            level_slider.maxValue = 100;
            level_slider.value = gracz_obj.fear_level;
        } else if (id_cwiczenia == 5) {
            level_slider.maxValue = 100;
            level_slider.value = gracz_obj.backflip_level;
        } else if (id_cwiczenia == 6) {
            level_slider.maxValue = 100;
            level_slider.value = gracz_obj.kneeflip_level;
        } else if (id_cwiczenia == 7) {
            level_slider.maxValue = 100;
            level_slider.value = gracz_obj.dragon360_level;
        }
        level_txt.text = level_slider.value.ToString();
    }

    /// <summary>
    /// Called every frame: after a hit, moves the slider 0.05 per frame toward the start value plus
    /// ile_punktow, so a start of 7 reaches 8 in about 20 frames. It then stops and keeps the
    /// reached value, truncated, as the next start.
    /// </summary>
    public void dodaj_level_do_slider(){
        if (level_slider.value < wartosc_poczatkowa + ile_punktow && aktywuj_animacje) {
            level_slider.value = level_slider.value + 0.05f;
            level_txt.text = (System.Math.Round(level_slider.value, 1)).ToString();
        } else {
            aktywuj_animacje = false;
            wartosc_poczatkowa = (int)level_slider.value;
        }
    }

    

	void Start () {
        proby = PlayerPrefs.GetInt("ile_prob");
        id_cwiczenia = PlayerPrefs.GetInt("id_treningu");
        // An id with no player marker falls back to exercise 0; pozycjia_kamery is indexed by the
        // same id, so it needs at least as many entries.
        if (id_cwiczenia >= pozycjia_gracza.Length) {
            id_cwiczenia = 0;
        }
        gracz.transform.localPosition = pozycjia_gracza[id_cwiczenia].transform.localPosition;
        gracz.transform.localRotation = pozycjia_gracza[id_cwiczenia].transform.localRotation;
        kamera.transform.localPosition = pozycjia_kamery[id_cwiczenia].transform.localPosition;
        kamera.transform.localRotation = pozycjia_kamery[id_cwiczenia].transform.localRotation;
        // Exercise 0 turns on animator layer 1, exercise 1 turns on layer 2, and so on.
        animator_postaci.SetLayerWeight(id_cwiczenia+1, 1);
        gracz_obj.pobierz_dane_postaci();
        gracz_obj.wczytaj_dane_na_model();
        wczytanie_do_slidera();
        // Taken after the slider is filled, so the climb starts from the loaded level.
        wartosc_poczatkowa = (int)level_slider.value;
        rgbody = GetComponentsInChildren<Rigidbody>();
        rgbody_set_kinematic(true);
    }

    public void rgbody_set_kinematic(bool value){
        if (value)
        {
            foreach (Rigidbody rb in rgbody)
            {
                rb.isKinematic = true;
            }
        }
        else
        {
            foreach (Rigidbody rb in rgbody)
            {
                rb.isKinematic = false;
            }
        }
    }

    public void rgbody_set_gravity(bool value){
        if (value)
        {
            foreach (Rigidbody rb in rgbody)
            {
                rb.useGravity = true;
            }
        }
        else
        {
            foreach (Rigidbody rb in rgbody)
            {
                rb.useGravity = false;
            }
        }
    }

    public void rgbody_set_gravity_and_kinematic(bool value, bool value2)
    {
        foreach (Rigidbody rb in rgbody)
        {
            rb.useGravity = value;
            rb.isKinematic = value2;
        }
    }

    IEnumerator akcja_nieudana(){
        // Waits 40% of the length of the controller's clip at index 1, then frees the bodies
        // without gravity while the animator keeps posing them in step with physics.
        yield return new WaitForSeconds(GetAnimationClipLength(animator_postaci, 1) * 0.4f);
        rgbody_set_kinematic(false);
        rgbody_set_gravity(false);
        animator_postaci.updateMode = AnimatorUpdateMode.AnimatePhysics;
        StartCoroutine(akcja_opoznienie());
    }

    IEnumerator akcja_opoznienie(){
        // A further 15% of that clip later, switches to half speed, plays the fail effects and
        // disables the animator, so gravity alone moves the released bodies.
        yield return new WaitForSeconds(GetAnimationClipLength(animator_postaci, 1) * 0.15f);
        Time.timeScale = 0.5f;
        audio.PlayOneShot(slow_motion_clip);
        kamera.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled=true;
        kamera.GetComponent<Animation>().Play();
        slider_anim.Play("skill_down_level");
        fail_txt.enabled = true;
        fail_txt.text="Fail";
        fail_txt.color = fail;
        fail_txt.GetComponent<Animation>().Play();
        animator_postaci.enabled=false;
        rgbody_set_gravity(true);
        StartCoroutine(wylacz_slow());
    }

    IEnumerator wylacz_slow(){
        // WaitForSeconds counts scaled time, so at a time scale of 0.5 this second lasts about two
        // real seconds before normal speed returns.
        yield return new WaitForSeconds(1);
        audio.PlayOneShot(fail_clip);
        Time.timeScale = 1f;
    }

    public void przelacz_na_staty(){
        PlayerPrefs.SetInt("zakladka_w_stats", 1);
        SceneManager.LoadScene("char_stats");
    }

    /// <summary>
    /// Runs 2 seconds after a hit; setting aktywuj_animacje lets Update start the slider climb.
    /// </summary>
    IEnumerator akcja_udana_delay(){
        yield return new WaitForSeconds(2);
        audio.PlayOneShot(victory_clip);
        slider_anim.Play("skill_up_level");
        aktywuj_animacje = true;
        fail_txt.enabled = true;
        fail_txt.text = "Nice";
        fail_txt.color = win;
        fail_txt.GetComponent<Animation>().Play();
    }

    public void akcja_udana(){
        animator_gui.SetFloat("time", 0.5f);
        animator_gui.SetTrigger("win");
        StartCoroutine(akcja_udana_delay());
        // Each exercise adds points only below its cap: 20 for exercise 1, 50 for exercise 2 and
        // 100 for the rest.
        if (id_cwiczenia == 0 && level_slider.value < 100)
        {
            gracz_obj.dodaj_level_do_skilla(ile_punktow, "rotate_lvl");
        } else if (id_cwiczenia == 1 && level_slider.value < 20)
        {
            gracz_obj.dodaj_level_do_skilla(ile_punktow, "dip_jump_level");
        }
        else if (id_cwiczenia == 2 && level_slider.value < 50)
        {
            gracz_obj.dodaj_level_do_skilla(ile_punktow, "jump_over_lvl");
        }
        else if (id_cwiczenia == 3 && level_slider.value < 100)
        {
            gracz_obj.dodaj_level_do_skilla(ile_punktow, "bar_spin_1_level");
        }
        else if (id_cwiczenia == 4 && level_slider.value < 100)
        {
            gracz_obj.dodaj_level_do_skilla(ile_punktow, "fear_level");
        }
        else if (id_cwiczenia == 5 && level_slider.value < 100)
        {
            gracz_obj.dodaj_level_do_skilla(ile_punktow, "backflip_level");
        }
        else if (id_cwiczenia == 6 && level_slider.value < 100)
        {
            gracz_obj.dodaj_level_do_skilla(ile_punktow, "kneeflip_level");
        }
        else if (id_cwiczenia == 7 && level_slider.value < 100)
        {
            gracz_obj.dodaj_level_do_skilla(ile_punktow, "dragon360_level");
        }

    }

    float GetAnimationClipLength(Animator animator, int clipIndex)
    {
        return animator.runtimeAnimatorController.animationClips[clipIndex].length;
    }

    public void akcja_press(){
        // Disabling the button blocks clicks, and Space in Update too.
        akcja_bt.enabled = false;
        animator_postaci.SetTrigger("akcja");
        trafiono = animator_gui.GetFloat("time");
        // Both bounds are exclusive: 0.5 is a hit, while 0.45 or 0.56 is a miss.
        if (trafiono > 0.45f && trafiono < 0.55f){
            akcja_udana();
            czas = 3;
        }
        else{
            czas = 2;
            StartCoroutine(akcja_nieudana());
        }
        proby--;
        proby_txt.text = proby.ToString();
        StartCoroutine(sprawdz_proby());
    }

    /// <summary>
    /// Waits czas seconds of scaled time, so the slow motion after a miss stretches the real wait.
    /// </summary>
    IEnumerator sprawdz_proby(){
        yield return new WaitForSeconds(czas);
        if(proby > 0){ //next_proba
           panel1.Play();
            next_canvas.enabled = true;
        }
        else{ //end_proby
           panel2.Play();
            end_canvas.enabled = true;
        }
    }

    public void kolejna_proba(){
        restart_scene();
    }

    public void restart_scene(){
        // Saving the count first lets Start in the reloaded scene pick it up, so 3 attempts become
        // 2 after one press.
        PlayerPrefs.SetInt("ile_prob", proby);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }

    public void zakoncz(){
        przelacz_na_staty();
    }
	
	// Update is called once per frame
	void Update () {
        dodaj_level_do_slider();
		if (trafiono == 0) {
			// PingPong carries the value from 0 to 1 and back every 2 seconds, and a Lerp from 0
			// to 1 passes it through unchanged.
			animator_gui.SetFloat ("time", Mathf.Lerp (0f, 1f, Mathf.PingPong (Time.time, 1f)));
		}
        if (Input.GetKeyDown(KeyCode.Space) && akcja_bt.enabled){
            akcja_press();
        }
	}

    public void LateUpdate()
    {

    }
 }
