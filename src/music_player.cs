using UnityEngine;

/// <summary>
/// Background music on the "#LIVE" object, which outlives scene loads. Starts with the first
/// clip of utwory; nastepna and poprzednia move between them, wrapping at the ends.
/// </summary>
public class music_player : MonoBehaviour
{
    public AudioSource zrodlo;
    public AudioClip[] utwory;
    int id_utworu;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        graj();
    }

    public string nazwa()
    {
        return utwory[id_utworu].name;
    }

    public void nastepna()
    {
        id_utworu = (id_utworu + 1) % utwory.Length;
        graj();
    }

    public void poprzednia()
    {
        id_utworu = (id_utworu + utwory.Length - 1) % utwory.Length;
        graj();
    }

    void graj()
    {
        zrodlo.clip = utwory[id_utworu];
        zrodlo.Play();
    }
}
