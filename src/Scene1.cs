using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Scene1 : MonoBehaviour {

    /// <summary>
    /// one is the product: 1 blush, 2 eye make-up, 3 lipstick. Each is made in the kitchen, scene 3.
    /// </summary>
    public void Select_One(int one)
    {
        GameManager.Instance.Slect_One = one;
        StartCoroutine ("Load_Scene", 3);
    }

    // 化妆: the make-up scene
    void Make_Up()
    {
        StartCoroutine ("Load_Scene", 6);
    }

    IEnumerator Load_Scene(int scene)
    {
        GameObject.Find ("Click_Sound").GetComponent<AudioSource> ().Play ();
        // The 0.5 s wait lets the click sound be heard before the scene changes.
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene (scene);
    }
}
