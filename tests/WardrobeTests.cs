/*
 * Tests the wardrobe and several small scene components. garderobe works with customize: it reads
 * the saved items and colors, puts the chosen item's mesh on the matching bone, steps through
 * items per slot, recolors from a button and saves before returning to the menu. Lista builds
 * three items per slot and Kosc builds the bone paths the wardrobe looks up. The remaining tests
 * check the menu animator toggle, the rep button, camera facing, drag rotation and selfdestruct.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class WardrobeTests : WorldTest
{
    /// <summary>
    /// Shorts keep their mesh in a skinned child; every other slot keeps it on a MeshFilter.
    /// </summary>
    static GameObject[] Lista(string name, bool skinned = false) => Enumerable.Range(0, 3).Select(i =>
    {
        GameObject g = new GameObject(name + i);
        if (skinned) Child(g, "mesh").AddComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh();
        else g.AddComponent<MeshFilter>().sharedMesh = new Mesh();
        return g;
    }).ToArray();

    /// <summary>
    /// Missing path segments are created and existing ones reused, so the shared chain under chest
    /// is built only once.
    /// </summary>
    static GameObject Kosc(GameObject root, string path) =>
        path.Split('/').Aggregate(root, (g, n) => g.transform.Find(n)?.gameObject ?? Child(g, n));

    [Fact]
    public void wardrobe_wears_changes_and_saves_the_outfit()
    {
        // The saved id 1 and red head color are expected to be applied on the first frame.
        PlayerPrefs.SetInt("id_head", 1);
        PlayerPrefs.SetString("color_head", "#FF0000");
        customize k = Build<customize>();
        garderobe g = Build<garderobe>();
        g.custom = k;
        (k.elementy_nakrycia_glowy, k.elementy_twarzy, k.elementy_reki_lewej, k.elementy_reki_prawej, k.lista_spodenek) =
            (Lista("czapka"), Lista("okulary"), Lista("lewa"), Lista("prawa"), Lista("spodenki", true));
        string bones = "Character/hip/abdomen/chest/";
        GameObject glowa = Kosc(g.gracz.gameObject, bones + "neck/head");
        foreach (string p in new[] { "neck/head/head_end", "lCollar/lShldr/lForeArm", "rCollar/rShldr/rForeArm" }) Kosc(g.gracz.gameObject, bones + p);
        Kosc(g.gracz.gameObject, "spodnie").AddComponent<SkinnedMeshRenderer>();
        foreach (Button b in new[] { g.head_bt, g.face_bt, g.left_hand_bt, g.right_hand_bt, g.spodenki_bt }) b.gameObject.AddComponent<Image>();
        // After 2 s the camera rig sm has moved to within 0.01 of this head position.
        g.head.position = new Vector3(0, 2, 1);
        Host.Frame();
        Assert.Same(k.elementy_nakrycia_glowy[1].GetComponent<MeshFilter>().sharedMesh, glowa.GetComponent<SkinnedMeshRenderer>().sharedMesh);
        // The face color defaults to 24/255 gray, which is later saved as "#181818".
        Assert.Equal((new Color(1, 0, 0), new Color(24 / 255f, 24 / 255f, 24 / 255f)), (k.akcesoria_glowy.color, k.spodenki_mat.color));
        Assert.Equal(("czapka1", Color.white, Color.black), (g.element_name.text, g.head_bt.image.color, g.face_bt.image.color));
        Host.Run(2f);
        Assert.InRange(Vector3.Distance(g.sm.transform.position, g.head.position), 0f, 0.01f);

        // Two steps from item 1 end at 2 and play two sounds. Stepping back returns to czapka1,
        // which is the id saved at the end.
        g.next();
        g.next();
        Assert.Equal(("czapka2", 2), (g.element_name.text, g.audio.played.Count));
        Assert.Same(k.elementy_nakrycia_glowy[2].GetComponent<MeshFilter>().sharedMesh, glowa.GetComponent<SkinnedMeshRenderer>().sharedMesh);
        g.back();
        Assert.Equal("czapka1", g.element_name.text);
        g.zmien_tryb(4);
        g.back();
        Button zielony = Build<Button>();
        zielony.gameObject.AddComponent<Image>().color = new Color(0, 1, 0);
        // change_color takes the clicked button's image color and stores it as a hex string for
        // the active slot.
        g.change_color(zielony);
        Assert.Equal(("spodenki0", "#00FF00", new Color(0, 1, 0)), (g.element_name.text, k.color_spodenki_string, k.spodenki_mat.color));
        Assert.Same(g.spodenki, g.sm.target);
        g.zapisz_i_wyjdz();
        Assert.Equal((1, "#00FF00", "#181818"), (PlayerPrefs.GetInt("id_head"), PlayerPrefs.GetString("color_spodenki"), PlayerPrefs.GetString("color_face")));
        // After saving, the menu loads within 0.5 s.
        Host.Run(0.5f);
        Assert.Equal("menu", Scene);
    }

    [Fact]
    public void menu_animator_shows_and_hides_the_menu()
    {
        gui_animator_dla_menu m = Build<gui_animator_dla_menu>();
        m.aktywuj_trigger("start");
        Assert.True(m.animator_1.GetBool("start"));
        m.aktywuj_wysywanie_menu();
        Assert.True(m.animator_1.GetBool("show") && m.animator_2.GetBool("show") && !m.animator_2.GetBool("hide"));
        Assert.Equal("hide menu", m.text_wysun.text);
        // Each call of aktywuj_wysywanie_menu acts on bool_wysuwane_menu, so the bool is flipped
        // between the show and hide calls.
        m.bool_wysuwane_menu_change();
        m.aktywuj_wysywanie_menu();
        Assert.True(m.animator_1.GetBool("hide") && m.animator_2.GetBool("hide"));
        Assert.Equal("Show menu", m.text_wysun.text);
        m.bool_wysuwane_menu_change();
        Assert.False(m.bool_wysuwane_menu);
    }

    [Fact]
    public void rep_button_reports_the_pointer_and_plays_a_rep()
    {
        Activ_button b = Build<Activ_button>();
        b.reps_clip = new[] { new AudioClip(), new AudioClip() };
        // Entering plays exactly one clip from reps_clip and reports the button as held until the
        // pointer exits.
        b.OnPointerEnter(new PointerEventData());
        Assert.True(b.sprawdz_czy_klikniety());
        Assert.Contains(b.sounds.played.Single(), b.reps_clip);
        b.OnPointerExit(new PointerEventData());
        Assert.False(b.sprawdz_czy_klikniety());
    }

    [Fact]
    public void camera_faces_the_player_without_moving()
    {
        CameraFollow c = Build<CameraFollow>();
        c.transform.position = new Vector3(0, 3, -5);
        foreach (Vector3 p in new[] { new Vector3(4, 0, 0), new Vector3(-2, 1, 6) })
        {
            c.player.position = p;
            Host.Frame();
            // The camera keeps its position while turning its forward vector toward each target.
            Assert.InRange(Vector3.Distance(c.transform.forward, (p - new Vector3(0, 3, -5)).normalized), 0f, 1e-5f);
        }
        Assert.Equal(new Vector3(0, 3, -5), c.transform.position);
    }

    [Fact]
    public void a_drag_turns_the_object_by_the_mouse()
    {
        rotation_obj o = Build<rotation_obj>();
        rotation_advenced a = Build<rotation_advenced>();
        Host.Axis("Mouse X", 2);
        Host.Axis("Mouse Y", 3);
        o.gameObject.SendMessage("OnMouseDrag");
        a.gameObject.SendMessage("OnMouseDrag");
        // Each mouse axis unit gives 250 times Deg2Rad. rotation_obj turns only about up, while
        // rotation_advenced then also turns about right.
        float h = 2 * 250 * Mathf.Deg2Rad, v = 3 * 250 * Mathf.Deg2Rad;
        Assert.Equal(Quaternion.AngleAxis(-h, Vector3.up), o.transform.rotation);
        Assert.Equal(Quaternion.AngleAxis(-h, Vector3.up) * Quaternion.AngleAxis(v, Vector3.right), a.transform.rotation);
    }

    [Fact]
    public void selfdestruct_removes_its_object_after_dead_time()
    {
        Build<selfdestruct>("dym").dead_time = 1.5f;
        // The object still exists at 1.5 s and is gone at 1.55 s.
        Host.Run(1.5f);
        Assert.NotNull(GameObject.Find("dym"));
        Host.Run(0.05f);
        Assert.Null(GameObject.Find("dym"));
    }
}
