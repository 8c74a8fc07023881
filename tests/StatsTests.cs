/*
 * Tests char_stats, which shows the saved character and replays pending gains from the progress
 * keys. Statystyki builds three tabs and caps every slider at 100. Zapisz writes each key with the
 * int or float type that is read back. When the progress flag is set, the stats scene hides the
 * menu, plays coins, animates the gains over about two seconds and then saves them once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StatsTests : WorldTest
{
    // The stats scene: three tabs, every slider from 0 to 100.
    static char_stats Statystyki()
    {
        char_stats s = Build<char_stats>();
        (s.kolor_aktywny, s.kolor_nieaktywny) = (Color.white, Color.black);
        s.zakladki = Enumerable.Range(0, 3).Select(i => new GameObject("tab" + i).AddComponent<Image>()).ToArray();
        s.zakladki_duze = Enumerable.Range(0, 3).Select(i => new GameObject("panel" + i)).ToArray();
        // Reflection finds every public Slider field, so a newly added slider also gets a maximum
        // of 100.
        foreach (Slider slider in typeof(char_stats).GetFields().Select(f => f.GetValue(s)).OfType<Slider>()) slider.maxValue = 100;
        return s;
    }

    static void Zapisz(params (string key, float value)[] values)
    {
        // Keys ending in _lvl, and progress_ keys other than progress_exp, are stored as floats;
        // all others as ints. For example, ("rzezba_lvl", 0.2f) is a float and ("exp", 30) an int.
        foreach ((string key, float value) in values)
            if (key.EndsWith("_lvl") || key.StartsWith("progress_") && key != "progress_exp") PlayerPrefs.SetFloat(key, value);
            else PlayerPrefs.SetInt(key, (int)value);
    }

    /// <summary>
    /// A tab counts as active only when its image is white and its big panel is active.
    /// </summary>
    static int[] Aktywne(char_stats s) => Enumerable.Range(0, 3).Where(i => s.zakladki[i].color.Equals(Color.white)
        && s.zakladki_duze[i].activeSelf).ToArray();

    [Fact]
    public void stats_show_the_saved_character_and_switch_tabs()
    {
        Zapisz(("zakladka_w_stats", 1), ("level", 2), ("exp", 30), ("diamenty", 40), ("arms_lvl", 10), ("fear_level", 7), ("rzezba_lvl", 0.2f));
        char_stats s = Statystyki();
        Host.Frame();
        Assert.Equal(new[] { 1 }, Aktywne(s));
        // "30/234" fits the rule the training tests imply, 170 needed exp plus 32 per level: 202
        // at level 1, 234 at level 2, 330 at level 5.
        Assert.Equal(new[] { "money: 40", "2", "10", "7", "80", "30/234" }, new[] { s.Money, s.character_level_text,
            s.arms_level_text, s.fear_level_text, s.rzezba_level_text, s.exp_level_text }.Select(t => t.text));
        Assert.Equal((10f, 20f, 30f, 7f), (s.arms_slider.value, s.rzezba_slider.value, s.exp_slider.value, s.fear_slider.value));
        Assert.Equal(10f, s.gracz.Body.GetBlendShapeWeight(0));
        // With no pending gains, there are no particles after 3 s, the menu shows and last_money
        // stays 0.
        Host.Run(3f);
        Assert.False(s.coinsy_particle.isPlaying);
        Assert.True(s.menu_bt.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("last_money"));

        s.zmien_id_zakladki(2);
        Assert.Equal(new[] { 2 }, Aktywne(s));
    }

    [Fact]
    public void pending_gains_are_replayed_then_saved_once()
    {
        Zapisz(("level", 0), ("exp", 50), ("diamenty", 120), ("last_money", 70), ("arms_lvl", 10), ("progress", 1),
            ("progress_exp", 200), ("progress_arms", 5), ("progress_rzezba", 0.03f));
        char_stats s = Statystyki();
        Host.Frame();
        Assert.False(s.menu_bt.gameObject.activeSelf);
        Assert.True(s.coinsy_particle.isPlaying);
        // The progress flag is cleared on the first frame, so the gains are replayed only once.
        Assert.Equal(0, PlayerPrefs.GetInt("progress"));
        Host.Run(2f);
        // Arms go from 10 to 15. Exp goes from 50 to 250, which passes the 170 needed at level 0,
        // so the level becomes 1 with 80 left. Rzezba 0.03 shows as 3.
        Assert.Equal((15f, 3f, 80f), (s.arms_slider.value, s.rzezba_slider.value, s.exp_slider.value));
        Assert.Equal(("1", 1), (s.character_level_text.text, s.gracz.level));
        Assert.True(Level_up(s.gracz.animator));
        Assert.Equal(70, PlayerPrefs.GetInt("last_money"));
        Host.Run(1.1f);
        Assert.Equal((1, 80, 15f, 0.03f, 120), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("exp"),
            PlayerPrefs.GetFloat("arms_lvl"), PlayerPrefs.GetFloat("rzezba_lvl"), PlayerPrefs.GetInt("last_money")));
        Assert.True(s.menu_bt.gameObject.activeSelf);
        Assert.Equal("money: 120", s.Money.text);
        // Exp changed after saving stays at 1, so the save is not repeated.
        PlayerPrefs.SetInt("exp", 1);
        Host.Run(2f);
        Assert.Equal(1, PlayerPrefs.GetInt("exp"));
    }

    [Fact]
    public void a_gain_within_the_level_keeps_the_level()
    {
        // 20 plus 100 gives 120, short of 170, so level 0 remains.
        Zapisz(("level", 0), ("exp", 20), ("progress", 1), ("progress_exp", 100));
        char_stats s = Statystyki();
        Host.Run(3.2f);
        Assert.Equal((0, 120), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("exp")));
        Assert.False(Level_up(s.gracz.animator));
    }

    [Fact]
    public void stat_gains_without_exp_are_saved_in_full()
    {
        // Without progress_exp the stat gains are still saved: arms 0 + 4 and mass 2 - 0.5 = 1.5.
        Zapisz(("mass_lvl", 2), ("progress", 1), ("progress_arms", 4), ("progress_mass", -0.5f));
        Statystyki();
        Host.Run(3.2f);
        Assert.Equal((4f, 1.5f), (PlayerPrefs.GetFloat("arms_lvl"), PlayerPrefs.GetFloat("mass_lvl")));
    }
}
