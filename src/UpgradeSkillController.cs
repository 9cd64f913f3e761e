/*
 * Panel that shows a hero's four skills and stats and buys skill levels with coins. SetAllFunction
 * redraws everything for idCha: skeleton and skill icons, fixed skill texts, level-based prices
 * and damage, and hero stats. The next and back handlers cycle idCha and call it again. SetUpSkill
 * caches the four prices that SetUpgradeSkill charges and reruns after every attempt. Purchases
 * change GameManager directly and notify stCharac if one is assigned; otherwise coin shortages go
 * to the shop menu.
 */
using UnityEngine;

public class UpgradeSkillController : MonoBehaviour {
	public int idCha;
	public GameObject stCharac;
	public GameObject menuShopcon;
	public Spine.Unity.SkeletonAnimation skeletonPlayer;
	Spine.Unity.SkeletonDataAsset SDAPlayer;

	public tk2dSprite[] iconSkill;
	public tk2dTextMesh[] textMeshNameSKill;
	public tk2dTextMesh[] textMeshlevelSkill;
	public tk2dTextMesh[] textMeshtimecoolDown;
	public tk2dTextMesh[] textmeshBaseAtk;
	public tk2dTextMesh[] textmeshBonusAtk;
	public tk2dTextMesh[] textmeshBonusAtkGreen;
	public tk2dTextMesh[] textmeshprice;
	/// <summary>
	/// Price of the next level for skills 0 to 3; these are written only by SetUpSkill and read by
	/// SetUpgradeSkill.
	/// </summary>
	int priceUpSkill1;
	int priceUpSkill2;
	int priceUpSkill3;
	int priceUpSkill4;

	public tk2dTextMesh[] InfoHr;
	public tk2dSprite nameHero;
	int HP, ATK, DEF, CRIT;
	GameObject tu;
	public Transform btnUpSkill1;
	public Transform btnClose;

	void Start () {
		SetAllFunction ();
		if (GameManager.Tutorial == 2) {
			tutorial1();
		}
	}

	/// <summary>
	/// Places the tutorial pointer on the first upgrade button, parented to this panel, with z -2.
	/// </summary>
	void tutorial1(){
		tu = Instantiate (Resources.Load ("Tutorial")) as GameObject;
		tu.transform.parent = transform;
		tu.transform.position = new Vector3 (btnUpSkill1.position.x, btnUpSkill1.position.y, -2f);
		tu.GetComponent<TutorialController> ()._target = gameObject;
	}

	void SetAllFunction(){
		LoadCharacter ();
		SetSkill ();
		SetUpSkill ();
		SetInfoCharacter ();
	}

	/// <summary>
	/// Going past 4 wraps back to 0, so five heroes are cycled; the back handler wraps from 0 to 4.
	/// </summary>
	void OnclickNextCharacter(){
		AudioController.Instance.SoundButtonAll ();
		idCha++;
		if (idCha > 4) {
			idCha= 0;
		}
		SetAllFunction ();
	}

	void OnclickBackCharater(){
		AudioController.Instance.SoundButtonAll ();
		idCha--;
		if (idCha < 0) {
			idCha= 4;
		}
		SetAllFunction ();
	}

	/// <summary>
	/// checkCharacter at the end also swaps the skill icons to the new hero's sprites.
	/// </summary>
	void LoadCharacter(){
		SDAPlayer= Resources.Load ("SkeletonPlayer/"+ idCha) as Spine.Unity.SkeletonDataAsset;
		skeletonPlayer.skeletonDataAsset = SDAPlayer;
		skeletonPlayer.skeletonDataAsset.Reset ();
		skeletonPlayer.Initialize (true);
		skeletonPlayer.state.SetAnimation (0, "animation", true);
		checkCharacter();
	}

	void OnclickUpgradeSkill(tk2dUIItem uiitem){
		int index = uiitem.gameObject.GetComponent<IndexController> ().index;
		SetUpgradeSkill (index);
	}

