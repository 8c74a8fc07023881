/*
 * Holds the character's level, exp, energy, money, body stats and trick levels, stores them under
 * fixed PlayerPrefs keys, and shows the body stats on the model as blend shapes and a material
 * value. pobierz_dane_postaci and zapisz_dane_postaci must use the same key for each field, since
 * loading a missing key yields 0. Gains earned elsewhere are not applied here:
 * dodaj_levele_do_parametrow only writes them under progress_* keys with a flag, for the stats
 * screen to animate and save later. The required exp is cached in wymagany_exp and changes only
 * when oblicz_wymagany_exp runs.
 */
using UnityEngine;

public class character : MonoBehaviour
{
    public int level;
    public int exp;
    public int energy;
    public int diamenty;
    public float chest_lvl;
    public float arms_lvl;
    public float legs_lvl;
    public float back_lvl;
    public float abs_lvl;
    public float mass_lvl;
    public float rzezba_lvl;
    public int wymagany_exp;
    public Animator animator;
    public int rotate_level;
    public int jump_over_the_bar_level;
    public int dip_jump_level;
    public int fear_level;
    public int bar_spin_1_level;
    public int mu360_level;
    public int backflip_level;
    public int kneeflip_level;
    public int dragon360_level;
    public SkinnedMeshRenderer Body;
    public SkinnedMeshRenderer Spodnie;
    public Material rzezba;
    void Start()
    {
        // Find returns null when a child is missing, and the following GetComponent then throws;
        // the catch swallows it, so fields assigned before that point keep their new values and
        // the rest keep what the inspector set.
        try
        {
            Body = transform.Find("Body").GetComponent<SkinnedMeshRenderer>();
            Spodnie = transform.Find("spodnie").GetComponent<SkinnedMeshRenderer>();
            animator = gameObject.GetComponent<Animator>();   
        }
        catch(System.Exception)
        {

        }
        
    }

    // Update is called once per frame
    void Update()
    {
    }
    
    public void pobierz_dane_postaci()
    {
        level = PlayerPrefs.GetInt("level");
        exp = PlayerPrefs.GetInt("exp");
        energy = PlayerPrefs.GetInt("energy");
        diamenty = PlayerPrefs.GetInt("diamenty");
        chest_lvl = PlayerPrefs.GetFloat("chest_lvl");
        arms_lvl = PlayerPrefs.GetFloat("arms_lvl");
        back_lvl = PlayerPrefs.GetFloat("back_lvl");
        abs_lvl = PlayerPrefs.GetFloat("abs_lvl");
        legs_lvl = PlayerPrefs.GetFloat("legs_lvl");
        mass_lvl = PlayerPrefs.GetFloat("mass_lvl");
        rzezba_lvl = PlayerPrefs.GetFloat("rzezba_lvl");
        rotate_level = PlayerPrefs.GetInt("rotate_lvl");
        jump_over_the_bar_level = PlayerPrefs.GetInt("jump_over_lvl");
        dip_jump_level = PlayerPrefs.GetInt("dip_jump_level");
        mu360_level = PlayerPrefs.GetInt("mu360_lvl");
        bar_spin_1_level = PlayerPrefs.GetInt("bar_spin_1_level");
        fear_level = PlayerPrefs.GetInt("fear_level");
        backflip_level = PlayerPrefs.GetInt("backflip_level");
        kneeflip_level = PlayerPrefs.GetInt("kneeflip_level");
        dragon360_level = PlayerPrefs.GetInt("dragon360_level");
        // Refreshes the cached requirement so it matches the loaded level.
        oblicz_wymagany_exp();
    }
    public void zapisz_dane_postaci()
    {
        PlayerPrefs.SetInt("level",level);
        PlayerPrefs.SetInt("exp",exp);
        PlayerPrefs.SetInt("energy", energy);
        PlayerPrefs.SetInt("diamenty", diamenty);
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetFloat("arms_lvl", arms_lvl);
        PlayerPrefs.SetFloat("chest_lvl", chest_lvl);
        PlayerPrefs.SetFloat("back_lvl", back_lvl);
        PlayerPrefs.SetFloat("abs_lvl", abs_lvl);
        PlayerPrefs.SetFloat("legs_lvl", legs_lvl);
        PlayerPrefs.SetFloat("mass_lvl", mass_lvl);
        PlayerPrefs.SetFloat("rzezba_lvl", rzezba_lvl);
        PlayerPrefs.SetInt("rotate_lvl",rotate_level);
        PlayerPrefs.SetInt("jump_over_lvl",jump_over_the_bar_level);
        PlayerPrefs.SetInt("dip_jump_level",dip_jump_level);
        PlayerPrefs.SetInt("mu360_lvl",mu360_level);
        PlayerPrefs.SetInt("bar_spin_1_level",bar_spin_1_level);
        PlayerPrefs.SetInt("fear_level",fear_level);
        PlayerPrefs.SetInt("backflip_level",backflip_level);
        PlayerPrefs.SetInt("kneeflip_level",kneeflip_level);
        PlayerPrefs.SetInt("dragon360_level",dragon360_level);
    }
    public void wczytaj_dane_na_model()
    {
        // rzezba_lvl goes to the shader unchanged; body stats go to blend shape slots by index, so
        // the order must match each mesh's blend shapes.
        rzezba.SetFloat("_BlendAlpha", rzezba_lvl);
        Body.SetBlendShapeWeight(0, arms_lvl);
        Body.SetBlendShapeWeight(1, back_lvl);
        Body.SetBlendShapeWeight(2, abs_lvl);
        Body.SetBlendShapeWeight(3, chest_lvl);
        Body.SetBlendShapeWeight(4, legs_lvl);
        // Mass is inverted: mass_lvl 30 sets weight 70 on that shape.
        Body.SetBlendShapeWeight(5, 100-mass_lvl);
        Spodnie.SetBlendShapeWeight(0,abs_lvl);
        Spodnie.SetBlendShapeWeight(1,chest_lvl);
        Spodnie.SetBlendShapeWeight(2,legs_lvl);
        Spodnie.SetBlendShapeWeight(3,100-mass_lvl);
    }
    public void dodaj_energie(int ile)
    {
        // Adds only while energy is below 10, then caps it: energy 8 plus 5 gives 13, stored as
        // 10; at 10 or above nothing is added.
        if (energy < 10)
        {
            energy = energy+ile;
        }
        if (energy > 10)
        {
            energy = 10;
        }
    }
    public void dodaj_exp(int ile)
    {
        // Recomputing first makes the check use the current level's requirement.
        oblicz_wymagany_exp();
        exp = exp + ile;
        // At most one level per call: level 0 needs 170, so 150 exp plus 40 gives 190, leaving 20
        // at level 1, whose requirement becomes 202; a leftover above that waits for the next
        // call.
        if (exp>=wymagany_exp)
        {
            exp = exp-wymagany_exp;
            level = level+1;
            odpal_animacje_level_up();
            oblicz_wymagany_exp();
        }
    }

