/*
 * Controls a sliding menu through two Animators and a label. aktywuj_wysywanie_menu fires "hide"
 * or "show" on both, depending on bool_wysuwane_menu, without changing the flag. Only
 * bool_wysuwane_menu_change flips it.
 */
using UnityEngine;
using UnityEngine.UI;

public class gui_animator_dla_menu : MonoBehaviour {

    public Animator animator_1;
    public Animator animator_2;
    public bool bool_1;
    public bool bool_wysuwane_menu;
    public Text text_wysun;
    

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void aktywuj_trigger(string name)
    {
        // Fires the named trigger on animator_1 alone; animator_2 is left untouched.
        animator_1.SetTrigger(name);
    }
    public void aktywuj_wysywanie_menu()
    {
        if (bool_wysuwane_menu)
        {
            animator_1.SetTrigger("hide");
            animator_2.SetTrigger("hide");
            text_wysun.text = "Show menu";
        }
        else
        {
            animator_1.SetTrigger("show");
            animator_2.SetTrigger("show");
            text_wysun.text = "hide menu";
        }
    }
    public void bool_wysuwane_menu_change()
    {
        // Plain negation: true becomes false and false becomes true.
        bool_wysuwane_menu = (bool_wysuwane_menu == true ? false : true);
    }

}
