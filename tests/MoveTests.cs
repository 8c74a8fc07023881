/*
 * Covers the trick selection screen and the timing mechanic of a training attempt. SelectionTests
 * sets levels in PlayerPrefs, builds body_trening_select and reads which buttons end up locked.
 * DynamikaTests builds one dynamika_Engine per scene, reset through Host.Reset. The training id
 * picks a player and camera mark, and a Space press or akcja_press counts only while the GUI bar
 * is inside its window. Hits raise a skill stored in PlayerPrefs, and misses drop the ragdoll in
 * slow motion.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class SelectionTests : WorldTest
{
    // A button with its lock image as child 0, hidden, as the selection scene holds it.
    static Button Zamek(Button b)
    {
        // The lock sits at child index 0, which is where Zamkniete reads it.
        Child(b.gameObject, "lock").SetActive(false);
        return b;
    }

    static body_trening_select Wybor()
    {
        body_trening_select s = Build<body_trening_select>();
        // There are nine base exercise buttons under lista_bazowe, named bazowe0 to bazowe8.
        for (int i = 0; i < 9; i++) Zamek(Child(s.lista_bazowe, "bazowe" + i).AddComponent<Button>());
        foreach (Button b in Swobodne(s)) Zamek(b);
        // The back button starts hidden so the test can see aktywacja_bt_back's effect.
        s.back_bt.gameObject.SetActive(false);
        return s;
    }

    static Button[] Swobodne(body_trening_select s) => new[] { s.fresstyle_bt, s.jump_over_bar_bt, s.rotate_bt,
        s.barspin1_bt, s.dip_jump_bt, s.fear_bt, s.backflip_bt, s.kneeflip_bt, s.dragon360_bt };

    /// <summary>
    /// A button counts as locked only when its lock image shows and the button is not interactable.
    /// The result lists base buttons first, then the free buttons in Swobodne's order.
    /// </summary>
    static string[] Zamkniete(body_trening_select s) => s.cwiczenia_bazowe.Concat(Swobodne(s))
        .Where(b => b.transform.GetChild(0).gameObject.activeSelf && !b.interactable).Select(b => b.name).ToArray();

    [Fact]
    public void selection_shows_levels_locks_and_starts_a_move()
    {
        // With level 6, base buttons 6 to 8 stay locked. A fear level of 12 and a rotate level of
        // 6 leave rotate_bt, dip_jump_bt and fear_bt open.
        PlayerPrefs.SetInt("level", 6);
        PlayerPrefs.SetInt("fear_level", 12);
        PlayerPrefs.SetInt("rotate_lvl", 6);
        body_trening_select s = Wybor();
        Host.Frame();
        Assert.Equal("lvl 12", s.fear_level_txt.text);
        Assert.Equal("lvl 6", s.rotate_level_txt.text);
        Assert.Equal(new[] { "bazowe6", "bazowe7", "bazowe8", "fresstyle_bt", "jump_over_bar_bt", "barspin1_bt",
            "backflip_bt", "kneeflip_bt", "dragon360_bt" }, Zamkniete(s));

        // The chosen type goes to id_typu. The back button shows again only once aktywacja_bt_back
        // is disabled and a frame runs.
        s.change_type_trening(1);
        s.show_warning(true);
        Assert.Equal(1, PlayerPrefs.GetInt("id_typu"));
        Assert.True(s.warning_canvas.enabled);
        Assert.False(s.back_bt.gameObject.activeSelf);
        s.aktywacja_bt_back.enabled = false;
        Host.Frame();
        Assert.True(s.back_bt.gameObject.activeSelf);

        // Choosing a move stores its id, sets ile_prob to 3 and loads "select_place".
        s.change_level(2);
        Host.Frame();
        Assert.Equal((2, 3, "select_place"), (PlayerPrefs.GetInt("id_treningu"), PlayerPrefs.GetInt("ile_prob"), Scene));
    }

    // From every threshold met, one value at a time one below its threshold.
    [Theory]
    [InlineData("", 0, "")]
    [InlineData("level", 14, "fresstyle_bt")]
    [InlineData("level", 11, "bazowe8 fresstyle_bt")]
    [InlineData("dip_jump_level", 19, "jump_over_bar_bt")]
    [InlineData("rotate_lvl", 24, "dragon360_bt")]
    [InlineData("rotate_lvl", 5, "jump_over_bar_bt dip_jump_bt dragon360_bt")]
    [InlineData("fear_level", 29, "kneeflip_bt")]
    [InlineData("bar_spin_1_level", 19, "kneeflip_bt")]
    [InlineData("backflip_level", 9, "kneeflip_bt")]
    public void each_lock_follows_its_thresholds(string key, int value, string locked)
    {
        // The test's own pair is written last, so it overrides the baseline for that key. The
        // empty key touches no threshold and leaves every lock open. For example, level 14 locks
        // only fresstyle_bt, while level 11 also locks bazowe8.
        foreach ((string k, int v) in new[] { ("level", 15), ("fear_level", 30), ("rotate_lvl", 25), ("dip_jump_level", 20),
            ("bar_spin_1_level", 20), ("backflip_level", 10), (key, value) }) PlayerPrefs.SetInt(k, v);
        body_trening_select s = Wybor();
        Host.Frame();
        Assert.Equal(locked, string.Join(" ", Zamkniete(s)));
    }

    [Fact]
    public void intro_camera_stays_on_only_for_the_first_try()
    {
        // With 3 tries the intro camera stays on until between 3.4 and 3.6 s. With 2 it is off
        // after the first frame.
        PlayerPrefs.SetInt("ile_prob", 3);
        Camera cam = Build<change_camera>().gameObject.AddComponent<Camera>();
        Host.Run(3.4f);
        Assert.True(cam.enabled);
        Host.Run(0.2f);
        Assert.False(cam.enabled);

        PlayerPrefs.SetInt("ile_prob", 2);
        cam = Build<change_camera>().gameObject.AddComponent<Camera>();
        Host.Frame();
        Assert.False(cam.enabled);
    }
}

public class DynamikaTests : WorldTest
{
    /// <summary>
    /// Mark i sits at (i, 1, 2) and is turned 10*i degrees about up, so training id 4 expects (4,
    /// 1, 2) and 40 degrees.
    /// </summary>
    static GameObject[] Znaczniki(string name) => Enumerable.Range(0, 8).Select(i =>
    {
        GameObject g = new GameObject(name + i);
        g.transform.localPosition = new Vector3(i, 1, 2);
        g.transform.localRotation = Quaternion.AngleAxis(10 * i, Vector3.up);
        return g;
    }).ToArray();

    // One training scene: the move's marks, the ragdoll under the engine, canvases hidden.
    static dynamika_Engine Trening(int id, string skill, int level, int tries = 3)
    {
        // Resetting to "trening" lets kolejna_proba's reload show up as the engine object
        // vanishing.
        Host.Reset("trening");
        PlayerPrefs.SetInt("id_treningu", id);
        PlayerPrefs.SetInt("ile_prob", tries);
        PlayerPrefs.SetInt(skill, level);
        dynamika_Engine e = Build<dynamika_Engine>();
        (e.pozycjia_gracza, e.pozycjia_kamery) = (Znaczniki("gracz"), Znaczniki("kamera"));
        e.kamera.AddComponent<ColorCorrectionCurves>().enabled = false;
        e.kamera.AddComponent<Animation>();
        e.fail_txt.gameObject.AddComponent<Animation>();
        // The controller gets two clips of one second each.
        e.animator_postaci.runtimeAnimatorController = new RuntimeAnimatorController
            { animationClips = new[] { new AnimationClip { length = 1 }, new AnimationClip { length = 1 } } };
        // Ragdoll reads these two bones; without them its All checks would pass on an empty array.
        for (int i = 0; i < 2; i++) Child(e.gameObject, "kosc" + i).AddComponent<Rigidbody>();
        // The canvases and the fail text start hidden so each test can see when they turn on.
        e.next_canvas.enabled = e.end_canvas.enabled = e.fail_txt.enabled = false;
        return e;
    }

    static Rigidbody[] Ragdoll(dynamika_Engine e) => e.GetComponentsInChildren<Rigidbody>();

    [Fact]
    public void a_hit_in_the_window_adds_a_point()
    {
        dynamika_Engine e = Trening(4, "fear_level", 12);
        Host.Frame();
        Assert.Equal(new Vector3(4, 1, 2), e.gracz.transform.localPosition);
        Assert.Equal(new Vector3(4, 1, 2), e.kamera.transform.localPosition);
        Assert.Equal(Quaternion.AngleAxis(40, Vector3.up), e.kamera.transform.localRotation);
        Assert.Equal(1, e.animator_postaci.GetLayerWeight(5));
        Assert.Equal((12f, "12"), (e.level_slider.value, e.level_txt.text));
        Assert.All(Ragdoll(e), rb => Assert.True(rb.isKinematic));

        // Measured from the start of the scene, the first press at about 0.48 s hits: fear goes
        // from 12 to 13 and the tries shown go from 3 to 2. A second press one frame later adds
        // nothing.
        Host.Run(0.48f);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal((13, "2"), (PlayerPrefs.GetInt("fear_level"), e.proby_txt.text));
        // The result text and the victory clip come between 1.9 and 2.0 s. The level reads 13 by
        // 2.9 s, and the next canvas appears by 3.0 s.
        Host.Run(1.9f);
        Assert.False(e.fail_txt.enabled);
        Host.Run(0.1f);
        Assert.Equal("Nice", e.fail_txt.text);
        Assert.Equal(e.victory_clip, e.audio.played.Last());
        Host.Run(0.9f);
        Assert.Equal("13", e.level_txt.text);
        Assert.InRange(e.level_slider.value, 13f, 13.06f);
        Assert.False(e.next_canvas.enabled);
        Host.Run(0.1f);
        Assert.True(e.next_canvas.enabled);

        // kolejna_proba lowers ile_prob by one and reloads "trening".
        e.kolejna_proba();
        Host.Frame();
        Assert.Equal((2, "trening"), (PlayerPrefs.GetInt("ile_prob"), Scene));
        Assert.Null(GameObject.Find("dynamika_Engine"));
    }

    [Fact]
    public void a_miss_drops_the_ragdoll_in_slow_motion()
    {
        // With one try, a press right after the first frame misses: fear stays 12 and the tries
        // shown reach 0.
        dynamika_Engine e = Trening(4, "fear_level", 12, tries: 1);
        Host.Frame();
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal((12, "0"), (PlayerPrefs.GetInt("fear_level"), e.proby_txt.text));
        // The ragdoll is released without gravity by 0.4 s. Gravity, half-speed time, "Fail", the
        // color correction and the disabled animator all follow by 0.55 s.
        Host.Run(0.4f);
        Assert.All(Ragdoll(e), rb => Assert.False(rb.isKinematic || rb.useGravity));
        Host.Run(0.15f);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal("Fail", e.fail_txt.text);
        Assert.True(e.kamera.GetComponent<ColorCorrectionCurves>().enabled);
        Assert.False(e.animator_postaci.enabled);
        Assert.All(Ragdoll(e), rb => Assert.True(rb.useGravity));
        // Time is back to normal by 2.55 s, and the end canvas shows by 3.05 s instead of the next
        // canvas.
        Host.Run(2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(e.fail_clip, e.audio.played.Last());
        Host.Run(0.5f);
        Assert.True(e.end_canvas.enabled);
        Assert.False(e.next_canvas.enabled);
        Assert.Equal(12f, e.level_slider.value);

        // zakoncz picks stats tab 1 before opening "char_stats".
        e.zakoncz();
        Host.Frame();
        Assert.Equal((1, "char_stats"), (PlayerPrefs.GetInt("zakladka_w_stats"), Scene));
    }

    // The bar is read as the button reads it; 0.45 and 0.55 themselves are misses.
    [Fact]
    public void hit_window_edges_and_the_moves_limit()
    {
        dynamika_Engine e = Trening(4, "fear_level", 12);
        Host.Frame();
        // Each hit raises fear, so every expected value is cumulative: the two edge presses leave
        // 12, and 0.451 lifts it to 13.
        foreach ((float bar, int fear) in new[] { (0.45f, 12), (0.55f, 12), (0.451f, 13) })
        {
            e.animator_gui.SetFloat("time", bar);
            e.akcja_press();
            Assert.Equal(fear, PlayerPrefs.GetInt("fear_level"));
        }

        // At dip_jump_level 20 the slider maximum is 20 and even a centred hit leaves the level at
        // 20.
        e = Trening(1, "dip_jump_level", 20);
        Host.Frame();
        Assert.Equal(20f, e.level_slider.maxValue);
        e.animator_gui.SetFloat("time", 0.5f);
        e.akcja_press();
        Assert.Equal(20, PlayerPrefs.GetInt("dip_jump_level"));
    }
}
