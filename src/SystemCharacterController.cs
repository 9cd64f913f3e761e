/*
 * Runs the hero's character popup: Start fills the info display, shows the start button only when
 * opened from a map, and may place a tutorial hand. The exp and skill buttons build those panels,
 * hand them this popup and the shop, and parent them beside it. Close refreshes the shop's
 * character info when opened from the shop, then destroys the popup; checkCoin and checkGem pass
 * on to whichever screen opened it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Character panel of the selected hero, opened from the shop (typeBoard 0, menuShopcon) or from a
/// map stage (typeBoard 1, selectMapcon, with a start button).
/// </summary>
public class SystemCharacterController : MonoBehaviour {

	public int typeBoard;
	public GameObject menuShopcon;
	public GameObject selectMapcon;
	public GameObject btnStart;
	public Transform btnExp;
	public Transform btnSkill;
	public Transform btnClose;
	GameObject tu;

	void Start () {
		SetInfoCharacterA ();
		btnStart.SetActive (typeBoard == 1);
		// Tutorial steps 0 and 4 point the hand at start from a map; step 1 points it at exp from
		// the shop.
		if (typeBoard == 1 && (GameManager.Tutorial == 0 || GameManager.Tutorial == 4)) {
			ShowHand (btnStart.transform);
		} else if (typeBoard == 0 && GameManager.Tutorial == 1) {
			ShowHand (btnExp);
		}
	}

	void ShowHand (Transform btn) {
		// At most one hand at a time: the old one is destroyed before the next is made.
		if (tu != null)
			Destroy (tu);
		tu = Instantiate (Resources.Load ("Tutorial")) as GameObject;
		// Parented to the popup, so the hand goes when the popup is destroyed.
		tu.transform.parent = transform;
		tu.transform.position = new Vector3 (btn.position.x, btn.position.y, -2f);
		tu.GetComponent<TutorialController> ()._target = gameObject;
	}

	public void tutorial3 () {
		ShowHand (btnSkill);
	}

	public void ShowTutoClose () {
		ShowHand (btnClose);
		GameManager.TutorialNoSave = 11;
	}

	public void SetInfoCharacterA () {
		GetComponent<InfoCharacterController> ().SetInfoCharacter (GameManager.idplayer);
	}

	/// <summary>
	/// Flashes the figure on the screen beneath: the map's when opened from it, else the shop's.
	/// </summary>
	public void checkCoin () {
		if (typeBoard == 1) {
			selectMapcon.GetComponent<SelectMapController> ().ChangeColortextCoin ();
		} else {
			menuShopcon.GetComponent<MenuShopController> ().ChangeColortextCoin ();
		}
	}

	public void checkGem () {
		if (typeBoard == 1) {
			selectMapcon.GetComponent<SelectMapController> ().ChangeColortextGem ();
		} else {
			menuShopcon.GetComponent<MenuShopController> ().ChangeColortextGem ();
		}
	}

	public void OnclickUpgradeExp () {
		AudioController.Instance.SoundButtonAll ();
		GameObject exp = Instantiate (Resources.Load ("LowerMenuShop/exp")) as GameObject;
		// Set right after Instantiate, before the panel's Start runs, so it starts out with the
		// hero and this popup.
		exp.GetComponent<UpgradeExpController> ().idC = GameManager.idplayer;
		exp.GetComponent<UpgradeExpController> ().stCharac = gameObject;
		OpenPanel (exp);
	}

	public void OnclickUpgradeSkill () {
		AudioController.Instance.SoundButtonAll ();
		GameObject skill = Instantiate (Resources.Load ("LowerMenuShop/1")) as GameObject;
		skill.GetComponent<UpgradeSkillController> ().idCha = GameManager.idplayer;
		skill.GetComponent<UpgradeSkillController> ().stCharac = gameObject;
		skill.GetComponent<UpgradeSkillController> ().menuShopcon = menuShopcon;
		OpenPanel (skill);
	}

	void OpenPanel (GameObject panel) {
		// The panel becomes a sibling of this popup, at its parent's origin.
		panel.transform.parent = transform.parent;
		panel.transform.localPosition = Vector3.zero;
		// The panel opened takes the tutorial over from this one.
		if (tu != null)
			Destroy (tu);
	}

	public void OnclickStartGame () {
		AudioController.Instance.SoundButtonAll ();
		SceneManager.LoadScene ("LoadingGamePlay");
	}

	public void OnclickClose () {
		AudioController.Instance.SoundButtonClose ();
		// At tutorial step 3 the shop's tutorial4 takes over, but only when a shop was given.
		if (GameManager.Tutorial == 3 && menuShopcon != null) {
			menuShopcon.GetComponent<MenuShopController> ().tutorial4 ();
		}
		// When opened from the shop, the shop's character info is refreshed before this popup
		// goes.
		if (typeBoard == 0) {
			menuShopcon.GetComponent<MenuShopController> ().SetInfoChar ();
		}
		Destroy (gameObject);
	}
}
