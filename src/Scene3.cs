/*
 * Runs a step-by-step candy-mixing scene. Coroutines tween props in and out with DOTween and play
 * sounds and particles. Each step hands off by moving the next prop into view or by enabling the
 * next tk2d button. Select_Candy stores the chosen 1-based color in GameManager and sets every
 * color-dependent sprite from the parallel arrays at that index minus one. Mix_It and Mix_Final
 * start true; when one is set false, Update cross-fades a layer in and fades a parent's children
 * out, frame by frame, until the layer is opaque. Click_Next then picks the next scene from
 * GameManager.Slect_One.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Scene3 : MonoBehaviour {
	 public GameObject Jug;
	 public GameObject Oil;
	 public GameObject Bg1;
	 public GameObject Panel;
	 public GameObject[] Candies;
	 public GameObject Myobj;
	 public GameObject Cap;
	 /// <summary>
	 /// False only while the blender cross-fade runs: Mix_Candy clears it, and Update sets it back
	 /// once Layer1 is fully opaque.
	 /// </summary>
	 public bool Mix_It;
	 public GameObject Indi;
	 public GameObject Jug2;
	 public Sprite[] MySp;
	 public Sprite[] Powder;
	 public GameObject Powder_Bowl;
	 public Color[] Mycolor;
	 /// <summary>
	 /// Set from Particle_Powder in Select_Candy; writing startColor through this module changes
	 /// that particle system's start color.
	 /// </summary>
	 public ParticleSystem.MainModule Mypart;
	 public Sprite[] FinalLayer;
	 /// <summary>
	 /// Works like Mix_It, but for the final layer: Rotate_Cbox clears it and Update sets it again
	 /// once FLayer is opaque.
	 /// </summary>
	 public bool Mix_Final;
	 public GameObject Cbox;
	 public Sprite[] Crown;
	 public GameObject Next;
	 public Sprite[] LipStick;
	 public Sprite Bowl;
	void Start () {
		// Both flags start true so that Update does no fading until a mixing step clears one.
		Mix_It = true;
		Mix_Final = true;
		Jug.transform.DOMove (new Vector3 (1.91f, 2.06f, 0), 0.5f).SetEase (Ease.Linear).SetDelay (0.4f);
		Indi.transform.DOScale (new Vector3 (0.8f, 0.8f, 0f), 0.5f).SetEase (Ease.OutBack).SetLoops (-1, LoopType.Yoyo);
	   Next.transform.DOScale (new Vector3 (1.4f, 1.4f, 0f), 0.4f).SetEase (Ease.OutBounce).SetLoops (-1, LoopType.Yoyo);
		AdsHandler.Instance.ShowChartbost ();
	}
	void Update () {
		if (Input.GetKey (KeyCode.Escape)) {
			SceneManager.LoadScene (2);
		}
		if (!Mix_It) {
			// Each frame adds 0.01 alpha to Layer1 and takes 0.01 from every child of Parent. From
			// alpha 0 the blend ends after about 100 frames, so its duration depends on frame
			// rate.
			if (GameObject.Find ("Layer1").transform.GetComponent<tk2dSprite> ().color.a < 1) {
				GameObject.Find ("Layer1").transform.GetComponent<tk2dSprite> ().color = new Vector4 (1, 1, 1, GameObject.Find ("Layer1").transform.GetComponent<tk2dSprite> ().color.a + 0.01f);
				for (int i = 0; i < GameObject.Find("Parent").transform.childCount; i++) {
					GameObject.Find ("Parent").transform.GetChild (i).gameObject.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, GameObject.Find ("Parent").transform.GetChild (i).gameObject.GetComponent<SpriteRenderer> ().color.a - 0.01f);
				}
				// Checked right after the increment, so the first opaque frame restores Mix_It and
				// starts Stop_Anim just once.
				if (GameObject.Find ("Layer1").transform.GetComponent<tk2dSprite> ().color.a >= 1) {
					Mix_It = true;
					StartCoroutine ("Stop_Anim");
				}
			}
		}
		if (!Mix_Final) {
			// Half the blender's step: 0.005 per frame, about 200 frames from alpha 0. It applies
			// to FLayer and to the children of C_Parent, which are the items reparented in
			// Rotate_Cbox.
			if (GameObject.Find ("FLayer").transform.GetComponent<SpriteRenderer> ().color.a < 1) {
				GameObject.Find ("FLayer").transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, GameObject.Find ("FLayer").transform.GetComponent<SpriteRenderer> ().color.a + 0.005f);
				for (int i = 0; i < GameObject.Find("C_Parent").transform.childCount; i++) {
					GameObject.Find ("C_Parent").transform.GetChild (i).gameObject.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, GameObject.Find ("C_Parent").transform.GetChild (i).gameObject.GetComponent<SpriteRenderer> ().color.a - 0.005f);
				}
				// Setting Mix_Final here ends the fade, so the particles, the clapping and the
				// move of Next onto the screen happen once.
				if (GameObject.Find ("FLayer").transform.GetComponent<SpriteRenderer> ().color.a >= 1 && !Mix_Final) {
					GameObject.Find ("Particle_1").GetComponent<ParticleSystem> ().Play ();
					GameObject.Find ("Clapping_S").GetComponent<AudioSource> ().Play ();
					Mix_Final = true;
					Next.transform.DOMove (new Vector3 (2.15f, 3.28f, 0f), 0.5f).SetEase (Ease.Linear);
				}
			}
		}
	}
	/// <summary>
	/// can is 1-based, and index can-1 is used in Mycolor, Powder, FinalLayer, MySp, Crown,
	/// LipStick and later Candies; can=2 picks element 1 of each. A value of 0, or one past any
	/// array's length, throws an index exception.
	/// </summary>
	public void Select_Candy(int can) {
		GameManager.Instance.MyColor = can;
		Mypart = GameObject.Find ("Particle_Powder").GetComponent<ParticleSystem> ().main;
		Mypart.startColor = new ParticleSystem.MinMaxGradient (Mycolor [GameManager.Instance.MyColor - 1]);
		Powder_Bowl.GetComponent<SpriteRenderer> ().sprite = Powder [GameManager.Instance.MyColor - 1];
		GameObject.Find ("FLayer").GetComponent<SpriteRenderer> ().sprite = FinalLayer [GameManager.Instance.MyColor - 1];
		GameObject.Find ("Clr").GetComponent<SpriteRenderer> ().sprite = MySp [GameManager.Instance.MyColor - 1];
		GameObject.Find ("Click_Sound").GetComponent<AudioSource> ().Play ();
		// When Slect_One is 3, the box shows the Bowl sprite and Crow1 to Crow4 take LipStick
		// sprites; otherwise they take Crown sprites.
		if (GameManager.Instance.Slect_One == 3) {
			Cbox.GetComponent<SpriteRenderer>().sprite = Bowl;
			for (int i = 1; i < 5; i++) {
				GameObject.Find ("Crow" + i).GetComponent<SpriteRenderer> ().sprite = LipStick [GameManager.Instance.MyColor - 1];
			}

		} else {
			for (int i = 1; i < 5; i++) {
				GameObject.Find ("Crow" + i).GetComponent<SpriteRenderer> ().sprite = Crown [GameManager.Instance.MyColor - 1];
			}
		}
		// Hides the panel that Click_fire_Btn showed, then starts Create.
		Panel.SetActive (false);
		StartCoroutine ("Create");
	}
	/// <summary>
	/// Opens the cap and drops five copies of the chosen candy prefab, 0.3 s apart, under Parent,
	/// where Update later fades them out. It then closes the cap and enables the On1 button.
	/// </summary>
	IEnumerator Create() {
		Cap.transform.DORotate(new Vector3 (0, 0, 95.97f), 0.3f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (0.3f);
		for (int i = 0; i < 5; i++) {
			Myobj = Instantiate (Candies [GameManager.Instance.MyColor-1]);
			Myobj.transform.SetParent (GameObject.Find ("Parent").transform);
			yield return new WaitForSeconds (0.3f);
		}
		GameObject.Find ("Particle_1").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("Particle_S").GetComponent<AudioSource> ().Play ();
		Indi.transform.DOMove (new Vector3 (1.32f, -0.55f, 0f), 0.2f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (0.2f);
		Cap.transform.DORotate(new Vector3 (0, 0, 0), 0.3f).SetEase (Ease.Linear);
		GameObject.Find ("On1").GetComponent<tk2dButton> ().enabled = true;
	}
	/// <summary>
	/// Clearing Mix_It starts the cross-fade in Update. Layer1 plays the color-specific
	/// Anim_&lt;MyColor&gt;, and sortingOrder 8 sets its draw order. Disabling On1 blocks a second
	/// press.
	/// </summary>
	void Mix_Candy() {
		GameObject.Find ("Blender_S").GetComponent<AudioSource> ().Play ();
		Mix_It = false;
		Indi.transform.DOMove (new Vector3 (6.32f, -0.55f, 0f), 0.2f).SetEase (Ease.Linear);
		GameObject.Find ("Layer1").GetComponent<tk2dSpriteAnimator> ().Play ("Anim_"+GameManager.Instance.MyColor);
		GameObject.Find ("Layer1").GetComponent<Renderer> ().sortingOrder = 8;
		GameObject.Find ("On1").GetComponent<tk2dButton> ().enabled = false;
	}
	/// <summary>
	/// Moves the jug into pouring position and plays its animation while Water scales up over 3 s.
	/// The 3.1 s wait lets that finish before stopping. The jug then leaves to x 7.94, and Oil
	/// comes in after 0.4 s.
	/// </summary>
	IEnumerator Rotate_Jug() {
		Jug.transform.DOMove (new Vector3(1.938297f,1.991204f,0f), 0.2f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (0.2f);
		Jug.GetComponent<tk2dSpriteAnimator> ().Play ();
		GameObject.Find ("Water_S").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.2f);
		GameObject.Find ("Water").transform.DOScale (new Vector3 (1, 1, 0), 3).SetEase (Ease.Linear);
		yield return new WaitForSeconds (3.1f);
		Jug.GetComponent<tk2dSpriteAnimator> ().Stop ();
		Jug.GetComponent<tk2dSprite> ().SetSprite ("1 1");
		GameObject.Find ("Particle_1").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("Particle_S").GetComponent<AudioSource> ().Play ();
			yield return new WaitForSeconds (0.4f);
		Jug.transform.DOMove (new Vector3(7.938297f,1.991204f,0f), 0.2f).SetEase (Ease.Linear);
		Oil.transform.DOMove (new Vector3(-1.34f,1.476328f,0f), 0.2f).SetEase (Ease.Linear).SetDelay(0.4f);
		
	}
	/// <summary>
	/// Runs the same pour sequence as Rotate_Jug, this time for Oil_L. Afterwards it enables the On
	/// button and moves Indi next to it.
	/// </summary>
	IEnumerator Rotate_Oil() {
		Oil.transform.DOMove (new Vector3(-0.7740735f,1.066519f,0f), 0.2f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (0.2f);
		Oil.GetComponent<tk2dSpriteAnimator> ().Play ();
		GameObject.Find ("Water_S").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.2f);
		GameObject.Find ("Oil_L").transform.DOScale (new Vector3 (1, 1, 0), 3).SetEase (Ease.Linear);
		yield return new WaitForSeconds (3.1f);
		Oil.GetComponent<tk2dSpriteAnimator> ().Stop ();
		Oil.GetComponent<tk2dSprite> ().SetSprite ("1");
		GameObject.Find ("Particle_1").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("Particle_S").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.4f);
		Oil.transform.DOMove (new Vector3(-6.7740736f,1.066519f,0f), 0.2f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (0.4f);
		GameObject.Find ("On").GetComponent<tk2dButton> ().enabled = true;
		Indi.transform.DOMove (new Vector3 (-0.44f, -1.16f, 0f), 0.2f).SetEase (Ease.Linear);
	}
	/// <summary>
	/// Tilts Jug2 and sprays powder. The bowl scales over 4.5 s after a 1 s delay, so the 5 s plus
	/// 0.4 s waits cover it before Jug2 leaves and Cbox moves into view.
	/// </summary>
	IEnumerator Rotate_Jug2() {
		Jug2.transform.DOMove (new Vector3(-1.52f,2.49f,0f), 0.2f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (0.2f);
		Jug2.transform.DORotate (new Vector3(0,0,-82.51f), 0.2f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (0.2f);
		GameObject.Find ("Particle_Powder").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("Powder_S").GetComponent<AudioSource> ().Play ();
		Powder_Bowl.transform.DOScale (new Vector3 (1, 1, 0), 4.5f).SetEase (Ease.Linear).SetDelay(1f);
		yield return new WaitForSeconds (5f);
		yield return new WaitForSeconds (0.4f);
		GameObject.Find ("Particle_1").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("Particle_S").GetComponent<AudioSource> ().Play ();
		Jug2.transform.DOMove (new Vector3(-6.7740736f,1.066519f,0f), 0.2f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (0.2f);
		Cbox.transform.DOMove (new Vector3(-2.26f,2.47f,0f), 0.2f).SetEase (Ease.Linear);
	}
	/// <summary>
	/// Tips the box, and after 3 s reparents Crow1 to Crow4 under C_Parent so that Update's final
	/// fade acts on them. Clearing Mix_Final comes last and starts that fade.
	/// </summary>
	IEnumerator Rotate_Cbox() {
		Cbox.transform.DOMove (new Vector3(-1.58f,3.83f,0f), 0.2f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (0.2f);
		Cbox.transform.DORotate (new Vector3(0,0,-94.43f), 1f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (3f);
		for (int i = 1; i < 5; i++) {
			GameObject.Find ("Crow" + i).transform.SetParent (GameObject.Find ("C_Parent").transform);
		}
		Cbox.transform.DORotate (new Vector3(0,0,0), 0.5f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (0.2f);
		GameObject.Find ("Particle_1").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("Particle_S").GetComponent<AudioSource> ().Play ();
		Cbox.transform.DOMove (new Vector3(-7.58f,3.83f,0f), 0.2f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (0.3f);
		Mix_Final = false;
	}
	/// <summary>
	/// The 0.5 s wait lets the click sound play before loading. Slect_One 3 goes to scene 5, and
	/// any other value goes to scene 4.
	/// </summary>
	IEnumerator Click_Next() {
		GameObject.Find ("Click_Sound").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);	
		if (GameManager.Instance.Slect_One == 3) {
			SceneManager.LoadScene (5);
		} else {
			SceneManager.LoadScene (4);
		}
	}
	/// <summary>
	/// Started by Update once Layer1 is opaque. After 3 s it stops the blender animation and sound,
	/// then moves Blender under Scene3 before Bg1 is deactivated. It then slides Blender off and
	/// brings Jug2 in.
	/// </summary>
	IEnumerator Stop_Anim() {
		yield return new WaitForSeconds (3f);
		GameObject.Find ("Layer1").GetComponent<tk2dSpriteAnimator> ().Stop ();
		GameObject.Find ("Blender_S").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("Blender").transform.SetParent(GameObject.Find("Scene3").transform);
		yield return new WaitForSeconds (0.1f);
		Bg1.SetActive (false);
		yield return new WaitForSeconds (0.1f);
		GameObject.Find ("Blender").transform.DOMove (new Vector3 (-6.32f, 0.15f, 0), 0.7f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (0.3f);
		Jug2.transform.DOMove (new Vector3 (-2.3f, 1.78f, 0), 0.5f).SetEase (Ease.Linear);
	}
	/// <summary>
	/// Disables On, moves Indi off-screen and plays the fire. After 1 s it shows Panel for candy
	/// choice and slides Container left, then right after a 0.5 s delay.
	/// </summary>
	IEnumerator Click_fire_Btn() {
		GameObject.Find ("Click_Sound").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("Fire_S").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("On").GetComponent<tk2dButton> ().enabled = false;
		Indi.transform.DOMove (new Vector3 (6.32f, -0.55f, 0f), 0.2f).SetEase (Ease.Linear);
		GameObject.Find ("Particle_Fire").GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (1f);
		Panel.SetActive (true);
		GameObject.Find ("Particle_Smoke").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("Container").transform.DOMove (new Vector3(-7.06f, 3.829f, 0f), 0.4f).SetEase (Ease.Linear);
		GameObject.Find ("Container").transform.DOMove (new Vector3(8.970455f, 3.829f, 0f), 0.4f).SetEase (Ease.Linear).SetDelay(0.5f);
		yield return new WaitForSeconds (0.2f);
		Bg1.SetActive (true);
	}
}