    public void odpal_animacje_level_up()
    {
        // The int overload of Range excludes the maximum, so tmp is 0 to 3 and one of four
        // triggers fires.
        int tmp = Random.Range(0, 4);
        Debug.Log(tmp);
        if (tmp==0)
        {
            odpal_animacje_trigger("level_up_1");
        }
        else if(tmp==1)
        {
            odpal_animacje_trigger("level_up_2");
        }
        else if(tmp==2)
        {
            odpal_animacje_trigger("level_up_3");
        }
        else if (tmp == 3)
        {
            odpal_animacje_trigger("level_up_4");
        }
    }
    public void oblicz_wymagany_exp()
    {
        // Grows by about 32 per level: level 5 gives 125 + 100 + round(150 * 0.7) = 330.
        wymagany_exp = level*25+100+Mathf.RoundToInt((level*10+100)*0.7f);
    }
    /// <summary>
    /// Returns the cached value, so callers must run oblicz_wymagany_exp after changing the level.
    /// </summary>
    public int pobierz_wymagany_exp()
    {
        return wymagany_exp;
    }
    public void dodaj_levele_do_parametrow(int ile_expa,float ile_chest,float ile_rzezba,float ile_arms,float ile_abs,float ile_legs,float ile_back,float ile_mass)
    {
        // The flag tells the stats screen to animate these gains on its next start; there, exp is
        // treated as an amount to add, and body values are added to the current levels.
        PlayerPrefs.SetInt("progress",1);
        PlayerPrefs.SetInt("progress_exp",ile_expa);
        PlayerPrefs.SetFloat("progress_arms",ile_arms);
        PlayerPrefs.SetFloat("progress_chest",ile_chest);
        PlayerPrefs.SetFloat("progress_back",ile_back);
        PlayerPrefs.SetFloat("progress_abs",ile_abs);
        PlayerPrefs.SetFloat("progress_legs",ile_legs);
        PlayerPrefs.SetFloat("progress_mass",ile_mass);
        PlayerPrefs.SetFloat("progress_rzezba",ile_rzezba);
    }
    public void dodaj_level_do_skilla(int ile,string do_jakiego)
    {
        // Adds straight to the stored key, not to a field; do_jakiego must be one of the keys read
        // in pobierz_dane_postaci, such as "rotate_lvl", and the field only sees the change on the
        // next load.
        PlayerPrefs.SetInt(do_jakiego ,PlayerPrefs.GetInt(do_jakiego)+ile);
    }

    public void dodaj_kase(int ile)
    {
        // Only the field changes; zapisz_dane_postaci stores it.
        diamenty = diamenty+ile;
    }
    public void odpal_animacje_trigger(string name)
    {
        // Uses the Animator that Start looks up on this object.
        animator.SetTrigger(name);
    }
    public void odpal_animacje_bool(string name, bool zmienna)
    {
        animator.SetBool(name, zmienna);
    }
}
