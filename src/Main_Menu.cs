/*
 * Animates the main menu intro with DOTween, starts the background music, and then loops an idle
 * hop animation for the props. It also holds delayed click-sound coroutines for loading scene 1
 * and opening the policy page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Main_Menu : MonoBehaviour {

    /// <summary>
    /// Scene objects set in the Inspector; each is tweened from where it sits to a fixed world
    /// position.
    /// </summary>
    public GameObject Title;
    public GameObject Grander;
    public GameObject Play;
    public GameObject Blush;
    public GameObject LStick;
    public GameObject Box;
    public GameObject Glitter;
    public GameObject Jar;
    public GameObject Oil;
    public GameObject Photo;

    void Start ()
    {
        // Photo and Grander slide in first. Title arrives at 2.3 s, shortly before Play slides in
        // at 2.5 s.
        Photo.transform.DOMove(new Vector3(-0.23f, 2.3f, 0f), 0.5f).SetEase(Ease.Linear);          
        Grander.transform.DOMove(new Vector3(1.9f, -2.01f, 0f), 0.5f).SetEase(Ease.Linear).SetDelay(0.4f);         
        Title.transform.DOMove(new Vector3(0.09f, 0.67f, 0f), 0.5f).SetEase(Ease.Linear).SetDelay(2.3f);        
        
        // The props arc in with a 3-unit hop, starting 0.3 s apart; Oil starts at 1.8 s and lands
        // at 2.7 s.
        Blush.transform.DOJump(new Vector3(0.3f, -1.61f, 0f), 3.0f, 1, 0.5f).SetDelay(0.3f);  
        LStick.transform.DOJump(new Vector3(1.056f, -2.694f, 0f), 3.0f, 1, 0.6f).SetDelay(0.6f);
        Box.transform.DOJump(new Vector3(-2.18f, -3.22f, 0f), 3.0f, 1, 0.7f).SetDelay(0.9f);
        Glitter.transform.DOJump(new Vector3(-0.4f, -3.29f, 0f), 3.0f, 1, 0.8f).SetDelay(1.2f);
        Jar.transform.DOJump(new Vector3(-1.22f, -1.84f, 0f), 3.0f, 1, 0.7f).SetDelay(1.5f);
        Oil.transform.DOJump(new Vector3(-2.731f, -1.41f, 0f), 3.0f, 1, 0.9f).SetDelay(1.8f);

        Title.transform.DOScale(new Vector3(0.95f, 0.95f, 0f), 0.5f).SetEase(Ease.OutBounce).SetLoops(-1, LoopType.Yoyo);
        Play.transform.DOMove(new Vector3(0.19f, -0.82f, 0f), 0.3f).SetEase(Ease.Linear).SetDelay(2.5f);
        // Play rocks between its start rotation and 40 degrees on z forever, starting at 0.8 s.
        Play.transform.DORotate(new Vector3(0f, 0f, 40f), 0.7f, RotateMode.Fast).SetEase(Ease.Linear).SetDelay(0.8f).SetLoops(-1, LoopType.Yoyo);

        // The music only starts if it is not already playing, so an already running track is not
        // restarted from the beginning.
        if(GameObject.Find ("Bg_Sound").GetComponent<AudioSource>().isPlaying == false) {
            GameObject.Find ("Bg_Sound").GetComponent<AudioSource>().Play();
        }
        StartCoroutine ("Jump_all");     
    }

    /// <summary>
    /// The props hop in place again to the same targets as in Start, with lower 1-unit hops and
    /// some particle bursts. The coroutine then starts a fresh copy of itself, which waits 2.5 s,
    /// giving a 4.5 s cycle.
    /// </summary>
    IEnumerator Jump_all()
    {
        yield return new WaitForSeconds(2.5f);
        Blush.transform.DOJump(new Vector3(0.3f, -1.61f, 0f), 1.0f, 1, 0.5f);
        GameObject.Find("Particle_2").GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.3f);
        LStick.transform.DOJump(new Vector3(1.056f, -2.694f, 0f), 1.0f, 2, 0.6f);
        yield return new WaitForSeconds(0.3f);
        Box.transform.DOJump(new Vector3(-2.18f, -3.22f, 0f), 1.0f, 1, 0.7f);
        yield return new WaitForSeconds(0.3f);
        Glitter.transform.DOJump(new Vector3(-0.4f, -3.29f, 0f), 1.0f, 2, 0.8f);
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.3f);
        Jar.transform.DOJump(new Vector3(-1.22f, -1.84f, 0f), 1.0f, 1, 0.7f);
        GameObject.Find("Particle_3").GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.3f);
        Oil.transform.DOJump(new Vector3(-2.731f, -1.41f, 0f), 1.0f, 2, 0.9f);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine ("Jump_all");   
    }

    IEnumerator Play1()
    {
        GameObject.Find ("Click_Sound").GetComponent<AudioSource> ().Play ();
        // The 0.5 s wait lets the click sound play before the scene changes.
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene (1);
    }

    IEnumerator Policy()
    {
        GameObject.Find ("Click_Sound").GetComponent<AudioSource> ().Play ();
        yield return new WaitForSeconds(0.5f);
        Application.OpenURL("http://www.studio.example/privacy-policy");
    }

    void Update ()
    {
        // Escape quits the app, checked once per frame.
        if (Input.GetKey (KeyCode.Escape)) {
            Application.Quit();
        }
    }
}
