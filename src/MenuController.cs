/*
 * Runs the title menu. The logo scales in and tap-to-start blinks. After any completion, the
 * background Spine animation is reset into a looping one. Both click handlers load LoadingShop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class MenuController : MonoBehaviour {

	public BoxCollider boxComplete;
	public GameObject taptostart;
	public GameObject Logo;
	public Spine.Unity.SkeletonAnimation bgSpine;

	void OnclickPlay (){
		AudioController.Instance.SoundButtonAll ();
		SceneManager.LoadScene ("LoadingShop");
	}

	void Start(){
		Logo.transform.DOScale (new Vector3 (1,1,1), 0.25f).SetEase (Ease.OutSine);
		bgSpine.state.Complete += new Spine.AnimationState.CompleteDelegate (CompleteBGMenu);
		StartCoroutine (NhapNhay ());
	}

	/// <summary>
	/// Runs every time a Spine animation completes, including each pass of the looping one it sets.
	/// The skeleton is returned to its setup pose and "putong" is restarted on track 0.
	/// </summary>
	void CompleteBGMenu(Spine.AnimationState state, int trackIndex, int loopCount){
		bgSpine.skeleton.SetToSetupPose ();
		bgSpine.state.SetAnimation (0, "putong", true);
	}

	/// <summary>
	/// Unlike OnclickPlay, the scene load waits 0.2 s after the button sound is played.
	/// </summary>
	void OnclickStart(){
		AudioController.Instance.SoundButtonAll ();
		Invoke ("Loadscene", 0.2f);
	}

	void Loadscene(){
		SceneManager.LoadScene ("LoadingShop");
	}

	/// <summary>
	/// One blink: the text shows for 0.25 s and is then hidden. Alo starts the next blink 0.2 s
	/// later, so the cycle repeats for as long as the object lives.
	/// </summary>
	IEnumerator NhapNhay(){
		taptostart.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 1f);
		yield return new WaitForSeconds (0.25f);
		taptostart.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0f);
		Invoke ("Alo", 0.2f);
	}

	void Alo(){
		StartCoroutine (NhapNhay ());
	}
}
