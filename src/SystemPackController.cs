/*
 * Pack offer popup spawned by SelectMapController.OnclickPack. idPack picks the frame sprite and
 * the product that Buy requests. After the request it refreshes the map's pack buttons through
 * selectMapCon and closes itself.
 */
using UnityEngine;

public class SystemPackController : MonoBehaviour {
    public int idPack;
    /// <summary>
    /// Indexed by idPack 0 to 2, the same order as btnPack in SelectMapController.
    /// </summary>
    private string[] namePack = new string[]{"pack3","pack4","pack5"};
    public GameObject selectMapCon;
    public tk2dSprite spriteFrame;
	// Use this for initialization
	void Start () {
        spriteFrame.SetSprite(namePack[idPack]);
	}
	
    void OnclickBuyPack () {
			AudioController.Instance.SoundButtonAll2 ();
        switch (idPack) {
            case 0:
                    InappController.Buy("com.privirex.superhero.armor.wildfire");
                break;
            case 1:
                    InappController.Buy("com.privirex.superhero.armor.dazzler");
                break;
            case 2:
                    InappController.Buy("com.privirex.superhero.armor.aqua");
                break;
        }
        // The pack buttons are refreshed right after the request, then the popup closes.
        selectMapCon.GetComponent<SelectMapController>().SetBtnBack();
        Destroy(gameObject);
    }
    void OnClickRestore () {
			AudioController.Instance.SoundButtonClose ();
        InappController.RestorePurchases();
    }
    void OnclickClosePack () {
			AudioController.Instance.SoundButtonClose ();
        Destroy(gameObject);
    }
}
