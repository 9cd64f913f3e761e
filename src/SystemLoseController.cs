using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lose popup: replay the stage, or go home through the loading screen to the hero shop.
/// </summary>
public class SystemLoseController : MonoBehaviour {

	public int crrStg;

	void Start () {
		AudioController.Instance.SoundLose ();
	}

	void OnclickReplay () {
		AudioController.Instance.SoundButtonAll ();
		GameManager.stage = crrStg;
		SceneManager.LoadScene ("LoadingGamePlay");
	}

	void OnclickHome () {
		AudioController.Instance.SoundButtonAll ();
		SceneManager.LoadScene ("LoadingShop");
	}
}
