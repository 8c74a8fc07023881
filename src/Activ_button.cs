/*
 * Tracks whether the pointer is over this UI element. Entering plays a randomly chosen clip from
 * reps_clip and sets a flag, leaving clears it, and sprawdz_czy_klikniety reports that flag to
 * callers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class Activ_button : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    bool activ_reps = false;
    public AudioSource sounds;
    public AudioClip[] reps_clip;
    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
        
    }

    public bool sprawdz_czy_klikniety(){
        return activ_reps;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("Mouse enter");
        // The int overload of Random.Range excludes its upper bound, so any index from 0 to Length
        // - 1 can be picked.
        sounds.PlayOneShot(reps_clip[UnityEngine.Random.Range(0, reps_clip.Length)]);
        activ_reps = true;

    }

    //Detect when Cursor leaves the GameObject
    public void OnPointerExit(PointerEventData eventData)
    {
        Debug.Log("Mouse exit");
        activ_reps = false;
    }

    
}
