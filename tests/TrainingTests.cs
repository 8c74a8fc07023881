/*
 * Tests character's save and load through PlayerPrefs, how it applies the loaded stats to the Body
 * and spodnie blend shapes and rzezba's _BlendAlpha, and its gain methods. Exp needed grows with
 * level, energy stops at 10, and each call of dodaj_exp raises the level by at most one. Skill
 * gains and parameter gains go straight into PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrainingTests : WorldTest
{
    // A character as its prefab holds it: the Body and spodnie meshes under it, the Animator on it.
    static character Postac()
    {
        character c = Build<character>();
        // Body and Spodnie start null, yet the test later reads them after loading. The character
        // is therefore expected to fill them from the children named "Body" and "spodnie".
        c.Body = c.Spodnie = null;
        Child(c.gameObject, "Body").AddComponent<SkinnedMeshRenderer>();
        Child(c.gameObject, "spodnie").AddComponent<SkinnedMeshRenderer>();
        c.animator = c.gameObject.AddComponent<Animator>();
        return c;
    }

    [Fact]
    public void character_saves_loads_and_dresses_the_model()
    {
        character c = Postac();
        Host.Frame();
        (c.level, c.exp, c.energy, c.diamenty) = (3, 40, 7, 90);
        (c.chest_lvl, c.arms_lvl, c.legs_lvl, c.back_lvl, c.abs_lvl, c.mass_lvl, c.rzezba_lvl) = (1, 2, 3, 4, 5, 30, 0.25f);
        (c.rotate_level, c.jump_over_the_bar_level, c.dip_jump_level, c.fear_level, c.bar_spin_1_level) = (11, 12, 13, 14, 15);
        (c.mu360_level, c.backflip_level, c.kneeflip_level, c.dragon360_level) = (16, 17, 18, 19);
        c.zapisz_dane_postaci();
        // The skill keys mix the endings _lvl and _level, and they are checked by exact name.
        Assert.Equal(new[] { 3, 40, 7, 90, 11, 12, 13, 14, 15, 16, 17, 18, 19 }, new[] { "level", "exp", "energy", "diamenty",
            "rotate_lvl", "jump_over_lvl", "dip_jump_level", "fear_level", "bar_spin_1_level", "mu360_lvl",
            "backflip_level", "kneeflip_level", "dragon360_level" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 30, 0.25f }, new[] { "chest_lvl", "arms_lvl", "legs_lvl", "back_lvl", "abs_lvl",
            "mass_lvl", "rzezba_lvl" }.Select(PlayerPrefs.GetFloat));

        character d = Postac();
        Host.Frame();
        d.pobierz_dane_postaci();
        d.wczytaj_dane_na_model();
        Assert.Equal((3, 40, 14, 19, 30f), (d.level, d.exp, d.fear_level, d.dragon360_level, d.mass_lvl));
        // Body shape weights 0 to 5 come out as arms, back, abs, chest, legs and 100 - mass. With
        // mass 30 that gives 70. Spodnie uses the last four of these.
        Assert.Equal(new float[] { 2, 4, 5, 1, 3, 70 }, Enumerable.Range(0, 6).Select(d.Body.GetBlendShapeWeight));
        Assert.Equal(new float[] { 5, 1, 3, 70 }, Enumerable.Range(0, 4).Select(d.Spodnie.GetBlendShapeWeight));
        Assert.Equal(0.25f, d.rzezba.GetFloat("_BlendAlpha"));
    }

    [Fact]
    public void character_gains_energy_exp_skill_money_and_progress()
    {
        character c = Postac();
        Host.Frame();
        // Energy stops at 10: 8 + 5 gives 10, not 13.
        c.dodaj_energie(8);
        c.dodaj_energie(5);
        Assert.Equal(10, c.energy);
        c.exp = 150;
        // 150 + 30 = 180 passes the 170 needed at level 0, leaving exp 10 at level 1, where 202 is
        // needed.
        c.dodaj_exp(30);
        Assert.Equal((1, 10, 202), (c.level, c.exp, c.wymagany_exp));
        Assert.True(Level_up(c.animator));
        // Skill gains go straight to PlayerPrefs and add up: 0 + 2 + 1 = 3.
        c.dodaj_level_do_skilla(2, "fear_level");
        c.dodaj_level_do_skilla(1, "fear_level");
        Assert.Equal(3, PlayerPrefs.GetInt("fear_level"));
        c.dodaj_kase(50);
        c.dodaj_kase(25);
        Assert.Equal(75, c.diamenty);
        // The gain is saved under progress and the progress_ keys in the order chest, rzezba,
        // arms, abs, legs, back, mass.
        c.dodaj_levele_do_parametrow(300, 1, 2, 3, 4, 5, 6, 7);
        Assert.Equal((1, 300), (PlayerPrefs.GetInt("progress"), PlayerPrefs.GetInt("progress_exp")));
        Assert.Equal(new float[] { 1, 2, 3, 4, 5, 6, 7 }, new[] { "chest", "rzezba", "arms", "abs", "legs", "back", "mass" }
            .Select(k => PlayerPrefs.GetFloat("progress_" + k)));
    }

    [Fact]
    public void exp_needed_per_level_and_one_level_up_a_call()
    {
        character c = Postac();
        Host.Frame();
        c.level = 5;
        c.oblicz_wymagany_exp();
        Assert.Equal(330, c.pobierz_wymagany_exp());
        c.level = 0;
        // 169 is one short of 170, so nothing changes. Adding 501 more gives 670, which is enough
        // for two levels, yet only one is taken: level 1 with 500 exp.
        c.dodaj_exp(169);
        Assert.Equal((0, 169), (c.level, c.exp));
        c.dodaj_exp(1 + 500);
        Assert.Equal((1, 500), (c.level, c.exp));
    }

    [Fact]
    public void energy_at_the_cap_takes_no_more()
    {
        character c = Postac();
        c.energy = 10;
        c.dodaj_energie(1);
        Assert.Equal(10, c.energy);
    }
}
