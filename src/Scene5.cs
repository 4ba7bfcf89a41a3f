/*
 * Runs the final scene of a lip-colouring game. Start picks sprites and the pour colour from the
 * chosen colour index and slides the bowl in. Update fills the mould while the pour plays, then
 * readies the stick for dragging and brings in the fridge. Open_door opens the fridge door, and
 * Move_Stick then puts the stick inside, closes the fridge and shows applause and a replay button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scene5 : MonoBehaviour
{
    /// <summary>
    /// These arrays and Part_Color are indexed by MyColor - 1, so colour 1 uses element 0.
    /// </summary>
    public Sprite[] Color_Obj, Final_L;
    public GameObject Fill_Obj, Bowl_L;
    public Color[] Part_Color;
    /// <summary>
    /// Unity's MainModule is a handle to the system, so setting startColor on it changes the live
    /// particle colour.
    /// </summary>
    public ParticleSystem.MainModule MyPart;
    public GameObject Bowl, Container, Lipsclor, Cover, Stick, Fridge, Door, Ind;

    void Start()
    {
        // Setting LipsFilled here keeps Update's setup block from running until the mould is full.
        GameManager.Instance.LipsFilled = true;
        GameManager.Instance.Move_Stick = true;
        MyPart = GameObject.Find("Particle_M").GetComponent<ParticleSystem>().main;
        MyPart.startColor = Part_Color[GameManager.Instance.MyColor - 1];

        Fill_Obj.GetComponent<Image>().sprite = Color_Obj[GameManager.Instance.MyColor - 1];
        Lipsclor.GetComponent<SpriteRenderer>().sprite = Color_Obj[GameManager.Instance.MyColor - 1];
        Bowl_L.GetComponent<SpriteRenderer>().sprite = Final_L[GameManager.Instance.MyColor - 1];

        Bowl.transform.DOMove(new Vector3(1.46f, 3.01f, 0), 0.3f).SetEase(Ease.Linear).SetDelay(0.5f);

        Ind.transform.DOScale(new Vector3(0.9f, 0.9f, 0), 0.3f).SetEase(Ease.InBounce).SetLoops(-1, LoopType.Yoyo);
        PlayerPrefs.SetInt("Scene3", 1);

        AdsHandler.Instance.ShowUnityAd();
    }

    IEnumerator Replay()
    {
        GameObject.Find("Click_Sound").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        // Waiting 0.5 seconds first lets the click sound play before scene index 1 loads.
        SceneManager.LoadScene(1);
    }

    void Open_door()
    {
        GameObject.Find("Click_Sound").GetComponent<AudioSource>().Play();
        // Disabling the button stops a second press from repeating the door move.
        Door.GetComponent<tk2dButton>().enabled = false;
        Door.transform.DOMove(new Vector3(3.67f, 2.2f, 0), 0.3f).SetEase(Ease.Linear);
        GameManager.Instance.Move_Stick = false;

        // The looping pulse is paused, a near-instant move snaps the hint to its start, and a
        // restarting loop then slides it upward to point the way.
        Ind.transform.DOPause();
        Ind.transform.DOMove(new Vector3(1.63f, -1.44f, 0), 0.001f).SetEase(Ease.Linear);
        Ind.transform.DOMove(new Vector3(1.63f, 2.2f, 0), 0.9f).SetEase(Ease.Linear)
            .SetDelay(0.1f).SetLoops(-1, LoopType.Restart);
    }

    IEnumerator Move_Stick()
    {
        Ind.transform.DOPause();

        Stick.transform.DOMove(new Vector3(-0.027f, 2.31f, 0), 0.3f).SetEase(Ease.Linear);
        // Parenting to the fridge makes the stick follow the fridge when it moves later.
        Stick.transform.SetParent(Fridge.transform);

        Ind.transform.DOMove(new Vector3(7.63f, 2.2f, 0), 0.2f).SetEase(Ease.Linear).SetDelay(0.1f);
        yield return new WaitForSeconds(0.5f);
        Door.transform.DOMove(new Vector3(0, 2.2f, 0), 0.3f).SetEase(Ease.Linear);
        // Order 14 draws the closed door over the stick.
        Door.GetComponent<SpriteRenderer>().sortingOrder = 14;
        yield return new WaitForSeconds(0.5f);
        Fridge.transform.DOMove(new Vector3(0, 0.7f, 0), 0.3f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(0.7f);

        GameObject.Find("Clapping_S").GetComponent<AudioSource>().Play();
        GameObject.Find("Particle_2").GetComponent<ParticleSystem>().Play();

        // The replay button pulses endlessly while it slides into view.
        GameObject.Find("Replay").transform.DOScale(new Vector3(0.9f, 0.9f, 0), 0.4f)
            .SetEase(Ease.InBounce).SetLoops(-1, LoopType.Yoyo);

        GameObject.Find("Replay").transform.DOMove(new Vector3(0, 3.49f, 0), 0.3f).SetEase(Ease.Linear);
    }

    void Update()
    {
        // While the bowl pours (Particle_M plays), the mould fills by 0.005 a frame, about 200
        // frames. Once full, LipsFilled is cleared once, so the setup below runs once.
        if (GameObject.Find("Particle_M").GetComponent<ParticleSystem>().isPlaying && Fill_Obj.GetComponent<Image>().fillAmount < 1)
        {
            Fill_Obj.GetComponent<Image>().fillAmount += 0.005f;
            if (Fill_Obj.GetComponent<Image>().fillAmount >= 1)
            {
                GameManager.Instance.LipsFilled = false;
            }
        }
        if (!GameManager.Instance.LipsFilled)
        {
            Lipsclor.GetComponent<SpriteRenderer>().sortingOrder = 5;
            Cover.GetComponent<SpriteRenderer>().sortingOrder = 7;
            Stick.GetComponent<SpriteRenderer>().sortingOrder = 5;
            Container.SetActive(false);
            // The Drag component is added just once, because LipsFilled is set back to true on the
            // next line.
            Stick.AddComponent<Drag>();
            // Without this reset, the block would run every frame and add a Drag each time.
            GameManager.Instance.LipsFilled = true;

            Fridge.transform.DOMove(new Vector3(0, 2.2f, 0), 0.3f).SetEase(Ease.Linear).SetDelay(0.5f);

            Ind.transform.DOMove(new Vector3(1.63f, 2.2f, 0), 0.2f).SetEase(Ease.Linear).SetDelay(0.7f);
        }
    }
}
