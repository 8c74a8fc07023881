/*
 * Shows the character's stats screen and, after a session that earned progress, animates each body
 * stat, the exp bar and the money counter from their saved values up to the new ones, then saves
 * them. Start loads the character from PlayerPrefs, fills every text and slider, then reads the
 * pending gains; only if the "progress" flag is 1 does it set czy_byl_progress, which makes Update
 * run the animation each frame. The animation never changes the character's body fields and lerps
 * the sliders from them, so those fields stay the start point until zapisz_progress_gracza copies
 * the slider values back and saves. A coroutine that sees the exp slider stop for a second raises
 * exp_bool, which triggers that save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class char_stats : MonoBehaviour
{
    public Button menu_bt;
    public Color kolor_aktywny;
    public Color kolor_nieaktywny;
    public ParticleSystem coinsy_particle;
    public Text Money;
    public character gracz;
    public Text character_level_text;
    public Text mass_level_text;
    public Slider mass_slider;
    public Text rzezba_level_text;
    public Slider rzezba_slider;
    public Text chest_level_text;
    public Slider chest_slider;
    public Text back_level_text;
    public Slider back_slider;
    public Text abs_level_text;
    public Slider abs_slider;
    public Text arms_level_text;
    public Slider arms_slider;
    public Text legs_level_text;
    public Slider legs_slider;
    public Text exp_level_text;
    public Slider exp_slider;
    public Text rotate_level_text;
    public Slider rotate_slider;
    public Text dip_jump_level_text;
    public Slider dip_jump_slider;
    public Text jump_over_level_text;
    public Slider jump_over_slider;
    public Text fear_level_text;
    public Slider fear_slider;
    public Text bar_spin_1_level_text;
    public Slider bar_spin_1_slider;
    public Text backflip_level_text;
    public Slider backflip_slider;
    public Text kneeflip_level_text;
    public Slider kneeflip_slider;
    public Text dragon360_level_text;
    public Slider dragon360_slider;
    public AudioSource sounds;
    public AudioClip exp_clip;
    public AudioClip level_up_clip;
    /// <summary>
    /// Set by sprawdz_czy_byl_progress and cleared by zapisz_progress_gracza; while true, Update
    /// runs the animation every frame.
    /// </summary>
    private bool czy_byl_progress = false;
    /// <summary>
    /// Exp still to add, unlike the float fields below, which hold target levels (saved level plus
    /// gain); each level-up in the animation lowers it.
    /// </summary>
    private int exp_dodany = 0;
    private float chest_dodany = 0f;
    private float arms_dodany = 0f;
    private float legs_dodany = 0f;
    private float back_dodany = 0f;
    private float abs_dodany = 0f;
    private float mass_dodany = 0f;
    private float rzezba_dodany = 0f;
    /// <summary>
    /// Also used by the coroutine to tell when the lerps are finished, that is, when this times the
    /// time since load reaches 1.
    /// </summary>
    private float predkosc_dodawania = 0.5f;
    /// <summary>
    /// zakladki and zakladki_duze are parallel: tab i's image and its panel share index i.
    /// </summary>
    public Image[] zakladki;
    public GameObject[] zakladki_duze;
    public int id_zakladki;
    public bool exp_bool = false;

    /// <summary>
    /// Greys out every tab and hides every panel, then highlights and shows the one at id; an id
    /// outside zakladki throws, and zakladki_duze needs at least as many entries.
    /// </summary>
    public void zmien_id_zakladki (int id)
    {
        id_zakladki = id;
        for (int i = 0; i < zakladki.Length; i++)
        {
            zakladki[i].color = kolor_nieaktywny;
            zakladki_duze[i].SetActive(false);
        }
        zakladki[id].color = kolor_aktywny;
        zakladki_duze[id].SetActive(true);
    }
    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 when the key was never saved, so the first tab opens by default.
        zmien_id_zakladki(PlayerPrefs.GetInt("zakladka_w_stats"));
   
        coinsy_particle.Stop();
        // Data must be loaded before aktualizuj_gui and sprawdz_czy_byl_progress, since both read
        // the character's fields.
        gracz.pobierz_dane_postaci();
        gracz.wczytaj_dane_na_model();
        aktualizuj_gui();
        sprawdz_czy_byl_progress();
    }
     void pobierz_dodane_expy()
    {
        // Example: chest_lvl 20 and progress_chest 5 give a chest target of 25, while progress_exp
        // stays a raw amount to add on top of gracz.exp.
        exp_dodany = PlayerPrefs.GetInt("progress_exp");
        chest_dodany = PlayerPrefs.GetFloat("progress_chest")+gracz.chest_lvl;
        arms_dodany = PlayerPrefs.GetFloat("progress_arms")+gracz.arms_lvl;
        legs_dodany = PlayerPrefs.GetFloat("progress_legs")+gracz.legs_lvl;
        back_dodany = PlayerPrefs.GetFloat("progress_back")+gracz.back_lvl;
        abs_dodany = PlayerPrefs.GetFloat("progress_abs")+gracz.abs_lvl;
        mass_dodany = PlayerPrefs.GetFloat("progress_mass")+gracz.mass_lvl;
        rzezba_dodany = PlayerPrefs.GetFloat("progress_rzezba")+gracz.rzezba_lvl;
    }
    public void aktualizuj_gui()
    {
        Money.text = "money: "+gracz.diamenty.ToString();
        character_level_text.text = gracz.level.ToString();
        //mass
        mass_slider.value = gracz.mass_lvl;
        mass_level_text.text = System.Math.Round(gracz.mass_lvl,1).ToString();
        //rzezba
        rzezba_slider.value = gracz.rzezba_lvl*100f;
        rzezba_level_text.text = System.Math.Round(100-(gracz.rzezba_lvl*100f),1).ToString();
        //chest
        chest_slider.value = gracz.chest_lvl;
        chest_level_text.text = System.Math.Round(gracz.chest_lvl,1).ToString();
        //back
        back_slider.value = gracz.back_lvl;
        back_level_text.text = System.Math.Round(gracz.back_lvl,1).ToString();
        //abs
        abs_slider.value = gracz.abs_lvl;
        abs_level_text.text = System.Math.Round(gracz.abs_lvl,1).ToString();
        //arms
        arms_slider.value = gracz.arms_lvl;
        arms_level_text.text = System.Math.Round(gracz.arms_lvl,1).ToString();
        //legs
        legs_slider.value = gracz.legs_lvl;
        legs_level_text.text = System.Math.Round(gracz.legs_lvl,1).ToString();
        //rotate
        rotate_slider.value = gracz.rotate_level;
        rotate_level_text.text = gracz.rotate_level.ToString();
        //dip_jump_level
        dip_jump_slider.value = gracz.dip_jump_level;
        dip_jump_level_text.text = gracz.dip_jump_level.ToString();
         //jump_over the bar
        jump_over_slider.value = gracz.jump_over_the_bar_level;
        jump_over_level_text.text = gracz.jump_over_the_bar_level.ToString();
        //fear_level
        fear_slider.value = gracz.fear_level;
        fear_level_text.text = gracz.fear_level.ToString();
        //bar
        bar_spin_1_slider.value = gracz.bar_spin_1_level;
        bar_spin_1_level_text.text = gracz.bar_spin_1_level.ToString();
        //backflip
        backflip_slider.value = gracz.backflip_level;
        backflip_level_text.text = gracz.backflip_level.ToString();
        //kneeflip
        kneeflip_slider.value = gracz.kneeflip_level;
        kneeflip_level_text.text = gracz.kneeflip_level.ToString();
        //dragow360
        dragon360_slider.value = gracz.dragon360_level;
        dragon360_level_text.text = gracz.dragon360_level.ToString();
        //exp
        gracz.oblicz_wymagany_exp();     
        exp_slider.maxValue = gracz.pobierz_wymagany_exp();
        exp_slider.value = gracz.exp;
        exp_level_text.text = gracz.exp.ToString()+"/"+gracz.pobierz_wymagany_exp().ToString();
    }

    public void sprawdz_czy_byl_progress()
    {
        pobierz_dodane_expy();
        if (PlayerPrefs.GetInt("progress") == 1)
        {
            // The menu button stays hidden until the save at the end of the animation brings it
            // back.
            menu_bt.gameObject.SetActive(false);
            coinsy_particle.Play();
            czy_byl_progress = true;
            // Resetting the flag to 0 means reopening the scene shows the plain stats without
            // replaying; the progress_* gains are left stored.
            PlayerPrefs.SetInt("progress", 0);
            
        }
    }

    /// <summary>
    /// Runs every frame while czy_byl_progress is set. Each lerp uses 0.5 * timeSinceLevelLoad as
    /// t, which Mathf.Lerp clamps to 1, so values reach their targets two seconds after the scene
    /// loads. The checks stop each one there; mass may also go down.
    /// </summary>
    void animacja_progresowania_w_czasie()
    {
        if (arms_slider.value<arms_dodany)
        {
            arms_slider.value = Mathf.Lerp(gracz.arms_lvl, arms_dodany, predkosc_dodawania * Time.timeSinceLevelLoad);
            arms_level_text.text = System.Math.Round(arms_slider.value,1).ToString();
        }
        if(chest_slider.value < chest_dodany)
        {
            chest_slider.value = Mathf.Lerp(gracz.chest_lvl, chest_dodany, predkosc_dodawania * Time.timeSinceLevelLoad);
            chest_level_text.text = System.Math.Round(chest_slider.value, 1).ToString();
        }
        if(back_slider.value < back_dodany)
        {
            back_slider.value = Mathf.Lerp(gracz.back_lvl, back_dodany, predkosc_dodawania * Time.timeSinceLevelLoad);
            back_level_text.text = System.Math.Round(back_slider.value, 1).ToString();
        }
        if (legs_slider.value < legs_dodany)
        {
            legs_slider.value = Mathf.Lerp(gracz.legs_lvl, legs_dodany, predkosc_dodawania * Time.timeSinceLevelLoad);
            legs_level_text.text = System.Math.Round(legs_slider.value, 1).ToString();
        }
        if (abs_slider.value < abs_dodany)
        {
            abs_slider.value = Mathf.Lerp(gracz.abs_lvl, abs_dodany, predkosc_dodawania * Time.timeSinceLevelLoad);
            abs_level_text.text = System.Math.Round(abs_slider.value, 1).ToString();
        }
        // Mass uses != instead of <, so the bar can also move down when the gain is negative.
        if(mass_slider.value != mass_dodany)
        {
            mass_slider.value = Mathf.Lerp(gracz.mass_lvl, mass_dodany, predkosc_dodawania * Time.timeSinceLevelLoad);
            mass_level_text.text = System.Math.Round(mass_slider.value,1).ToString();
        }
        // The target is compared as a rounded whole number on the 0-100 scale, while the lerp
        // itself uses the unrounded value.
        if(rzezba_slider.value < (Mathf.RoundToInt(rzezba_dodany*100)))
        {
            rzezba_slider.value = Mathf.Lerp(gracz.rzezba_lvl*100f, rzezba_dodany*100, predkosc_dodawania * Time.timeSinceLevelLoad);
            rzezba_level_text.text = System.Math.Round(100f-rzezba_slider.value, 1).ToString();
        }
        // The slider clamps the lerp result to maxValue, which is how this exact equality is
        // reached. Example: exp 100, 150 to add, maximum 200: the bar stops at 200, exp_dodany
        // becomes 150 - 200 + 100 = 50, the level goes up, exp resets to 0 and the bar restarts
        // from 0 toward 50 under the new maximum.
        if (exp_slider.value == exp_slider.maxValue)
        {
            Debug.Log("else_if");
            exp_dodany = Mathf.RoundToInt(exp_dodany-exp_slider.maxValue+gracz.exp);
            gracz.level = gracz.level+1;
            gracz.exp = 0;
            gracz.oblicz_wymagany_exp();
            exp_slider.maxValue = gracz.pobierz_wymagany_exp();
            character_level_text.text = gracz.level.ToString();
            Debug.Log(exp_dodany);
           
            exp_slider.value = 0;
            gracz.odpal_animacje_level_up();
        }
        else if (exp_slider.value < exp_slider.maxValue)
        {
              Debug.Log("if");
            // Lerps from the saved exp to saved exp plus what is left to add; the label rounds to
            // whole points.
            exp_slider.value = Mathf.Lerp(gracz.exp, exp_dodany+gracz.exp, predkosc_dodawania*Time.timeSinceLevelLoad);
            exp_level_text.text = System.Math.Round(exp_slider.value,0).ToString()+"/"+gracz.pobierz_wymagany_exp().ToString();        
        }
        // The coroutine sets this once the lerps are done and the exp slider has held still for a
        // second. It saves once and brings the menu button back.
        if (exp_bool)
        {
            exp_bool = false;
            zapisz_progress_gracza();
            menu_bt.gameObject.SetActive(true);
        }
        // Counts money up from last_money, the total stored at the previous save, to the current
        // diamenty.
        Money.text = "money: "+System.Math.Round(Mathf.Lerp(PlayerPrefs.GetInt("last_money"),gracz.diamenty,predkosc_dodawania*Time.timeSinceLevelLoad),0).ToString();
        Debug.Log(exp_dodany);
        // A new check starts on every animated frame, and each one compares the exp bar one second
        // later.
        StartCoroutine(sprawdz_czy_juz_po_doliczaniu_expa());
    }
    public void zapisz_progress_gracza()
    {
        // Storing the current total makes it the starting point of the next money count.
        PlayerPrefs.SetInt("last_money",gracz.diamenty);
        // Clearing the flag stops Update from running the animation, so no further checks are
        // started.
        czy_byl_progress = false;
        // Dividing by 100 undoes the slider's sculpt scaling.
        gracz.rzezba_lvl = rzezba_slider.value/100f;
        gracz.back_lvl = back_slider.value;
        gracz.chest_lvl = chest_slider.value;
        gracz.abs_lvl = abs_slider.value;
        gracz.legs_lvl = legs_slider.value;
        gracz.mass_lvl = mass_slider.value;
        gracz.arms_lvl = arms_slider.value;
        // The exp slider is a float, so its value is rounded back to whole points.
        gracz.exp = Mathf.RoundToInt(exp_slider.value);
        // Saving and then reapplying makes the model show the new levels.
        gracz.zapisz_dane_postaci();
        gracz.wczytaj_dane_na_model();
    }
    /// <summary>
    /// Raises exp_bool only if the exp bar did not move during the one-second wait and the lerp
    /// factor has reached 1, so never earlier than two seconds after scene load.
    /// </summary>
    IEnumerator sprawdz_czy_juz_po_doliczaniu_expa()
    {
        float tmp = exp_slider.value;
        yield return new WaitForSeconds(1f);
        if (exp_slider.value==tmp && predkosc_dodawania * Time.timeSinceLevelLoad >= 1)
        {
            exp_bool = true;
        }
         
    }
    // Update is called once per frame
    void Update()
    {
        if (czy_byl_progress)
        {
            animacja_progresowania_w_czasie();
        }
    }
}
