/*
 * Drives a wardrobe screen in which the private id (0 head, 1 face, 2 left hand, 3 right hand, 4
 * spodenki) chooses which slot of custom the buttons act on. zmien_tryb sets that slot, highlights
 * its button, points sm.target at the matching transform and shows the current element name. next
 * and back move the slot's index within its array, and change_color writes the pressed button's
 * colour into the slot's colour string. Each of these three ends in refresh, which plays klip and
 * calls custom.ubierz. zapisz_i_wyjdz calls custom.zapisz and loads "menu" half a second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garderobe : MonoBehaviour {

    public AudioSource audio;
    public AudioClip klip;
    public character gracz;
    public customize custom;
    public Text element_name;
    public smooth_move sm;
    public Transform head, face, left_hand, right_hand, spodenki;
    /// <summary>
    /// Selected slot, 0 to 4; any other value makes change_color, next and back do nothing but
    /// refresh.
    /// </summary>
    int id;
    public Button head_bt, face_bt, left_hand_bt, right_hand_bt, spodenki_bt;
    /// <summary>
    /// Highlight colour for the selected slot button, copied from head_bt in Start before any
    /// button is painted black.
    /// </summary>
    Color kolor_aktywny;

    public void change_color(Button bt)
    {
        if(id == 0)
        {
            // ToHtmlStringRGB drops alpha and gives six hex digits, so a pure red button stores
            // "#FF0000".
            custom.color_head_string = "#" + ColorUtility.ToHtmlStringRGB(bt.image.color);
        }
        if (id == 1)
        {
            custom.color_face_string = "#" + ColorUtility.ToHtmlStringRGB(bt.image.color);
        }
        if (id == 2)
        {
            custom.color_left_hand_string = "#" + ColorUtility.ToHtmlStringRGB(bt.image.color);
        }
        if (id == 3)
        {
            custom.color_right_hand_string = "#" + ColorUtility.ToHtmlStringRGB(bt.image.color);
        }
        if (id == 4)
        {
            custom.color_spodenki_string = "#" + ColorUtility.ToHtmlStringRGB(bt.image.color);
        }

        // Runs even when id matched no slot, so the click sound still plays.
        refresh();
    }

    public void next()
    {
        if(id == 0)
        {
            // Clamps at the last index: with three head elements, id_head stops at 2 and further
            // presses keep it there. Each array is expected to hold at least one element, since
            // the name lookup below indexes it unconditionally.
            if(custom.id_head < custom.elementy_nakrycia_glowy.Length - 1)
            {
                custom.id_head++;
            }
            element_name.text = custom.elementy_nakrycia_glowy[custom.id_head].name;
        }
        if(id == 1)
        {
            if (custom.id_face < custom.elementy_twarzy.Length - 1)
            {
                custom.id_face++;
            }
            element_name.text = custom.elementy_twarzy[custom.id_face].name;
        }
        if (id == 2)
        {
            if (custom.id_left_hand < custom.elementy_reki_lewej.Length - 1)
            {
                custom.id_left_hand++;
            }
            element_name.text = custom.elementy_reki_lewej[custom.id_left_hand].name;
        }
        if (id == 3)
        {
            if (custom.id_right_hand < custom.elementy_reki_prawej.Length - 1)
            {
                custom.id_right_hand++;
            }
            element_name.text = custom.elementy_reki_prawej[custom.id_right_hand].name;
        }
        if (id == 4)
        {
            if (custom.id_spodenki < custom.lista_spodenek.Length - 1)
            {
                custom.id_spodenki++;
            }
            element_name.text = custom.lista_spodenek[custom.id_spodenki].name;
        }
        // Plays the sound and re-dresses even when the index was already at the end and did not
        // change.
        refresh();
    }
    public void zmien_tryb(int x)
    {
        id = x;
        // All five buttons are blackened first, so only the button of the new slot is left with
        // kolor_aktywny.
        face_bt.image.color = Color.black;
        head_bt.image.color = Color.black;
        left_hand_bt.image.color = Color.black;
        right_hand_bt.image.color = Color.black;
        spodenki_bt.image.color = Color.black;
        if (id == 0)
        {
            // Hands the head transform to sm as its target; an id outside 0 to 4 leaves the target
            // and name as they were.
            sm.target = head;
            head_bt.image.color = kolor_aktywny;
            element_name.text = custom.elementy_nakrycia_glowy[custom.id_head].name;
          }
        if (id == 1)
        {
            sm.target = face;
            face_bt.image.color = kolor_aktywny;
            element_name.text = custom.elementy_twarzy[custom.id_face].name;
        }
        if (id == 2)
        {
            sm.target = left_hand;
            left_hand_bt.image.color = kolor_aktywny;
            element_name.text = custom.elementy_reki_lewej[custom.id_left_hand].name;
        }
        if (id == 3)
        {
            sm.target = right_hand;
            right_hand_bt.image.color = kolor_aktywny;
            element_name.text = custom.elementy_reki_prawej[custom.id_right_hand].name;
        }
        if (id == 4)
        {
            sm.target = spodenki;
            spodenki_bt.image.color = kolor_aktywny;
            element_name.text = custom.lista_spodenek[custom.id_spodenki].name;
        }
    }
    public void zapisz_i_wyjdz()
    {
        custom.zapisz();
        // Saving happens immediately; only the scene change waits for the coroutine.
        StartCoroutine(wyjdz());
    }
    IEnumerator wyjdz()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("menu");
    }
    public void back()
    {
        if (id == 0)
        {
            // Clamps at zero, mirroring next, so repeated presses on the first element keep index
            // 0.
            if (custom.id_head > 0)
            {
                custom.id_head--;
            }
            element_name.text = custom.elementy_nakrycia_glowy[custom.id_head].name;
        }
        if (id == 1)
        {
            if (custom.id_face > 0)
            {
                custom.id_face--;
            }
            element_name.text = custom.elementy_twarzy[custom.id_face].name;
        }
        if (id == 2)
        {
            if (custom.id_left_hand > 0)
            {
                custom.id_left_hand--;
            }
            element_name.text = custom.elementy_reki_lewej[custom.id_left_hand].name;
        }
        if (id == 3)
        {
            if (custom.id_right_hand > 0)
            {
                custom.id_right_hand--;
            }
            element_name.text = custom.elementy_reki_prawej[custom.id_right_hand].name;
        }
        if (id == 4)
        {
            if (custom.id_spodenki > 0)
            {
                custom.id_spodenki--;
            }
            element_name.text = custom.lista_spodenek[custom.id_spodenki].name;
        }
        refresh();
    }

    public void refresh()
    {
        // PlayOneShot layers the clip over any sound already playing rather than restarting the
        // source.
        audio.PlayOneShot(klip);
        custom.ubierz();
    }

    void Start ()
    {
        // Must run before zmien_tryb(0), which paints head_bt black before re-applying this
        // colour.
        kolor_aktywny = head_bt.image.color;
        zmien_tryb(0);
        // Runs after the wardrobe mode is set, fetching the character data before
        // wczytaj_dane_na_model is called.
        gracz.pobierz_dane_postaci();
        gracz.wczytaj_dane_na_model();
    }

    void Update()
    {

    }
}
