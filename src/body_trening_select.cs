/*
 * Builds the training selection screen from saved player data. Start loads the character, writes
 * each trick's level into its label, then locks any button whose requirement is unmet by showing
 * its first child object and making it non-interactive. Button callbacks store the chosen training
 * type and exercise in PlayerPrefs, and choosing an exercise loads the place selection scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class body_trening_select : MonoBehaviour
{
    //player specification
    public character gracz;

    //public specification
    public Canvas warning_canvas;
    public Button back_bt;
    public Canvas aktywacja_bt_back;

    //local specification
    public Button[] cwiczenia_bazowe;
    public Button fresstyle_bt;
    public GameObject lista_bazowe;

    public Button jump_over_bar_bt;
    public Button rotate_bt;
    public Button barspin1_bt;
    public Button dip_jump_bt;
    public Button fear_bt;
    public Button backflip_bt;
    public Button kneeflip_bt;
    public Button dragon360_bt;

    public Text fear_level_txt;
    public Text rotate_level_txt;
    public Text over_bar_level_txt;
    public Text dip_jump_level_txt;
    public Text bar_spin_1_level_txt;
    public Text backflip_level_txt;
    public Text kneeflip_level_txt;
    public Text dragon360_level_txt;

    void Start()
    {
        // Character data must be loaded before the labels and lock checks below read its levels.
        gracz.pobierz_dane_postaci();

        fear_level_txt.text = "lvl " + gracz.fear_level;
        rotate_level_txt.text = "lvl " + gracz.rotate_level;
        dip_jump_level_txt.text = "lvl " + gracz.dip_jump_level;
        over_bar_level_txt.text = "lvl " + gracz.jump_over_the_bar_level;
        bar_spin_1_level_txt.text = "lvl " + gracz.bar_spin_1_level;
        backflip_level_txt.text = "lvl " + gracz.backflip_level;
        kneeflip_level_txt.text = "lvl " + gracz.kneeflip_level;
        dragon360_level_txt.text = "lvl " + gracz.dragon360_level;

        // Slot i holds the i-th child's Button; a child without one leaves null there.
        cwiczenia_bazowe = new Button[lista_bazowe.transform.childCount];

        for (int i = 0; i < cwiczenia_bazowe.Length; i++)
        {
            cwiczenia_bazowe[i] = lista_bazowe.transform.GetChild(i).GetComponent<Button>();
        }

        // Indices 4 to 8 must exist whenever the player is below their thresholds. Example: level
        // 7 passes the checks for 5 and 6, so buttons 6, 7 and 8 are locked. Nothing here unlocks
        // a button, so one made non-interactive in the scene stays that way.
        if (gracz.level < 5)
        {
            cwiczenia_bazowe[4].transform.GetChild(0).gameObject.SetActive(true);
            cwiczenia_bazowe[4].interactable = false;
        }
        if (gracz.level < 6)
        {
            cwiczenia_bazowe[5].transform.GetChild(0).gameObject.SetActive(true);
            cwiczenia_bazowe[5].interactable = false;
        }
        if (gracz.level < 8)
        {
            cwiczenia_bazowe[6].transform.GetChild(0).gameObject.SetActive(true);
            cwiczenia_bazowe[6].interactable = false;
        }
        if (gracz.level < 10)
        {
            cwiczenia_bazowe[7].transform.GetChild(0).gameObject.SetActive(true);
            cwiczenia_bazowe[7].interactable = false;
        }
        if (gracz.level < 12)
        {
            cwiczenia_bazowe[8].transform.GetChild(0).gameObject.SetActive(true);
            cwiczenia_bazowe[8].interactable = false;
        }

        if(gracz.level < 15)
        {
            fresstyle_bt.transform.GetChild(0).gameObject.SetActive(true);
            fresstyle_bt.interactable = false;
        }

        // A single level below its value locks the button. Example: fear 25, dip jump 20 and
        // rotate 19 still lock jump over bar.
        if(gracz.dip_jump_level < 20 || gracz.fear_level < 20  || gracz.rotate_level < 20)
        {
            jump_over_bar_bt.transform.GetChild(0).gameObject.SetActive(true);
            jump_over_bar_bt.interactable = false;
        }
        if(gracz.fear_level < 10)
        {
            rotate_bt.transform.GetChild(0).gameObject.SetActive(true);
            rotate_bt.interactable = false;
        }
        if (gracz.fear_level < 12 || gracz.rotate_level < 6)
        {
            dip_jump_bt.transform.GetChild(0).gameObject.SetActive(true);
            dip_jump_bt.interactable = false;
        }
        if (gracz.fear_level < 15)
        {
            barspin1_bt.transform.GetChild(0).gameObject.SetActive(true);
            barspin1_bt.interactable = false;
        }
        if (gracz.fear_level < 20)
        {
            backflip_bt.transform.GetChild(0).gameObject.SetActive(true);
            backflip_bt.interactable = false;
        }
        if (gracz.fear_level < 30 || gracz.bar_spin_1_level < 20 || gracz.backflip_level < 10)
        {
            kneeflip_bt.transform.GetChild(0).gameObject.SetActive(true);
            kneeflip_bt.interactable = false;
        }
        if (gracz.fear_level < 25 || gracz.rotate_level < 25)
        {
            dragon360_bt.transform.GetChild(0).gameObject.SetActive(true);
            dragon360_bt.interactable = false;
        }

    }

    void Update()
    {
        // The check runs every frame but only acts while the button is hidden, so the button is
        // reactivated once each time it is hidden with the canvas off.
        if(aktywacja_bt_back.enabled ==  false && back_bt.gameObject.activeInHierarchy == false)
        {
            back_bt.gameObject.SetActive(true);
            Debug.Log("teraz");
        }
    }

    public void show_warning(bool on)
    {
        warning_canvas.enabled = on;
    }

    public void change_type_trening(int id)
    {
        PlayerPrefs.SetInt("id_typu", id);
    }

    public void change_level(int id)
    {
        PlayerPrefs.SetInt("id_treningu", id);
        // LoadScene only switches scenes after the current frame, so the "ile_prob" write below
        // still runs before the next scene starts.
        UnityEngine.SceneManagement.SceneManager.LoadScene("select_place");

        PlayerPrefs.SetInt("ile_prob", 3);
    }

}
