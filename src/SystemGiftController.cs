using UnityEngine;

/// <summary>
/// Gift video popup: picks the reward (BonusGift 0 gives 500 coins, 1 gives 7 gems), which the ad's
/// listener grants once the video is watched.
/// </summary>
public class SystemGiftController : MonoBehaviour {

	public tk2dSprite spriteBonus;
	public tk2dTextMesh textMeshBonus;

	void Start () {
		GameManager.BonusGift = Random.Range (0, 2);
		if (GameManager.BonusGift == 0) {
			spriteBonus.SetSprite ("coin");
			textMeshBonus.text = "500";
		} else {
			spriteBonus.SetSprite ("gem");
			textMeshBonus.text = "7";
		}
		textMeshBonus.Commit ();
	}

	void OnclickWatch () {
		AudioController.Instance.SoundButtonAll ();
		AdsVideoController.ShowAds ();
		Destroy (gameObject);
	}

	void OnclickClose () {
		AudioController.Instance.SoundButtonClose ();
		Destroy (gameObject);
	}
}
