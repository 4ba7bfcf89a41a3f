/*
 * Counts lip objects entering this trigger through a shared counter on GameManager, and reveals
 * the whole mask once that counter reaches 91.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Lips_Trigger : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        // Each counted lip is brought forward to sorting order 9 and has its collider disabled, so
        // it cannot enter again and be counted twice. For example, at 90 one more lip makes the
        // count 91, and the next lip takes the branch below.
        if (GameManager.Instance.Count < 91 && other.transform.tag == "Lips") {
            other.gameObject.GetComponent<Renderer>().sortingOrder = 9;
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            GameManager.Instance.Count++;
        } else if(GameManager.Instance.Count >= 91 && other.transform.tag == "Lips") {
            // From 91 on, every child of Masks is raised to sorting order 9 and the lips are
            // marked as no longer being coloured.
            for (int a = 0; a < GameObject.Find("Masks").transform.childCount; a++) {
                GameObject.Find("Masks").transform.GetChild(a).gameObject.GetComponent<Renderer>().sortingOrder = 9;
            }         
            GameManager.Instance.Lips_Colored = false;
        }
    } 
}
