using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Win popup: the stars won, the three marks of GameManager.complete, and the gems of a first clear;
/// replay and home as on the lose popup.
/// </summary>
public class SystemWinController : SystemLoseController {

	public int numberStars;
	public GameObject[] Stars;
	public GameObject[] complete;
	public tk2dTextMesh textMeshGem;

	void Start () {
		AudioController.Instance.SoundWin ();
		for (int i = 0; i < Stars.Length; i++) {
			Stars [i].SetActive (i < numberStars);
			complete [i].SetActive (GameManager.complete [i] == 1);
		}
	}

	/// <summary>
	/// A first clear gives one gem for each star won.
	/// </summary>
	public void BonusDiamond (bool isFirstTime) {
		int gem = 0;
		if (isFirstTime) {
			gem = numberStars;
			GameManager.totalGem += gem;
		}
		textMeshGem.text = "+" + gem.ToString ();
		textMeshGem.Commit ();
	}

	/// <summary>
	/// The win has already moved GameManager.stage on; after the last stage there is no next one.
	/// </summary>
	void OnclickNext () {
		AudioController.Instance.SoundButtonAll ();
		if (GameManager.stage < 42) {
			SceneManager.LoadScene ("LoadingGamePlay");
		} else {
			SceneManager.LoadScene ("LoadingShop");
		}
	}
}
