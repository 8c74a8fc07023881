/*
 * Runs an endless-runner training level. Each physics step moves the character right and starts a
 * jump when a tap or button press arrives while the character is grounded and in the run state.
 * Hitting an obstacle turns the model into a ragdoll and shows the end canvas after a delay.
 * Reaching the finish pays rewards, saves the character and loads the stats scene. A fully watched
 * video reloads this scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class cardio_engine : MonoBehaviour
{
    //postać
    public Canvas end_canvas;
    private Rigidbody rg;
    private bool podwojny;

    public Animator animator;
    public GameObject char_ragdoll;
    public CapsuleCollider capsule;

    //sterowanie
    public int bt_count;
    private bool klikniecie;

    //speed run
    private float speed = 0.09f;

    //public
    public bool on_ground = true;
    private bool run = true;

    //reklamy
    public silnik_reklam reklamy;

    void Start()
    {
        char_ragdoll.GetComponent<character>().pobierz_dane_postaci();
        char_ragdoll.GetComponent<character>().wczytaj_dane_na_model();

        reklamy.pobierz_reklame_pelnoekranowa();
        reklamy.pobierz_reklame_video();

        //postac
        rg = GetComponent<Rigidbody>();
        // The ragdoll bodies stay kinematic while running, so physics does not move them; Die
        // turns this off.
        SetKinematic(true);
    }

    void FixedUpdate()
    {
        // Two or more presses before a physics step set the double-jump flag. Clamping the count
        // to 1 still lets the normal jump start.
        if (bt_count > 1) 
        {
            podwojny = true;
            bt_count = 1;
            Debug.Log("double !");
        }

        // Restores the height that a double jump shrinks to 0.4.
        if(transform.position.y < 0.02f)
        {
            capsule.height = 1.85f;
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            Die();
        }
        animator.SetBool("on_ground", on_ground);

        if (run)
        {

            transform.Translate(Vector3.right * speed);

            if (klikniecie || bt_count > 0)
            {
                // A tap is dropped if a jump cannot start now, unlike a button press.
                klikniecie = false;
                if (on_ground)
                {
                    if (animator.GetCurrentAnimatorStateInfo(0).IsName("bieg") == true)
                    {
                        // The coroutine clears on_ground at once, so taps during its 0.35 s delay
                        // cannot start a second jump.
                        StartCoroutine("opoznienie_jump");
                    }
                }
            }
        }
    }

    void OnCollisionEnter(Collision kolizja)
    {
        if (kolizja.transform.tag == "ground")
        {
            on_ground = true;
        }
        if (kolizja.transform.tag == "przeszkoda")
        {
            Die();
        }
        if (kolizja.transform.name == "koniec")
        {
            animator.SetBool("end", true);
            run = false;
            Camera.main.GetComponent<SmoothFollow>().enabled = true;
            char_ragdoll.GetComponent<character>().dodaj_kase(50);
            char_ragdoll.GetComponent<character>().dodaj_levele_do_parametrow(300, 0, 0.03f, 0, 0, 1, 0, -0.5f);
            // Saving and the scene change happen 1.25 s later, inside the coroutine.
            StartCoroutine(przelacz_na_staty());
        }
    }


    IEnumerator przelacz_na_staty()
    {
        yield return new WaitForSeconds(1.25f);
        char_ragdoll.GetComponent<character>().zapisz_dane_postaci();
        SceneManager.LoadScene("char_stats");
    }

    public void button_jump()
    {
        bt_count = bt_count + 1;
        Debug.Log(bt_count);
    }

    IEnumerator opoznienie_jump()
    {
        animator.SetTrigger("jump");
        on_ground = false;

        yield return new WaitForSeconds(0.35f);

        Jump(300);
        // The extra 50 is added only for a tap in the exact frame the delay ends, or for presses
        // doubled before the jump began.
        if (Input.GetMouseButtonDown(0) || podwojny == true)
        {
            animator.SetBool("double",true);
            Jump(50);
            capsule.height = 0.4f;
            bt_count = 0;
        }
        else
        {
            animator.SetBool("double", false);
            bt_count = 0;
        }

        podwojny = false;
    }

    IEnumerator run_off()
    {
        yield return new WaitForSeconds(0.35f);
        run = false;

        Camera.main.GetComponent<SmoothFollow>().enabled = true;

        // After a death, the end canvas appears 1.85 s after Die: 0.35 s here plus 1.5 s in
        // run_off_delay.
        StartCoroutine("run_off_delay");
    }

    IEnumerator run_off_delay()
    {
        yield return new WaitForSeconds(1.5f);
        end_canvas.enabled = true;
    }

    // Podstawowe Metody

    public void Jump(int power)
    {
        rg.AddForce(Vector3.up * power);
    }

    // Zmiana fizyki Łapek

    private void SetKinematic(bool newValue)
    {
        Rigidbody[] bodies = char_ragdoll.GetComponentsInChildren<Rigidbody>();

        foreach (Rigidbody rb in bodies)
        {
            rb.isKinematic = newValue;
        }
    }


    private void Die()
    {
        SetKinematic(false);
        // Turning off the Animator lets the now non-kinematic bodies fall under physics.
        char_ragdoll.GetComponent<Animator>().enabled = false;
        StartCoroutine("run_off");
    }

    public void watch_and_play_again()
    {
        reklamy.wlacz_reklame_video();
    }

    public void Update()
    {
        // A tap is kept for the next physics step, as a frame may run none.
        if (Input.GetMouseButtonDown(0))
        {
            klikniecie = true;
        }
        //po obejrzaniu uruchamiamy scene cardio jeszcze raz
        if(reklamy.reklama_video_obejrzana == true)
        {
            SceneManager.LoadScene("cardio_trening");
        }
    }

}
