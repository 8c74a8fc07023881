// The start: does the engine's part of opening the game, as Unity would load its first scenes,
// and prints what the game did.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Host.Reset("splash");
GameObject live = new GameObject("#LIVE");
music_player muzyka = live.AddComponent<music_player>();
muzyka.zrodlo = live.AddComponent<AudioSource>();
// Blank placeholder clips: no sound is played here.
muzyka.utwory = new[] { new AudioClip { name = "track_1" }, new AudioClip { name = "track_2" }, new AudioClip { name = "track_3" } };
new GameObject("menager_scen").AddComponent<menager_scen>().przelaczyc = true;

for (int i = 0; i < 1000 && SceneManager.GetActiveScene().name != "menu"; i++) Host.Frame();
Console.WriteLine("splash loaded scene \"" + SceneManager.GetActiveScene().name + "\" after " + Time.time.ToString("0.00") + " s");

Text etykieta = new GameObject("music_name_in_player").AddComponent<Text>();
menager_scen menu = new GameObject("menager_scen").AddComponent<menager_scen>();
Host.Frame();
Console.WriteLine("scene \"" + SceneManager.GetActiveScene().name + "\", playing: " + etykieta.text);
menu.next_music();
Console.WriteLine("next_music, playing: " + etykieta.text);
