/*
 * Shows and sells special levels for the hero chosen in GameManager.idplayer. SetInfo looks up the
 * next level's price in DataController.priceUpgradeSpecial by the hero's current level and shows
 * it. OnclickUpgrade pays that price from GameManager.totalPoint, raises the level and the four
 * stat bonuses, then calls SetInfo again. While the tutorial is at step 3, Start puts a tutorial
 * pointer on the upgrade button, and the upgrade and close handlers carry the tutorial on at step
 * 4.
 */
using UnityEngine;

/// <summary>
/// Special upgrade panel of the selected hero: points buy the next special level along
/// priceUpgradeSpecial, where a price of 0 marks the top level.
/// </summary>
public class SystemSpecialController : MonoBehaviour {

	public GameObject menuShopCon;
	public tk2dTextMesh textMeshLevel;
	public tk2dTextMesh textMeshPrice;
	public Transform btnUpgrade;
	public Transform btnClose;
	GameObject tu;

	void Start () {
		SetInfo ();
		if (GameManager.Tutorial == 3) {
			tu = Instantiate (Resources.Load ("Tutorial")) as GameObject;
			tu.transform.parent = transform;
			tu.transform.position = new Vector3 (btnUpgrade.position.x, btnUpgrade.position.y, -2f);
			tu.GetComponent<TutorialController> ()._target = gameObject;
		}
	}

	void SetInfo () {
		int id = GameManager.idplayer;
		int price = DataController.priceUpgradeSpecial [id] [GameManager.levelSpecialHr [id]];
		textMeshLevel.text = "Lv " + GameManager.levelSpecialHr [id].ToString ();
		textMeshLevel.Commit ();
		textMeshPrice.text = price == 0 ? "Max" : price.ToString ();
		textMeshPrice.Commit ();
	}

	public void OnclickUpgrade () {
		int id = GameManager.idplayer;
		int price = DataController.priceUpgradeSpecial [id] [GameManager.levelSpecialHr [id]];
		// A price of 0 is the top level, so nothing is bought, though the tutorial check below
		// still runs.
		if (price != 0) {
			if (GameManager.totalPoint >= price) {
				AudioController.Instance.SoundButtonAll2 ();
				GameManager.totalPoint -= price;
				// The price is paid before the level rises, so the SetInfo call below shows the
				// price of the following level; 500 points against a price of 300 leave 200.
				GameManager.levelSpecialHr [id]++;
				// The bonuses that the info panels add to each stat grow by the hero's per-level steps.
				GameManager.IncreaseSpecial [0] += (int)DataController.IncreaseHPHr [id];
				GameManager.IncreaseSpecial [1] += DataController.IncreaseATKHr [id];
				GameManager.IncreaseSpecial [2] += DataController.IncreaseDefHr [id];
				GameManager.IncreaseSpecial [3] += 1;
				SetInfo ();
			} else {
				AudioController.Instance.SoundButtonAll ();
				menuShopCon.GetComponent<MenuShopController> ().ChangeColortextPoint ();
			}
		}
		if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 10) {
			tu.transform.parent = btnClose;
			tu.transform.localPosition = Vector3.zero;
		}
	}

	public void OnclickClose () {
		AudioController.Instance.SoundButtonClose ();
		if (GameManager.Tutorial == 4) {
			menuShopCon.GetComponent<MenuShopController> ().tutorial1 ();
		}
		Destroy (gameObject);
	}
}
