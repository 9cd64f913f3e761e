using UnityEngine;

/// <summary>
/// Shop panel: id picks the tab (0 coins, 1 gems, 2 packages), and each buy button's index picks the
/// tab's product.
/// </summary>
public class SystemShopController : MonoBehaviour {

	public int id;
	public GameObject[] tabs;
	string[][] products = {
		new string[]{InappController.coin_6000, InappController.coin_20000, InappController.coin_30000},
		new string[]{InappController.gem_60, InappController.gem_200},
		new string[]{InappController.mPackage, InappController.gPackage}
	};

	void Start () {
		for (int i = 0; i < tabs.Length; i++) {
			tabs [i].SetActive (i == id);
		}
	}

	void OnclickBuy (tk2dUIItem uiitem) {
		AudioController.Instance.SoundButtonAll2 ();
		int index = uiitem.gameObject.GetComponent<IndexController> ().index;
		InappController.Buy (products [id] [index]);
	}

	void OnclickClose () {
		AudioController.Instance.SoundButtonClose ();
		Destroy (gameObject);
	}
}
