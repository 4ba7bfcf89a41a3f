/*
 * Shows the result screen: the chosen product sprite jumps into place, and three buttons pulse and
 * jump in. Each button coroutine plays a click and, after 0.5 s, loads a scene or opens a store
 * page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Scene4 : MonoBehaviour {
	 public GameObject Color1;
	 public Sprite[] Blushon;
	 public Sprite[] EyeMake_Up;
	 public GameObject Replay;
	 public GameObject Home;
	 public GameObject Rate;
	void Start () {
		// MyColor is 1-based, so index MyColor-1 is used. Slect_One 1 uses Blushon and saves
		// Scene1=1, and 2 uses EyeMake_Up and saves Scene2=1. Any other value keeps Color1's
		// current sprite.
		if (GameManager.Instance.Slect_One == 1) {
			Color1.GetComponent<SpriteRenderer> ().sprite = Blushon [GameManager.Instance.MyColor - 1];
			PlayerPrefs.SetInt ("Scene1", 1);
		}
		if (GameManager.Instance.Slect_One == 2) {
			Color1.GetComponent<SpriteRenderer> ().sprite = EyeMake_Up [GameManager.Instance.MyColor - 1];
			PlayerPrefs.SetInt ("Scene2", 1);
		}
		Color1.transform.DOJump (new Vector3(0, -0.33f, 0), 2, 1, 1f, false).SetDelay (0.3f);
		Replay.transform.DOScale (new Vector3 (0.9f, 0.9f, 0f), 0.7f).SetEase (Ease.OutBack).SetLoops (-1, LoopType.Yoyo);
		Home.transform.DOScale (new Vector3 (0.9f, 0.9f, 0f), 0.6f).SetEase (Ease.InBounce).SetLoops (-1, LoopType.Yoyo);
		Rate.transform.DOScale (new Vector3 (0.9f, 0.9f, 0f), 0.5f).SetEase (Ease.Linear).SetLoops (-1, LoopType.Yoyo);
		GameObject.Find ("Clapping_S").GetComponent<AudioSource> ().Play ();
		AdsHandler.Instance.ShowUnityAd ();
		StartCoroutine ("Call_Btn");
	}
	/// <summary>
	/// After 0.5 s the buttons jump in 0.3 s apart, in the order Replay, Home, Rate.
	/// </summary>
	IEnumerator Call_Btn() {
		yield return new WaitForSeconds (0.5f);	
		Replay.transform.DOJump (new Vector3(-1.86f, 3.32f, 0), 2, 1, 1f, false);
		yield return new WaitForSeconds (0.3f);
		Home.transform.DOJump (new Vector3(0f, 3.323f, 0), 2, 1, 1f, false);
		yield return new WaitForSeconds (0.3f);
		Rate.transform.DOJump (new Vector3(1.74f, 3.32f, 0), 2, 1, 1f, false);
	}
	/// <summary>
	/// Replay1 loads scene index 1 and Home1 loads index 0, each after a 0.5 s wait for the click
	/// sound.
	/// </summary>
	IEnumerator Replay1() {
		GameObject.Find ("Click_Sound").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);	
		SceneManager.LoadScene (1);
	}
	IEnumerator Home1() {
		GameObject.Find ("Click_Sound").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);	
		SceneManager.LoadScene (0);
	}
	IEnumerator Rate1() {
		GameObject.Find ("Click_Sound").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);	
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.bellelix.candy.makeup");
	}
	void Update () {
		
	}
}
