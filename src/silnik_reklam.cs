using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Loads and shows the ads: a full-screen ad, and a rewarded video whose reward is
/// reklama_video_obejrzana, set only when the video was watched to the end.
/// </summary>
public class silnik_reklam : MonoBehaviour
{
    public string id_reklamy_pelnoekranowej = "video";
    public string id_reklamy_video = "rewardedVideo";
    public bool reklama_video_obejrzana;

    public void pobierz_reklame_pelnoekranowa()
    {
        Advertisement.Load(id_reklamy_pelnoekranowej);
    }

    public void pobierz_reklame_video()
    {
        Advertisement.Load(id_reklamy_video);
    }

    public void wlacz_reklame_pelnoekranowa()
    {
        if (Advertisement.IsReady(id_reklamy_pelnoekranowej))
        {
            Advertisement.Show(id_reklamy_pelnoekranowej);
        }
    }

    public void wlacz_reklame_video()
    {
        if (Advertisement.IsReady(id_reklamy_video))
        {
            ShowOptions opcje = new ShowOptions();
            opcje.resultCallback = wynik_video;
            Advertisement.Show(id_reklamy_video, opcje);
        }
    }

    void wynik_video(ShowResult wynik)
    {
        if (wynik == ShowResult.Finished)
        {
            reklama_video_obejrzana = true;
        }
    }
}
