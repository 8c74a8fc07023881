/*
 * Tests menager_scen's timed scene loading, the two-step loading through the "wait" scene, its
 * canvas and URL helpers, the music label and password login. Scene switches are checked through
 * the host's Scene value after a frame. The music player is built as "#LIVE" and must survive a
 * scene change while the label does not.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : WorldTest
{
    [Fact]
    public void splash_loads_menu_two_seconds_after_start()
    {
        // With przelaczyc set, the menu loads between 1.9 and 2.0 s after the first frame.
        Build<menager_scen>().przelaczyc = true;
        Host.Frame();
        Host.Run(1.9f);
        Assert.Equal("", Scene);
        Host.Run(0.1f);
        Assert.Equal("menu", Scene);
    }

    [Fact]
    public void next_place_is_loaded_from_the_wait_scene()
    {
        // ustaw_next_place stores the target under next_level and goes to "wait". A fresh
        // menager_scen with next_load set then loads the stored name after 1.9 to 2.1 s.
        Build<menager_scen>().ustaw_next_place("parki");
        Host.Frame();
        Assert.Equal("parki", PlayerPrefs.GetString("next_level"));
        Assert.Equal("wait", Scene);
        Build<menager_scen>().next_load = true;
        Host.Run(1.9f);
        Assert.Equal("wait", Scene);
        Host.Run(0.2f);
        Assert.Equal("parki", Scene);
    }

    [Fact]
    public void canvas_url_and_scene_buttons()
    {
        menager_scen m = Build<menager_scen>();
        Canvas canvas = Build<Canvas>();
        m.disable_canvas(canvas);
        Assert.False(canvas.enabled);
        m.enable_canvas(canvas);
        Assert.True(canvas.enabled);
        m.open_url("https://example.org/mapa");
        Assert.Equal("https://example.org/mapa", Application.openedURL);
        m.change_scene("garderoba");
        Host.Frame();
        Assert.Equal("garderoba", Scene);
    }

    [Fact]
    public void music_label_follows_the_track_across_scenes()
    {
        music_player muzyka = Build<music_player>("#LIVE");
        muzyka.utwory = new[] { new AudioClip { name = "a" }, new AudioClip { name = "b" }, new AudioClip { name = "c" } };
        Text label = Build<Text>("music_name_in_player");
        menager_scen m = Build<menager_scen>();
        Host.Frame();
        Assert.Equal("a", label.text);
        m.next_music();
        Assert.Equal("b", label.text);
        // Going back twice from "b" reaches "a" and then wraps to the last track, "c". The played
        // list also holds the first track, started on the opening frame.
        m.previus_music();
        m.previus_music();
        Assert.Equal("c", label.text);
        Assert.Equal(new[] { "a", "b", "a", "c" }, muzyka.zrodlo.played.Select(c => c.name));

        m.change_scene("menu");
        Host.Frame();
        Assert.Null(GameObject.Find("music_name_in_player"));
        Assert.Same(muzyka.gameObject, GameObject.Find("#LIVE"));
    }

    [Fact]
    public void start_goes_on_without_a_music_player()
    {
        // No music player exists here, so the label stays empty while the timed switch to the menu
        // still happens.
        Text label = Build<Text>("music_name_in_player");
        Build<menager_scen>().przelaczyc = true;
        Host.Run(2.1f);
        Assert.Equal("", label.text);
        Assert.Equal("menu", Scene);
    }

    [Fact]
    public void right_password_opens_the_level()
    {
        menager_scen m = Build<menager_scen>();
        m.haslo = "tajne1";
        InputField pole = Build<InputField>();
        pole.text = "tajne1";
        m.zaloguj_do_levelu(pole);
        Host.Frame();
        Assert.Equal("modify_char", Scene);
    }

    [Fact]
    public void wrong_or_empty_password_leaves_the_scene()
    {
        Host.Reset("menu");
        menager_scen m = Build<menager_scen>();
        m.haslo = "tajne1";
        InputField pole = Build<InputField>();
        // The comparison is case-sensitive, and an empty entry is rejected as well.
        foreach (string wpis in new[] { "TAJNE1", "" })
        {
            pole.text = wpis;
            m.zaloguj_do_levelu(pole);
            Host.Frame();
            Assert.Equal("menu", Scene);
        }
    }
}
