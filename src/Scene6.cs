/*
 * Runs a makeup screen with four categories of items. Select_One slides the chosen item aside, and
 * the Click_Color, Click_Textures and Click_Toppings tabs pick one panel from the current category
 * in Slect_one. Each panel button spawns a prefab under the cursor that jumps and spins onto the
 * face under a named parent. The flag GameManager.Instance.Create_One, shared by every category,
 * blocks further spawns until the jump's callback removes older siblings and clears it. The
 * lipstick and blush sticks get a Drag component, and Update watches the Lips_Colored and
 * Blu1/Blu2 flags to finish a pass and put the stick away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Scene6 : MonoBehaviour
{
    /// <summary>
    /// Pos holds the rest positions of Item1 to Item4, read as Pos[i - 1] by MovePos. Panel1 to
    /// Panel9 are three panels each for categories 1 to 3. Panel10 is the only panel of category 4.
    /// </summary>
    public Vector3[] Pos; public GameObject Panel1, Panel2, Panel3, Panel4, Panel5, Panel6, Panel7, Panel8, Panel9,Panel10;
    /// <summary>
    /// Each sprite array is indexed by a 1-based button number minus one, so Click_Lipstick(2)
    /// reads Lipsclor[1] and, through Move_It, Stcolors[1].
    /// </summary>
    public Sprite[] Stcolors; public Sprite[] Lipsclor; public Sprite[] Blushonclor; public Sprite[] Blushonclor2;
    /// <summary>
    /// Pattern and Liptexture are prefab lists for the lip buttons, indexed by the button argument
    /// minus one, like every prefab array here.
    /// </summary>
    public GameObject[] Pattern; public GameObject[] Liptexture; public GameObject Lipstick;
    public Sprite[] BStickcolors;
    public GameObject Lip, B_Stick, Blushon, Blushon2;
    public GameObject[] Bltexture, BlPattern, Eye_Color, EyeTexture, EyeTop, EyeLashes;
    public GameObject Ind1, Ind2;
    /// <summary>
    /// Slect_one is the open category from 1 to 4. While it is 0, as after Start, the three tab
    /// methods open no panel. Lips and Bl_Stick keep the last 1-based pick so the delayed
    /// coroutines and Update can still read it.
    /// </summary>
    public int Slect_one, Lips, Bl_Stick;
    void Start()
    {
        // Start puts the shared flags in a neutral state. Lips_Colored true keeps Update from
        // finishing a lip pass at once, Create_One false allows the first spawn, and both Blu
        // flags start false.
        Slect_one = 0;
        GameManager.Instance.Lips_Colored = true; GameManager.Instance.Create_One = false;
        GameManager.Instance.Blu1 = false; GameManager.Instance.Blu2 = false;
        AdsHandler.Instance.RemoveBanner();
    }   
    /// <summary>
    /// Lowers all four items and disables their buttons so they can't be picked again until
    /// MovePos, and enables every Btn. It then raises the chosen item to order 7 and slides it to x
    /// = -2.26 in 0.3 s, keeping its height.
    /// </summary>
    void Select_One(int one)
    {
        Slect_one = one;
        for (int i = 1; i < 5; i++)
        {
            GameObject.Find("Item" + i).GetComponent<SpriteRenderer>().sortingOrder = 0;
            GameObject.Find("Item" + i).GetComponent<tk2dButton>().enabled = false;
            GameObject.Find("Item" + i).GetComponent<SpriteRenderer>().sortingOrder = 0;
            GameObject.Find("Btn" + i).GetComponent<SpriteRenderer>().sortingOrder = 4;
            GameObject.Find("Btn" + i).GetComponent<tk2dButton>().enabled = true;
        }
        // `one` has to be 1 to 4, the same names the loop walks, or Find returns null here and the
        // call throws.
        GameObject.Find("Item" + one).GetComponent<SpriteRenderer>().sortingOrder = 7;
        // The panels are hidden before Panel10 is shown, so category 4 ends with exactly one panel
        // open.
        Disable_Panels();
        // Category 4 uses the single Panel10, switched on once Disable_Panels has hidden the others.
        if (one == 4)
        {
            GameObject.Find("Item" + one).transform.DOMove(new Vector3(-2.26f, GameObject.Find("Item" + one).transform.position.y, 0), 0.3f).SetEase(Ease.Linear);
            Panel10.SetActive(true);
        }
        else { GameObject.Find("Item" + one).transform.DOMove(new Vector3(-2.26f, GameObject.Find("Item" + one).transform.position.y, 0), 0.3f).SetEase(Ease.Linear); }
        GameObject.Find("Click_Sound").GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Undoes Select_One: every item becomes clickable and drawn on top again, slides back to its
    /// Pos entry in 0.2 s, and the Btn sprites drop below.
    /// </summary>
    void MovePos()
    {
        for (int i = 1; i < 5; i++)
        {
            GameObject.Find("Item" + i).GetComponent<SpriteRenderer>().sortingOrder = 7;
            GameObject.Find("Item" + i).GetComponent<tk2dButton>().enabled = true;
            GameObject.Find("Item" + i).transform.DOMove(Pos[i - 1], 0.2f).SetEase(Ease.Linear);
            GameObject.Find("Btn" + i).GetComponent<SpriteRenderer>().sortingOrder = 0;
            GameObject.Find("Btn" + i).GetComponent<tk2dButton>().enabled = true;
        }
        Disable_Panels();
    }
    /// <summary>
    /// Maps the category to its first panel: 1 to Panel1, 2 to Panel4, 3 to Panel7, 4 to Panel10.
    /// Textures and toppings use the next two panels of the same group in the same way.
    /// </summary>
    void Click_Color()
    {
        Disable_Panels();
        if (Slect_one == 1) { Panel1.SetActive(true); }
        else if (Slect_one == 2) { Panel4.SetActive(true); }
        else if (Slect_one == 3) { Panel7.SetActive(true); }
        else if (Slect_one == 4) { Panel10.SetActive(true); }
        GameObject.Find("Click_Sound").GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Opens the second panel of the category (Panel2, Panel5 or Panel8). Category 4 again gets
    /// Panel10.
    /// </summary>
    void Click_Textures()
    {
        Disable_Panels();
        if (Slect_one == 1) { Panel2.SetActive(true); }
        else if (Slect_one == 2) { Panel5.SetActive(true); }
        else if (Slect_one == 3) { Panel8.SetActive(true); }
        else if (Slect_one == 4) { Panel10.SetActive(true); }
        GameObject.Find("Click_Sound").GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Opens the third panel of the category (Panel3, Panel6 or Panel9). Category 4 again gets
    /// Panel10.
    /// </summary>
    void Click_Toppings()
    {
        Disable_Panels();
        if (Slect_one == 1) { Panel3.SetActive(true); }
        else if (Slect_one == 2) { Panel6.SetActive(true); }
        else if (Slect_one == 3) { Panel9.SetActive(true); }
        else if (Slect_one == 4) { Panel10.SetActive(true); }
        GameObject.Find("Click_Sound").GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Every category or tab change goes through here. It hides all ten panels and the blush
    /// indicators and slides both sticks back to their parking spot at x = 6.55, so a stick left on
    /// the face returns when another panel opens.
    /// </summary>
    void Disable_Panels()
    {
        Panel1.SetActive(false); Panel2.SetActive(false); Panel3.SetActive(false);
        Panel4.SetActive(false); Panel5.SetActive(false); Panel6.SetActive(false);
        Panel7.SetActive(false); Panel8.SetActive(false); Panel9.SetActive(false);
        Panel10.SetActive(false);
        Ind1.SetActive(false); Ind2.SetActive(false);
        Lipstick.transform.DOMove(new Vector3(6.55f, 3.13f, -1), 0.2f).SetEase(Ease.Linear);
        B_Stick.transform.DOMove(new Vector3(6.55f, 1.02f, -1), 0.2f).SetEase(Ease.Linear);
        GameObject.Find("Click_Sound").GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Picking a lipstick sets the mask order to 3, stores the pick and sets the lip sprite. It
    /// then sends the stick to parking in 0.2 s and, after a 0.3 s delay, to x = 2.55 beside the
    /// face. Move_It swaps the stick sprite at 0.2 s, while it is parked.
    /// </summary>
    public void Click_Lipstick(int lip)
    {
        ResetMaskOrder(3);
        GameManager.Instance.Count = 0; Lips = lip;
        Lip.GetComponent<SpriteRenderer>().sprite = Lipsclor[lip - 1];
        // Adds Drag only when there is none, so repeated picks keep a single Drag on the stick.
        if (!Lipstick.GetComponent<Drag>()) { Lipstick.AddComponent<Drag>(); }
        Lipstick.transform.DOMove(new Vector3(6.55f, 3.13f, -1), 0.2f).SetEase(Ease.Linear);
        Lipstick.transform.DOMove(new Vector3(2.55f, 3.13f, -1), 0.3f).SetEase(Ease.Linear).SetDelay(0.3f);
        // Any lip pattern or texture already placed is set to order 3, the same order
        // ResetMaskOrder gives the masks.
        if (GameObject.Find("Patterns_Parent").transform.childCount > 0)
        { GameObject.Find("Patterns_Parent").transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 3; }
        if (GameObject.Find("Texture_Parent").transform.childCount > 0)
        { GameObject.Find("Texture_Parent").transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 3; }
        GameObject.Find("Click_Sound2").GetComponent<AudioSource>().Play();
        StartCoroutine("Move_It");
    }
    /// <summary>
    /// The 0.2 s wait matches the parking tween, so the new colour appears before the 0.3 s delayed
    /// move starts.
    /// </summary>
    IEnumerator Move_It()
    {
        yield return new WaitForSeconds(0.2f);
        Lipstick.GetComponent<SpriteRenderer>().sprite = Stcolors[Lips - 1];
    }
    /// <summary>
    /// The spawn point is the origin of the ray under the cursor, so the prefab appears where the
    /// button was clicked. Create_One is shared by all seven spawn methods, so no spawn in any
    /// category works until the last one lands.
    /// </summary>
    public void Click_Lips_Patrn(int p)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 pos = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z);

        if (!GameManager.Instance.Create_One)
        {
            GameObject PP = Instantiate(Pattern[p - 1], pos, Quaternion.identity);
            // Jump power 2, one jump, 0.3 s. With a single loop OnStepComplete fires once, as the
            // pattern lands, and runs Do_False.
            PP.transform.DOJump(new Vector3(1.821f, 0.921f, -1), 2, 1, 0.3f).OnStepComplete(Do_False);
            PP.transform.DORotate(new Vector3(0f, 0f, 360f), 0.3f, RotateMode.WorldAxisAdd);
            PP.transform.SetParent(GameObject.Find("Patterns_Parent").transform);
            GameManager.Instance.Create_One = true;
            GameObject.Find("Click_Sound2").GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Removes every child of Patterns_Parent except the last one, the newest, since SetParent adds
    /// it at the end. With three children, indexes 0 and 1 go. Destroy takes effect only at the end
    /// of the frame, so childCount and indexes don't shift inside the loop.
    /// </summary>
    void Do_False()
    {
        for (int i = 0; i < GameObject.Find("Patterns_Parent").transform.childCount - 1; i++)
        { Destroy(GameObject.Find("Patterns_Parent").transform.GetChild(i).gameObject); }
        // Clearing the flag here, and not at spawn time, is what lets the next click through only
        // after the landing.
        GameManager.Instance.Create_One = false;
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Same flow as Click_Lips_Patrn, using Liptexture, Texture_Parent and Do_False7.
    /// </summary>
    public void Click_Lips_Texture(int tex)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 pos = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z);

        if (!GameManager.Instance.Create_One)
        {
            GameObject PP = Instantiate(Liptexture[tex - 1], pos, Quaternion.identity);
            PP.transform.DOJump(new Vector3(1.821f, 0.921f, -1), 2, 1, 0.3f).OnStepComplete(Do_False7);
            PP.transform.DORotate(new Vector3(0f, 0f, 360f), 0.3f, RotateMode.WorldAxisAdd);
            PP.transform.SetParent(GameObject.Find("Texture_Parent").transform);
            GameManager.Instance.Create_One = true;
            GameObject.Find("Click_Sound2").GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Keeps only the newest lip texture, then reopens spawning and plays the landing effects.
    /// </summary>
    void Do_False7()
    {
        for (int i = 0; i < GameObject.Find("Texture_Parent").transform.childCount - 1; i++)
        { Destroy(GameObject.Find("Texture_Parent").transform.GetChild(i).gameObject); }
        GameManager.Instance.Create_One = false;
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Picking a blush sets the sprites for both cheeks and hides the Blu1 and Blu2 objects with
    /// alpha 0. It parks the stick, then brings it to x = 1.63 after 0.3 s. Both Blu flags are
    /// cleared so Update waits for both cheeks again.
    /// </summary>
    public void Click_Blushon(int blu)
    {
        Bl_Stick = blu;
        Blushon.GetComponent<SpriteRenderer>().sprite = Blushonclor[blu - 1];
        Blushon2.GetComponent<SpriteRenderer>().sprite = Blushonclor2[blu - 1];
        if (!B_Stick.GetComponent<Drag>()) { B_Stick.AddComponent<Drag>(); }
        // The Vector4 converts to a Color, here white at full transparency.
        GameObject.Find("Blu1").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0f);
        GameObject.Find("Blu2").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0f);
        B_Stick.transform.DOMove(new Vector3(6.55f, 1.02f, -1), 0.2f).SetEase(Ease.Linear);
        B_Stick.transform.DOMove(new Vector3(1.63f, 1.02f, -1), 0.3f).SetEase(Ease.Linear).SetDelay(0.3f);
        Ind1.SetActive(false); Ind2.SetActive(false);
        GameManager.Instance.Blu1 = false; GameManager.Instance.Blu2 = false;
        GameObject.Find("Click_Sound2").GetComponent<AudioSource>().Play();
        // The coroutine is started by name, so the Move_It2 string must match the method name.
        StartCoroutine("Move_It2");
    }
    /// <summary>
    /// Runs in steps: at 0.2 s it swaps the stick sprite, and at 0.4 s it shows the indicators. The
    /// indicators then pulse between their scale and 0.9 without end, on a yoyo loop. The pulse of
    /// an earlier pick is first rewound to that scale and killed, so only one runs.
    /// </summary>
    IEnumerator Move_It2()
    {
        yield return new WaitForSeconds(0.2f);
        B_Stick.GetComponent<SpriteRenderer>().sprite = BStickcolors[Bl_Stick-1];
        yield return new WaitForSeconds(0.2f);
        Ind1.SetActive(true); Ind2.SetActive(true);
        Ind1.transform.DORewind(); Ind1.transform.DOKill(); Ind2.transform.DORewind(); Ind2.transform.DOKill();
        Ind1.transform.DOScale(0.9f, 0.9f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        Ind2.transform.DOScale(0.9f, 0.9f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }
    /// <summary>
    /// Same jump flow, landing at (0.17, 1.26). A 0.3 s scale tween to (1, 1, 0) runs alongside the
    /// jump, so the prefab grows from its own scale as it lands.
    /// </summary>
    public void Click_Blushon_Patrn(int b)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 pos = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z);

        if (!GameManager.Instance.Create_One)
        {
            GameObject PP = Instantiate(BlPattern[b - 1], pos, Quaternion.identity);
            PP.transform.DOJump(new Vector3(0.17f, 1.26f, -1), 2, 1, 0.3f).OnStepComplete(Do_False1);
            PP.transform.DORotate(new Vector3(0f, 0f, 360f), 0.3f, RotateMode.WorldAxisAdd);
            PP.transform.SetParent(GameObject.Find("BlPatterns_P").transform);
            GameManager.Instance.Create_One = true;
            PP.transform.DOScale(new Vector3(1f, 1f, 0f), 0.3f).SetEase(Ease.Linear);
            GameObject.Find("Click_Sound2").GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Keeps only the newest blush pattern under BlPatterns_P, then reopens spawning.
    /// </summary>
    void Do_False1()
    {
        for (int i = 0; i < GameObject.Find("BlPatterns_P").transform.childCount - 1; i++)
        { Destroy(GameObject.Find("BlPatterns_P").transform.GetChild(i).gameObject); }
        GameManager.Instance.Create_One = false;
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Blush texture spawn, landing at (-0.43, 0.12) under BlTexture_P, with the same scale tween.
    /// </summary>
    public void Click_Blushon_Tex(int tx)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 pos = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z);

        if (!GameManager.Instance.Create_One)
        {
            GameObject PP = Instantiate(Bltexture[tx - 1], pos, Quaternion.identity);
            PP.transform.DOJump(new Vector3(-0.43f, 0.12f, -1), 2, 1, 0.3f).OnStepComplete(Do_False2);
            PP.transform.DORotate(new Vector3(0f, 0f, 360f), 0.3f, RotateMode.WorldAxisAdd);
            PP.transform.SetParent(GameObject.Find("BlTexture_P").transform);
            GameManager.Instance.Create_One = true;
            PP.transform.DOScale(new Vector3(1f, 1f, 0f), 0.3f).SetEase(Ease.Linear);
            GameObject.Find("Click_Sound2").GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Keeps only the newest blush texture, then reopens spawning.
    /// </summary>
    void Do_False2()
    {
        for (int i = 0; i < GameObject.Find("BlTexture_P").transform.childCount - 1; i++)
        { Destroy(GameObject.Find("BlTexture_P").transform.GetChild(i).gameObject); }
        GameManager.Instance.Create_One = false;
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Eye colour spawn under EyeC_P, landing at (-0.56, 3.27).
    /// </summary>
    public void Click_Eye_C(int c)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 pos = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z);

        if (!GameManager.Instance.Create_One)
        {
            GameObject PP = Instantiate(Eye_Color[c - 1], pos, Quaternion.identity);
            PP.transform.DOJump(new Vector3(-0.56f, 3.27f, -1), 2, 1, 0.3f).OnStepComplete(Do_False3);
            PP.transform.DORotate(new Vector3(0f, 0f, 360f), 0.3f, RotateMode.WorldAxisAdd);
            PP.transform.SetParent(GameObject.Find("EyeC_P").transform);
            GameManager.Instance.Create_One = true;
            PP.transform.DOScale(new Vector3(1f, 1f, 0f), 0.3f).SetEase(Ease.Linear);
            GameObject.Find("Click_Sound2").GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Keeps only the newest eye colour, then reopens spawning.
    /// </summary>
    void Do_False3()
    {
        for (int i = 0; i < GameObject.Find("EyeC_P").transform.childCount - 1; i++)
        { Destroy(GameObject.Find("EyeC_P").transform.GetChild(i).gameObject); }
        GameManager.Instance.Create_One = false;
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Eye texture spawn under EyeTx_P, landing at (-0.64, 3.07).
    /// </summary>
    public void Click_Eye_Texture(int t)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 pos = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z);

        if (!GameManager.Instance.Create_One)
        {
            GameObject PP = Instantiate(EyeTexture[t - 1], pos, Quaternion.identity);
            PP.transform.DOJump(new Vector3(-0.64f, 3.07f, -1), 2, 1, 0.3f).OnStepComplete(Do_False4);
            PP.transform.DORotate(new Vector3(0f, 0f, 360f), 0.3f, RotateMode.WorldAxisAdd);
            PP.transform.SetParent(GameObject.Find("EyeTx_P").transform);
            GameManager.Instance.Create_One = true;
            PP.transform.DOScale(new Vector3(1f, 1f, 0f), 0.3f).SetEase(Ease.Linear);
            GameObject.Find("Click_Sound2").GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Keeps only the newest eye texture, then reopens spawning.
    /// </summary>
    void Do_False4()
    {
        for (int i = 0; i < GameObject.Find("EyeTx_P").transform.childCount - 1; i++)
        { Destroy(GameObject.Find("EyeTx_P").transform.GetChild(i).gameObject); }
        GameManager.Instance.Create_One = false;
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Eye top spawn under EyeTop_P, landing at (-0.64, 3.04).
    /// </summary>
    public void Click_Eye_Top(int T)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 pos = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z);

        if (!GameManager.Instance.Create_One)
        {
            GameObject PP = Instantiate(EyeTop[T - 1], pos, Quaternion.identity);
            PP.transform.DOJump(new Vector3(-0.64f, 3.04f, -1), 2, 1, 0.3f).OnStepComplete(Do_False5);
            PP.transform.DORotate(new Vector3(0f, 0f, 360f), 0.3f, RotateMode.WorldAxisAdd);
            PP.transform.SetParent(GameObject.Find("EyeTop_P").transform);
            GameManager.Instance.Create_One = true;
            PP.transform.DOScale(new Vector3(1f, 1f, 0f), 0.3f).SetEase(Ease.Linear);
            GameObject.Find("Click_Sound2").GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Keeps only the newest eye top, then reopens spawning.
    /// </summary>
    void Do_False5()
    {
        for (int i = 0; i < GameObject.Find("EyeTop_P").transform.childCount - 1; i++)
        { Destroy(GameObject.Find("EyeTop_P").transform.GetChild(i).gameObject); }
        GameManager.Instance.Create_One = false;
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Lash spawn. The parent is the scene object found by the name "EyeLashes", not the EyeLashes
    /// prefab array.
    /// </summary>
    public void Click_Eye_Lashes(int La)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 pos = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z);

        if (!GameManager.Instance.Create_One)
        {
            GameObject PP = Instantiate(EyeLashes[La - 1], pos, Quaternion.identity);
            PP.transform.DOJump(new Vector3(-0.52f, 2.65f, -1), 2, 1, 0.3f).OnStepComplete(Do_False6);
            PP.transform.DORotate(new Vector3(0f, 0f, 360f), 0.3f, RotateMode.WorldAxisAdd);
            // The lash prefab lands at (-0.52, 2.65) and is parented to that scene object.
            PP.transform.SetParent(GameObject.Find("EyeLashes").transform);
            GameManager.Instance.Create_One = true;
            PP.transform.DOScale(new Vector3(1f, 1f, 0f), 0.3f).SetEase(Ease.Linear);
            GameObject.Find("Click_Sound2").GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Keeps only the newest lashes. The flag is cleared after the effects here, which has the same
    /// result within this single call.
    /// </summary>
    void Do_False6()
    {
        for (int i = 0; i < GameObject.Find("EyeLashes").transform.childCount - 1; i++)
        { Destroy(GameObject.Find("EyeLashes").transform.GetChild(i).gameObject); }
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
        GameManager.Instance.Create_One = false;
    }
    /// <summary>
    /// Plays the click and shows the banner, then waits 0.5 s so the sound can start before build
    /// index 0 loads.
    /// </summary>
    IEnumerator Home1()
    {
        GameObject.Find("Click_Sound").GetComponent<AudioSource>().Play();
        AdsHandler.Instance.ShowBanner();

        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// Destroys the first child of each overlay parent that has one, then sets the lip sprite to
    /// Lipsclor[1], the second entry, so that array needs at least two sprites.
    /// </summary>
    void Reset()
    {
        if (GameObject.Find("Texture_Parent").transform.childCount > 0) { Destroy(GameObject.Find("Texture_Parent").transform.GetChild(0).gameObject); }
        if (GameObject.Find("EyeLashes").transform.childCount > 0) { Destroy(GameObject.Find("EyeLashes").transform.GetChild(0).gameObject); }
        if (GameObject.Find("EyeTop_P").transform.childCount > 0) { Destroy(GameObject.Find("EyeTop_P").transform.GetChild(0).gameObject); }
        if (GameObject.Find("EyeTx_P").transform.childCount > 0) { Destroy(GameObject.Find("EyeTx_P").transform.GetChild(0).gameObject); }
        if (GameObject.Find("EyeC_P").transform.childCount > 0) { Destroy(GameObject.Find("EyeC_P").transform.GetChild(0).gameObject); }
        if (GameObject.Find("BlTexture_P").transform.childCount > 0) { Destroy(GameObject.Find("BlTexture_P").transform.GetChild(0).gameObject); }
        if (GameObject.Find("Texture_Parent").transform.childCount > 0) { Destroy(GameObject.Find("Texture_Parent").transform.GetChild(0).gameObject); }
        if (GameObject.Find("Patterns_Parent").transform.childCount > 0) { Destroy(GameObject.Find("Patterns_Parent").transform.GetChild(0).gameObject); }
        if (GameObject.Find("BlPatterns_P").transform.childCount > 0) { Destroy(GameObject.Find("BlPatterns_P").transform.GetChild(0).gameObject); }
        Lip.GetComponent<SpriteRenderer>().sprite = Lipsclor[1];
    }
    /// <summary>
    /// Polls the shared flags every frame and finishes a stick pass once its condition is met.
    /// </summary>
    void Update()
    {
        // Both cheeks done: the Drag is removed and the stick is parked. Only Blu2 is cleared,
        // which is enough to stop this branch from running again, while Blu1 stays true until the
        // next Click_Blushon.
        if (GameManager.Instance.Blu1  && GameManager.Instance.Blu2)
        {
            Destroy(B_Stick.GetComponent<Drag>());
            B_Stick.transform.DOMove(new Vector3(6.55f, 1.02f, -1), 0.2f).SetEase(Ease.Linear);
            GameManager.Instance.Blu2 = false;
            GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
            GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
        }
        // A lip pass ends when Lips_Colored turns false. Lips must be at least 1 by then, meaning
        // a lipstick was picked, since Lipsclor[Lips - 1] is read.
        if (!GameManager.Instance.Lips_Colored)
        {
            GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
            GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
            GameObject.Find("Lips2").GetComponent<SpriteRenderer>().sprite = Lipsclor[Lips-1];
            Destroy(Lipstick.GetComponent<Drag>());
            // Slides the stick off to x = 7, keeping its height, instead of the 6.55 parking spot.
            Lipstick.transform.DOMove(new Vector3(7f, Lipstick.transform.position.y, -1), 0.3f).SetEase(Ease.Linear);
            // Setting the flag back to true makes this branch run once per pass.
            GameManager.Instance.Lips_Colored = true;
        }
    }
    /// <summary>
    /// Resets Count and gives every child of Masks the same sorting order. It also turns its
    /// BoxCollider back on so the masks can be hit again.
    /// </summary>
    void ResetMaskOrder(int order)
    {
        GameManager.Instance.Count = 0;
        for (int i = 0; i < GameObject.Find("Masks").transform.childCount; i++)
        {
            GameObject.Find("Masks").transform.GetChild(i).gameObject.GetComponent<Renderer>().sortingOrder = order;
            GameObject.Find("Masks").transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }
}