	/// <summary>
	/// idSk 0 to 3 selects the x, y, z or w component of levelSkill. A skill rises only while it is
	/// below 60 and below the hero's own level; for example, a level 12 hero can hold skills up to
	/// 12. If coins fall short, CheckCoin runs, and a hero at level 0 gets a native popup instead.
	/// Any other idSk changes nothing but still refreshes the prices.
	/// </summary>
	public void SetUpgradeSkill(int idSk){
		if (GameManager.levelPlayer [idCha] > 0) {
			switch (idSk) {
			case 0:
				if (GameManager.levelSkill [idCha].x < 60 && GameManager.levelSkill [idCha].x < GameManager.levelPlayer [idCha]) {
					if (GameManager.totalCoin >= priceUpSkill1) {
						AudioController.Instance.SoundButtonAll2 ();
						GameManager.levelSkill [idCha].x ++;
						GameManager.totalCoin -= priceUpSkill1;
					} else {
						CheckCoin ();
					}
				}
				break;
			case 1:
				if (GameManager.levelSkill [idCha].y < 60 && GameManager.levelSkill [idCha].y < GameManager.levelPlayer [idCha]) {
					if (GameManager.totalCoin >= priceUpSkill2) {
						AudioController.Instance.SoundButtonAll2 ();
						GameManager.levelSkill [idCha].y ++;
						GameManager.totalCoin -= priceUpSkill2;
					} else {
						CheckCoin ();
					}
				}
				break;
			case 2:
				if (GameManager.levelSkill [idCha].z < 60 && GameManager.levelSkill [idCha].z < GameManager.levelPlayer [idCha]) {
					if (GameManager.totalCoin >= priceUpSkill3) {
						AudioController.Instance.SoundButtonAll2 ();
						GameManager.levelSkill [idCha].z ++;
						GameManager.totalCoin -= priceUpSkill3;
					} else {
						CheckCoin ();
					}
				}
				break;
			case 3:
				if (GameManager.levelSkill [idCha].w < 60 && GameManager.levelSkill [idCha].w < GameManager.levelPlayer [idCha]) {
					if (GameManager.totalCoin >= priceUpSkill4) {
						AudioController.Instance.SoundButtonAll2 ();
						GameManager.levelSkill [idCha].w ++;
						GameManager.totalCoin -= priceUpSkill4;
					} else {
						CheckCoin ();
					}
				}
				break;
			}
			// Prices are recomputed from the new level, so the next click charges the updated
			// amount.
			SetUpSkill ();
			if (stCharac != null) {
				stCharac.GetComponent<SystemCharacterController> ().SetInfoCharacterA ();
			}
		} else {
			MNPopup popup = new MNPopup ("Hero locked!", "Please unlock hero first!!!");
			popup.AddAction("Ok", () => {});
			popup.AddDismissListener(() => {});
			popup.Show();
		}
		// In tutorial stage 3, step 10, the pointer moves to the close button.
		if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 10) {
			tu.transform.parent = btnClose;
			tu.transform.localPosition= Vector3.zero;
		}
	}

	/// <summary>
	/// The coin warning goes to the character system when stCharac is set, and to the shop menu's
	/// coin text otherwise.
	/// </summary>
	void CheckCoin(){
		AudioController.Instance.SoundButtonAll ();
		if (stCharac != null) {
			stCharac.GetComponent<SystemCharacterController> ().checkCoin ();
		} else {
			menuShopcon.GetComponent<MenuShopController> ().ChangeColortextCoin ();
		}
	}

	/// <summary>
	/// Writes texts that depend only on the hero, not on skill levels; every text array indexed
	/// here must be at least as long as iconSkill.
	/// </summary>
	void SetSkill(){
		for (int i = 0; i < iconSkill.Length; i++) {
			textMeshNameSKill [i].text= DataController.nameSkill[idCha][i];
			textMeshNameSKill[i].Commit();

			textmeshBaseAtk[i].text= DataController.percentSkill[idCha][i].ToString()+ "%";
			textmeshBaseAtk[i].Commit();

			textmeshBonusAtkGreen[i].text= "(+"+ DataController.IncreaseDmg[idCha][i].ToString()+ ")";
			textmeshBonusAtkGreen[i].Commit();

			textMeshtimecoolDown[i].text = "Cd : " + DataController.timeCoolDown[idCha][i].ToString() + "s";
			textMeshtimecoolDown[i].Commit();
		}
	}

	/// <summary>
	/// Each price is the base plus the increase times (level - 1), cast to int. At level 1 it
	/// equals the base; with a base of 100 and an increase of 50, level 3 costs 200. The shown
	/// damage follows the same pattern with dmgBaseSkill and IncreaseDmg.
	/// </summary>
	void SetUpSkill(){
		priceUpSkill1 = (int)((DataController.priceBaseSkill [idCha] [0]) + DataController.IncreasePrice [idCha] [0] * (GameManager.levelSkill [idCha].x - 1));
		priceUpSkill2 = (int)((DataController.priceBaseSkill [idCha] [1]) + DataController.IncreasePrice [idCha] [1] * (GameManager.levelSkill [idCha].y - 1));
		priceUpSkill3 = (int)((DataController.priceBaseSkill [idCha] [2]) + DataController.IncreasePrice [idCha] [2] * (GameManager.levelSkill [idCha].z - 1));
		priceUpSkill4 = (int)((DataController.priceBaseSkill [idCha] [3]) + DataController.IncreasePrice [idCha] [3] * (GameManager.levelSkill [idCha].w - 1));

		textMeshlevelSkill [0].text = "Lv " + GameManager.levelSkill [idCha].x.ToString ();
		textMeshlevelSkill [1].text = "Lv " + GameManager.levelSkill [idCha].y.ToString ();
		textMeshlevelSkill [2].text = "Lv " + GameManager.levelSkill [idCha].z.ToString ();
		textMeshlevelSkill [3].text = "Lv " + GameManager.levelSkill [idCha].w.ToString ();

		textmeshprice[0].text= priceUpSkill1.ToString();
		textmeshprice[1].text= priceUpSkill2.ToString();
		textmeshprice[2].text= priceUpSkill3.ToString();
		textmeshprice[3].text= priceUpSkill4.ToString();

		textmeshBonusAtk[0].text= (DataController.dmgBaseSkill[idCha][0] + (DataController.IncreaseDmg [idCha] [0] * (GameManager.levelSkill [idCha].x - 1))).ToString();
		textmeshBonusAtk[1].text= (DataController.dmgBaseSkill[idCha][1] + (DataController.IncreaseDmg [idCha] [1] * (GameManager.levelSkill [idCha].y - 1))).ToString();
		textmeshBonusAtk[2].text= (DataController.dmgBaseSkill[idCha][2] + (DataController.IncreaseDmg [idCha] [2] * (GameManager.levelSkill [idCha].z - 1))).ToString();
		textmeshBonusAtk[3].text= (DataController.dmgBaseSkill[idCha][3] + (DataController.IncreaseDmg [idCha] [3] * (GameManager.levelSkill [idCha].w - 1))).ToString();


		for (int i = 0; i < textMeshlevelSkill.Length; i++) {
			textmeshprice [i].Commit ();
			textmeshBonusAtk[i].Commit();
			textMeshlevelSkill [i].Commit ();
		}
	}

	void checkCharacter(){
		for (int i = 0; i < iconSkill.Length; i++) {
			iconSkill [i].SetSprite (GameManager.nameSpriteSkill [idCha] [i]);
		}
	}

	/// <summary>
	/// In tutorial stage 3, closing passes the tutorial on to whichever parent is assigned before
	/// the panel is destroyed.
	/// </summary>
	public void OnclickClose(){
		AudioController.Instance.SoundButtonClose ();
		if (GameManager.Tutorial == 3) {
			if (stCharac != null) {
				stCharac.GetComponent<SystemCharacterController> ().ShowTutoClose ();
			} else {
				menuShopcon.GetComponent<MenuShopController> ().tutorial4 ();
			}
		}
		Destroy (gameObject);
	}

	/// <summary>
	/// A hero at level 0 or below is shown with level 1 stats.
	/// </summary>
	public void SetInfoCharacter(){
		nameHero.SetSprite (GameManager.namespriteHero [idCha]);
		if (GameManager.levelPlayer [idCha] > 0) {
			SetTextInfo(GameManager.levelPlayer [idCha]);
		} else {
			SetTextInfo (1);
		}
	}

	/// <summary>
	/// Each stat is its base plus the GameManager.IncreaseSpecial bonus plus the per-level increase
	/// times (Level - 1); CRIT has no level term. At level 1 each stat is just base plus bonus.
	/// InfoHr holds level, experience, ATK, HP, DEF and CRIT in that order.
	/// </summary>
	void SetTextInfo(int Level){
		HP= (int)(DataController.InfoBaseHPHr[idCha] + GameManager.IncreaseSpecial[0] + DataController.IncreaseHPHr[idCha]*(Level-1));
		ATK= DataController.InfoBaseATKHr[idCha]+ GameManager.IncreaseSpecial[1]+ DataController.IncreaseATKHr[idCha]*(Level-1);
		DEF= DataController.InfoBaseDefHr[idCha] + GameManager.IncreaseSpecial[2] + DataController.IncreaseDefHr[idCha]*(Level-1);
		CRIT= DataController.InfoCritHr[idCha] + GameManager.IncreaseSpecial[3];

		InfoHr[0].text= Level.ToString();
		// At level 60 the MaxExpHr entry is the final 0, so fixed text is shown instead.
		if (Level < 60) {
			InfoHr [1].text = GameManager.ExpPlayer [idCha] + "/" + DataController.MaxExpHr [Level-1].ToString ();
		} else {
			InfoHr [1].text = "0/0";
		}
		InfoHr[2].text= ATK.ToString();
		InfoHr[3].text= HP.ToString();
		InfoHr[4].text= DEF.ToString();
		InfoHr[5].text= CRIT.ToString()+ "%";

		for (int i = 0; i < InfoHr.Length; i++) {
			InfoHr[i].Commit();
		}
	}
}
