/*
 * Drives the runner and park-browser scenes through the WorldTest host. Each test builds
 * components with Build and Child, advances simulated time with Host.Run, Host.Frame and
 * Host.Click, and then checks transforms, animator flags, PlayerPrefs and the loaded Scene. Bieg
 * puts one run into its starting state. Zderzenie sends a collision with a fresh named object, and
 * Skok reads the runner's vertical speed. The parks test runs as one sequence because each step
 * acts on the park chosen in the step before.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class CardioTests : WorldTest
{
    // The run: the runner with its body, the ragdoll's bones, the main camera's SmoothFollow off.
    static cardio_engine Bieg()
    {
        cardio_engine c = Build<cardio_engine>();
        // Skok reads the velocity of this Rigidbody, so it must exist before the run starts.
        c.gameObject.AddComponent<Rigidbody>();
        c.char_ragdoll = Build<character>().gameObject;
        c.char_ragdoll.AddComponent<Animator>();
        // Two bones give the kinematic checks something to test; with no Rigidbodies under the
        // ragdoll, All would pass vacuously.
        for (int i = 0; i < 2; i++) Child(c.char_ragdoll, "kosc" + i).AddComponent<Rigidbody>();
        // The MainCamera tag lets Camera.main find this camera. SmoothFollow starts disabled so a
        // test can see the run's end switch it on.
        GameObject kamera = new GameObject("kamera") { tag = "MainCamera" };
        kamera.AddComponent<Camera>();
        kamera.AddComponent<SmoothFollow>().enabled = false;
        (c.animator.state, c.end_canvas.enabled) = ("bieg", false);
        return c;
    }

    /// <summary>
    /// The collision carries only the other object's transform, so the name and tag are all the
    /// runner can tell apart. The default Untagged tag leaves the name as the only difference, as
    /// with the finish object.
    /// </summary>
    static void Zderzenie(cardio_engine c, string name, string tag = "Untagged") =>
        c.gameObject.SendMessage("OnCollisionEnter", new Collision { transform = new GameObject(name) { tag = tag }.transform });

    static float Skok(cardio_engine c) => c.GetComponent<Rigidbody>().velocity.y;

    [Fact]
    public void run_jumps_and_pays_out_at_the_finish()
    {
        // A starting stock of 10 lets the payout be checked as a change: the balance is expected
        // to go from 10 to 60.
        PlayerPrefs.SetInt("diamenty", 10);
        cardio_engine c = Bieg();
        Host.Run(1f);
        Assert.Equal(4.5f, c.transform.position.x, 3);
        Assert.True(c.char_ragdoll.GetComponentsInChildren<Rigidbody>().All(rb => rb.isKinematic));
        // A press while the animator is in "skok" must not set the jump flag. Back in "bieg", the
        // same press sets it within two frames.
        c.animator.state = "skok";
        Host.Click(0);
        Host.Run(0.04f);
        Assert.False(c.animator.GetBool("jump"));
        c.animator.state = "bieg";
        Host.Click(0);
        Host.Frame(0.01f);
        Host.Frame(0.01f);
        Assert.True(c.animator.GetBool("jump"));
        // Measured from the press, speed is still 0 after 0.32 s and 6 after 0.37 s, so the
        // impulse lands between those two times.
        Host.Run(0.3f);
        Assert.Equal(0f, Skok(c));
        Host.Run(0.05f);
        Assert.Equal((6f, false), (Skok(c), c.animator.GetBool("double")));

        // The finish stops the runner on the next frame, sets "end" and turns the camera follow
        // on.
        Zderzenie(c, "koniec");
        float x = c.transform.position.x;
        Host.Frame();
        Assert.Equal(x, c.transform.position.x);
        Assert.True(c.animator.GetBool("end") && Camera.main.GetComponent<SmoothFollow>().enabled);
        // The run's gains go into the progress keys; StatsTests shows char_stats replaying such
        // keys.
        Assert.Equal((1, 300, 1f, 0.03f, -0.5f), (PlayerPrefs.GetInt("progress"), PlayerPrefs.GetInt("progress_exp"),
            PlayerPrefs.GetFloat("progress_legs"), PlayerPrefs.GetFloat("progress_rzezba"), PlayerPrefs.GetFloat("progress_mass")));
        // The balance is still 10 after 1.2 s and is 60 in the stats scene at 1.25 s, so the
        // payout and the scene change both fall in that window.
        Host.Run(1.2f);
        Assert.Equal(10, PlayerPrefs.GetInt("diamenty"));
        Host.Run(0.05f);
        Assert.Equal((60, "char_stats"), (PlayerPrefs.GetInt("diamenty"), Scene));
    }

    // A second press in the wind-up, or two presses before one physics step, make a double jump.
    [Fact]
    public void a_second_press_makes_the_jump_double()
    {
        cardio_engine c = Bieg();
        Host.Frame();
        // The second press comes one frame after the first, inside the wind-up. The expected
        // result is a speed of 7 rather than 6, with the capsule shrunk to 0.4.
        c.button_jump();
        Host.Frame();
        c.button_jump();
        Host.Run(0.35f);
        Assert.Equal((7f, 0.4f), (Skok(c), c.capsule.height));
        Assert.True(c.animator.GetBool("double"));

        // Touching a "ground"-tagged object ends the jump. The double flag is cleared by hand so
        // the next assertion cannot pass on the old value.
        Zderzenie(c, "trawa", "ground");
        c.animator.SetBool("double", false);
        // Both presses come before any frame runs, and the test then expects a speed of 14.
        c.button_jump();
        c.button_jump();
        Host.Run(0.37f);
        Assert.Equal((14f, 0.4f), (Skok(c), c.capsule.height));
        Assert.True(c.animator.GetBool("double"));
    }

    [Fact]
    public void an_obstacle_ends_the_run()
    {
        cardio_engine c = Bieg();
        Host.Frame();
        // No frame runs between the hit and the checks, so the ragdoll has to be released during
        // the collision call itself.
        Zderzenie(c, "murek", "przeszkoda");
        Assert.True(c.char_ragdoll.GetComponentsInChildren<Rigidbody>().All(rb => !rb.isKinematic));
        Assert.False(c.char_ragdoll.GetComponent<Animator>().enabled);
        // The position is read after 0.36 s and must not change over the next 1.4 s. The end
        // canvas must appear between 1.76 and 1.86 s after the hit.
        Host.Run(0.36f);
        float x = c.transform.position.x;
        Host.Run(1.4f);
        Assert.Equal(x, c.transform.position.x);
        Assert.True(Camera.main.GetComponent<SmoothFollow>().enabled);
        Assert.False(c.end_canvas.enabled);
        Host.Run(0.1f);
        Assert.True(c.end_canvas.enabled);
    }

    [Fact]
    public void a_watched_video_replays_the_run()
    {
        // The scene is reset to "cardio_trening" so that a reload removes the engine object, which
        // the last assertion checks.
        Host.Reset("cardio_trening");
        cardio_engine c = Bieg();
        Host.Frame();
        c.watch_and_play_again();
        Assert.True(c.reklamy.reklama_video_obejrzana);
        Assert.False(Advertisement.IsReady(c.reklamy.id_reklamy_video));
        Host.Frame();
        Assert.Null(GameObject.Find("cardio_engine"));
    }

    [Fact]
    public void an_ad_never_loaded_is_not_shown()
    {
        // No ad has been made ready here, so asking to show the video must leave the watched flag
        // false.
        silnik_reklam r = Build<silnik_reklam>();
        r.wlacz_reklame_video();
        Host.Frame();
        Assert.False(r.reklama_video_obejrzana);
    }
}

public class ParksTests : WorldTest
{
    [Fact]
    public void parks_are_listed_searched_and_shown()
    {
        // Starting in "parki" lets the template button's exit be seen as the engine object
        // disappearing.
        Host.Reset("parki");
        // White marks the active park's button and black the inactive ones. The slider maximum is
        // 50 so that the values set later are not clamped.
        parki_engine p = Build<parki_engine>();
        (p.color_activ_bt.color, p.color_disable_bt.color) = (Color.white, Color.black);
        (p.zoom_slider.maxValue, p.height_slider.maxValue) = (50, 50);
        p.zaczep.AddComponent<MeshFilter>();
        p.zaczep.AddComponent<MeshRenderer>();
        p.Button_template.AddComponent<Image>();
        p.Button_template.AddComponent<Button>();
        Child(p.Button_template, "label").AddComponent<Text>();
        // The parks get labels but no object names. The check on parki[2].name expects the engine
        // to copy each label into its object's name.
        park_sw[] parki = new[] { "PARK JORDANA", "SKWER", "PARK SLASKI" }.Select((nazwa, i) =>
        {
            GameObject g = Child(p.parki_box, "park" + i);
            g.AddComponent<Image>();
            Child(g, "label").AddComponent<Text>().text = nazwa;
            park_sw park = g.AddComponent<park_sw>();
            (park.opis, park.link_do_map) = ("opis " + i, "https://example.org/" + i);
            return park;
        }).ToArray();
        // Only the third park has a model, so button_3d is expected to be disabled while park 0 is
        // selected.
        parki[2].model3d = new GameObject("model");
        parki[2].model3d.AddComponent<MeshFilter>().sharedMesh = new Mesh();
        parki[2].model3d.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        Host.Frame();
        Assert.Equal("PARK SLASKI", parki[2].name);
        Assert.Equal(new[] { Color.white, Color.black, Color.black }, parki.Select(k => k.GetComponent<Image>().color));
        Assert.Equal(("opis 0", false), (p.opis.text, p.button_3d.interactable));
        Assert.Equal((10f, 5f), (p.zoom_slider.value, p.height_slider.value));
        p.zoom_slider.value = 20;
        p.height_slider.value = 8;
        // By 2.9 s the follow camera has taken up both slider values. The fullscreen ad is ready
        // at 2.9 s and has been shown by 3.0 s.
        Host.Run(2.9f);
        Assert.Equal((20f, 8f), (p.sf.distance, p.sf.height));
        Assert.True(Advertisement.IsReady(p.reklamy.id_reklamy_pelnoekranowej));
        Host.Run(0.1f);
        Assert.False(Advertisement.IsReady(p.reklamy.id_reklamy_pelnoekranowej));

        // "nic" matches nothing. "park" matches "PARK JORDANA" and "PARK SLASKI" but not "SKWER",
        // so the match ignores case. Each result button is named by its park's index.
        p.szukana_field.text = "nic";
        p.search();
        Assert.Equal(0, p.lista_znalezionych.transform.childCount);
        p.szukana_field.text = "park";
        p.search();
        Button[] wyniki = p.lista_znalezionych.GetComponentsInChildren<Button>();
        Assert.Equal(new[] { "0", "2" }, wyniki.Select(b => b.name));
        Assert.Equal("PARK SLASKI", wyniki[1].GetComponentInChildren<Text>().text);
        // Clicking a result selects that park: it takes its description, enables 3D because this
        // park has a model, and lights its button white.
        wyniki[1].onClick.Invoke();
        Assert.Equal(("opis 2", true, Color.white), (p.opis.text, p.button_3d.interactable, parki[2].GetComponent<Image>().color));

        // show_3d is expected to reuse the model's mesh and material on zaczep, not copies of
        // them, because Assert.Same checks reference identity.
        p.show_3d();
        Assert.Same(parki[2].model3d.GetComponent<MeshFilter>().sharedMesh, p.zaczep.GetComponent<MeshFilter>().sharedMesh);
        Assert.Same(parki[2].model3d.GetComponent<Renderer>().sharedMaterial, p.zaczep.GetComponent<MeshRenderer>().material);
        Assert.True(p.control_canvas.enabled && !p.chooser_canvas.enabled && p.back_bt.gameObject.activeSelf);
        p.open_link();
        Assert.Equal("https://example.org/2", Application.openedURL);
        // The template button's click leaves the scene, so the engine object is gone after the
        // next frame.
        p.Button_template.GetComponent<Button>().onClick.Invoke();
        Host.Frame();
        Assert.Null(GameObject.Find("parki_engine"));
    }
}
