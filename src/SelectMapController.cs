/*
 * Drives the map and stage selection screen: maps with indices 0 to 5, seven stages each, sit side
 * by side at local x -12, 0 or +12, and the arrow buttons slide them with DOTween. The visible map
 * comes from the progress key of the active easy or hard mode. The same isHard flag picks which
 * star and gift tables are read. The isComplete flag blocks map and mode changes until a slide
 * finishes. The character board, shop, pack and gift popups are spawned from Resources under
 * pointMid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class SelectMapController : MonoBehaviour {

		/// <summary>
		/// Shown or hidden by WhenclickNextBackMap, so no arrow points past map 0 or map 5.
		/// </summary>
		public GameObject btnNextMap;
		public GameObject btnBackMap;
		/// <summary>
		/// Map roots indexed by idMap; each is parked by local x: 0 on screen, -12 to the left, +12
		/// to the right.
		/// </summary>
		public GameObject[] allMap;
		/// <summary>
		/// Indexed by stage number, so progress keys are used directly as indices here and in
		/// SetSelectStage.
		/// </summary>
		public GameObject[] allStage;
		/// <summary>
		/// btnOn[0] and btnOFF[1] show in easy mode, btnOn[1] and btnOFF[0] in hard mode, as set by
		/// SetBtnOnOFF.
		/// </summary>
		public GameObject[] btnOn;
		public GameObject[] btnOFF;
		/// <summary>
		/// Three pack buttons; SetBtnBack ties btnPack[k] to levelPlayer[k + 2].
		/// </summary>
		public GameObject[] btnPack;
		public Transform pointMid;
		public tk2dSprite SpriteMap;
		public tk2dClippedSprite clipGift;
		public tk2dTextMesh textMeshCoin;
		public tk2dTextMesh textMeshGem;
		public tk2dTextMesh textMeshPoint;
		/// <summary>
		/// One per threshold of 9, 15 and 21 stars, in that order; collider and glow are on only
		/// while that gift can be claimed.
		/// </summary>
		public BoxCollider[] boxGift;
		public GameObject[] lightGift;
		public GameObject Gift;
		public Transform Map1;
		/// <summary>
		/// Tutorial hand from tutorial1; ShowsystemCharacter destroys it once the character board
		/// opens.
		/// </summary>
		private GameObject tu;
		public GameObject selectStage;
		/// <summary>
		/// Visible map, kept within 0 to 5; also picks the map sprite, the seven-stage star range
		/// and the gift flags.
		/// </summary>
		private int idMap;
		/// <summary>
		/// True while a slide runs; set by the arrow handlers and cleared only by completeMove.
		/// </summary>
		private bool isComplete;
		/// <summary>
		/// Written by SetClipGiftStar and read by SetGift, so SetGift needs it freshly computed for
		/// the current idMap.
		/// </summary>
		private int numberStars;
		/// <summary>
		/// One sprite per map, indexed by idMap, so it needs an entry for each value 0 to 5.
		/// </summary>
		private string[] nameSpriteMap = new string[]{
			"SLstgnumber1",
			"SLstgnumber2",
			"SLstgnumber3",
			"SLstgnumber4",
			"SLstgnumber5",
			"SLstgnumber6"
		};

		// Use this for initialization
		void Start () {
				// Normal time is restored because the DOTween slides and the WaitForSeconds waits
				// here run on scaled time.
				Time.timeScale = 1;
				SetMap ();
				SetSelectStage ();
				SetBtnBack ();
				// The hand is placed only at tutorial sections 0 and 4; its taps then call
				// ShowsystemCharacter on this object.
				if (GameManager.Tutorial == 0 || GameManager.Tutorial == 4) {
					tutorial1 ();
				}
				SaveGameController.SaveAllGame ();
		}

		void tutorial1 () {
				// Presets the newest unlocked stage, because the hand opens the character board
				// without any stage button being clicked.
				GameManager.stage = GameManager.key_stage;
				tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
				tu.transform.parent = pointMid;
				// Puts the hand over the stage button at index key_stage, keeping that button's
				// world x and y after the reparenting above, at z -2.
				tu.transform.position = new Vector3 (allStage[GameManager.key_stage].transform.position.x,allStage[GameManager.key_stage].transform.position.y,-2);
				tu.GetComponent<TutorialController> ()._target = gameObject;
		}
		/// <summary>
		/// Hides each pack button whose levelPlayer entry is above zero, e.g. levelPlayer[3] = 1
		/// hides btnPack[1]; SystemPackController calls this again after a buy.
		/// </summary>
		public void SetBtnBack () {
			for (int i = 2; i < 5; i++) {
					if (GameManager.levelPlayer[i] > 0) {
						btnPack[i-2].SetActive (false);
				} else {
						btnPack[i - 2].SetActive (true);
				}
			}
		}
		
		// Update is called once per frame
		void Update () {
				// The three totals are rewritten and committed every frame, so changes made
				// elsewhere, such as the gift reward, show without any notification.
				textMeshCoin.text = GameManager.totalCoin.ToString ();
				textMeshCoin.Commit ();
				textMeshGem.text = GameManager.totalGem.ToString ();
				textMeshGem.Commit ();
				textMeshPoint.text = GameManager.totalPoint.ToString ();
				textMeshPoint.Commit ();
		}

		private void SetMap () {
				// Seven stages per map, so integer division of the active mode's key gives the
				// map, e.g. key 15 gives 15 / 7 = 2.
				if (!GameManager.isHard) {
						idMap = GameManager.key_stage / 7;
				} else {
						idMap = GameManager.key_stageHard / 7;
				}
				// A key of 42 or more would give 6, so idMap is clamped to the last map 5.
				if (idMap > 5)
						idMap = 5;
				WhenclickNextBackMap ();
				SetSpiteMap ();
				SetBtnOnOFF ();
				SetClipGiftStar ();
				// Every map is placed at once, without a tween, so a mode switch jumps straight to
				// its map. Earlier maps wait at -12 and later maps at +12, where the slides expect
				// them.
				for (int i = 0; i < allMap.Length; i ++) {
						if (i == idMap) {
								allMap [i].transform.localPosition = Vector3.zero;
						} else if (i < idMap) {
								allMap [i].transform.localPosition = new Vector3 (-12, 0, 0);
						} else {
								allMap [i].transform.localPosition = new Vector3 (12, 0, 0);
						}
				}
		}

		void OnclickBackScene () {
				SceneManager.LoadScene ("MenuShop");
		}

		private void SetSpiteMap () {
				SpriteMap.SetSprite (nameSpriteMap [idMap]);
		}

		private void OnclickBackMap () {
				AudioController.Instance.SoundButtonAll ();
				// isComplete blocks a second click until the running slide completes; idMap is
				// decremented before SetBack, which reads the new value.
				if (!isComplete &&  idMap > 0) {
						isComplete = true;
						idMap --;	
						WhenclickNextBackMap ();
						SetBack ();
						SetSpiteMap ();
						SetClipGiftStar ();
				}
		}
		private void OnclickNextMap () {
				AudioController.Instance.SoundButtonAll ();
				// Same lock as the back arrow; the bound 5 matches the clamp in SetMap.
				if (!isComplete && idMap < 5) {
						isComplete = true;
						idMap ++;
						WhenclickNextBackMap ();
						SetNext ();
						SetSpiteMap ();
						SetClipGiftStar ();
				}
		}
		private void SetClipGiftStar () {
				numberStars = 0;
				// Sums the seven stages of the visible map, e.g. idMap 2 covers stages 14 to 20 of
				// the active mode's star table.
				for (int i = idMap * 7 ; i < (idMap + 1) * 7; i++ ) {
						if (!GameManager.isHard) {
							numberStars += GameManager.Stars [i];
						} else {
							numberStars += GameManager.StarsHard [i];
						}
				}
				// Shifts the clip window by the share of 21 stars: 0 stars gives x -1 and an empty
				// bar, 21 gives x 0 and a full bar, and 14 gives about -0.33.
				clipGift.ClipRect = new Rect (-1 + numberStars/21f,0,1,1);
				SetGift ();

		}
		/// <summary>
		/// For the 9, 15 and 21 star gifts, the x, y or z flag of the map's bonus entry is 0 until
		/// claimed and 1 after. A reached, unclaimed gift gets its collider and glow; a claimed one
		/// turns gray; an unreached one keeps its colored sprite but stays inert. The two branches
		/// differ only in the table they read.
		/// </summary>
		private void SetGift () {
				if (!GameManager.isHard) {
						// E.g. 16 stars with x = 0 and y = 1 makes the 9-star gift claimable,
						// shows the 15-star gift gray and leaves the 21-star gift inert.
						if (GameManager.bonusGiftStars [idMap].x == 0 && numberStars >= 9) {
								boxGift [0].enabled = true;
								lightGift [0].SetActive (true);
								boxGift [0].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgift9stars");
						} else {
								boxGift [0].enabled = false;
								lightGift [0].SetActive (false);
								if (GameManager.bonusGiftStars [idMap].x == 1) {
										boxGift [0].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgiftGray");	
								} else {
										boxGift [0].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgift9stars");
								}
						}
						if (GameManager.bonusGiftStars [idMap].y == 0 && numberStars >= 15) {
								boxGift [1].enabled = true;
								lightGift [1].SetActive (true);
								boxGift [1].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgift15stars");
						} else {
								boxGift [1].enabled = false;
								lightGift [1].SetActive (false);
								if (GameManager.bonusGiftStars [idMap].y == 1) {
										boxGift [1].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgiftGray");	
								} else {
										boxGift [1].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgift15stars");
								}
						}
						if (GameManager.bonusGiftStars [idMap].z == 0 && numberStars >= 21) {
								boxGift [2].enabled = true;
								lightGift [2].SetActive (true);
								boxGift [2].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgift21stars");
						} else {
								boxGift [2].enabled = false;
								lightGift [2].SetActive (false);
								if (GameManager.bonusGiftStars [idMap].z == 1) {
										boxGift [2].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgiftGray");	
								} else {
										boxGift [2].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgift21stars");
								}
						}
				} else {
						if (GameManager.bonusGiftStarsHard [idMap].x == 0 && numberStars >= 9) {
								boxGift [0].enabled = true;
								lightGift [0].SetActive (true);
								boxGift [0].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgift9stars");
						} else {
								boxGift [0].enabled = false;
								lightGift [0].SetActive (false);
								if (GameManager.bonusGiftStarsHard [idMap].x == 1) {
									boxGift [0].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgiftGray");	
								} else {
									boxGift [0].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgift9stars");
								}
						}
						if (GameManager.bonusGiftStarsHard [idMap].y == 0 && numberStars >= 15) {
								boxGift [1].enabled = true;
								lightGift [1].SetActive (true);
								boxGift [1].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgift15stars");
						} else {
								boxGift [1].enabled = false;
								lightGift [1].SetActive (false);
								if (GameManager.bonusGiftStarsHard [idMap].y == 1) {
										boxGift [1].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgiftGray");	
								} else {
										boxGift [1].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgift15stars");
								}
						}
						if (GameManager.bonusGiftStarsHard [idMap].z == 0 && numberStars >= 21) {
								boxGift [2].enabled = true;
								lightGift [2].SetActive (true);
								boxGift [2].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgift21stars");
						} else {
								boxGift [2].enabled = false;
								lightGift [2].SetActive (false);
								if (GameManager.bonusGiftStarsHard [idMap].z == 1) {
										boxGift [2].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgiftGray");	
								} else {
										boxGift [2].gameObject.GetComponent<tk2dSprite> ().SetSprite ("SLgift21stars");
								}
						}
				}
		}

		private void OnclickGift (tk2dUIItem uiitem) {
			AudioController.Instance.SoundButtonAll ();	
			// The clicked gift's index 0, 1 or 2 picks both the threshold shown in the popup and
			// the flag set below.
			int id1 = uiitem.gameObject.GetComponent<IndexController> ().index;
				GameObject gift = Instantiate(Resources.Load("LowerMenuShop/stGiftStar")) as GameObject;
				gift.GetComponent<systemGiftStarController> ().id = id1;
				gift.transform.parent = pointMid;
				gift.transform.localPosition = Vector3.zero;
				// Setting the flag to 1 and then calling SetGift turns that collider off, so the
				// same gift cannot be opened twice.
				switch (id1) {
						case 0:
						if (!GameManager.isHard) {		
							GameManager.bonusGiftStars[idMap].x = 1;
						} else {
							GameManager.bonusGiftStarsHard[idMap].x = 1;
						}
								break;
						case 1:
						if (!GameManager.isHard) {		
							GameManager.bonusGiftStars[idMap].y = 1;
						} else {
							GameManager.bonusGiftStarsHard[idMap].y = 1;
						}
								break;
						case 2:
						if (!GameManager.isHard) {		
							GameManager.bonusGiftStars[idMap].z = 1;
						} else {
							GameManager.bonusGiftStarsHard[idMap].z = 1;
						}
								break;
				}
				SetGift ();
		}

		private void OnclickHard () {
				AudioController.Instance.SoundButtonAll ();
				// As with the map arrows, a mode change waits for the slide to finish.
				if (isComplete)
						return;
				// The mode is flipped first because SetMap, every StageController and
				// SetSelectStage all read isHard.
				GameManager.isHard = true;
				SetMap ();
				SetStage ();
				SetSelectStage ();
		}

		private void OnclickEasy () {
				AudioController.Instance.SoundButtonAll ();
				if (isComplete)
						return;
				GameManager.isHard = false;
				SetMap ();
				SetStage ();
				SetSelectStage ();
		}

		private void SetStage () {
				for (int i = 0; i < allStage.Length; i ++){
						// Stage buttons refresh through this loop after a mode switch; otherwise
						// they keep the look set in their own Start.
						allStage [i].GetComponent<StageController> ().SetStg ();
				}
		}
		/// <summary>
		/// The marker follows the newest stage of the active mode. Below 42 it is reparented under
		/// that stage button and centered; at 42 or above it is hidden.
		/// </summary>
		private void SetSelectStage () {
				if (!GameManager.isHard) {
						if (GameManager.key_stage < 42) {
								selectStage.SetActive (true);
								selectStage.transform.parent = allStage [GameManager.key_stage].transform;
								selectStage.transform.localPosition = Vector3.zero;
						} else {
								selectStage.SetActive (false);
						}
				} else {
						if (GameManager.key_stageHard < 42) {
								selectStage.SetActive (true);
								selectStage.transform.parent = allStage [GameManager.key_stageHard].transform;
								selectStage.transform.localPosition = Vector3.zero;
						} else {
								selectStage.SetActive (false);
						}
				}
		}
		private void SetBtnOnOFF () {
				if (GameManager.isHard) {
						btnOn [0].SetActive (false);
						btnOn [1].SetActive (true);
						btnOFF [1].SetActive (false);
						btnOFF [0].SetActive (true);
				} else {
						btnOn [0].SetActive (true);
						btnOn [1].SetActive (false);
						btnOFF [0].SetActive (false);
						btnOFF [1].SetActive (true);
				}
		}
		private void OnclickAdd (tk2dUIItem uiitem) {
		AudioController.Instance.SoundButtonAll ();
				int id1 = uiitem.gameObject.GetComponent<IndexController> ().index;
				// Opens the shop popup with the clicked button's index, centered under pointMid.
				GameObject shop = Instantiate(Resources.Load("LowerMenuShop/3")) as GameObject;
				shop.GetComponent<SystemShopController> ().id = id1;
				shop.transform.parent = pointMid;
				shop.transform.localPosition = Vector3.zero;
		}

		public void ShowsystemCharacter (){		
				// Opens the character board in type 1 with a back reference to this object;
				// StageController and the tutorial hand both call this.
				GameObject Character = Instantiate (Resources.Load ("LowerMenuShop/0"))as GameObject;
				Character.GetComponent<SystemCharacterController> ().typeBoard = 1;
				Character.GetComponent<SystemCharacterController> ().selectMapcon = gameObject;
				Character.transform.parent = pointMid;
				Character.transform.localPosition = Vector3.zero;
				// The hand is removed once the board opens; tu is null when no tutorial was
				// placed.
				if(tu != null)
					Destroy (tu);
		}

		/// <summary>
		/// Both arrows show except at the ends: map 5 hides next and map 0 hides back.
		/// </summary>
		private void WhenclickNextBackMap () {
				if (idMap == 5) {
						btnNextMap.SetActive (false);
						btnBackMap.SetActive (true);
				} else if (idMap == 0) {
						btnBackMap.SetActive (false);
						btnNextMap.SetActive (true);
				} else {
						btnNextMap.SetActive (true);
						btnBackMap.SetActive (true);
				}
		}
		private void SetNext () {
				// Runs after idMap++: the map just left slides to -12 while the new one slides to
				// 0, both over 0.5 s, and only the second tween clears isComplete.
				allMap [idMap - 1].transform.DOLocalMoveX (-12, 0.5f).SetEase (Ease.Linear);
				allMap [idMap].transform.DOLocalMoveX (0, 0.5f).SetEase (Ease.Linear).OnComplete (completeMove); 
		}

		private void SetBack () {
				// Mirror of SetNext, run after idMap--.
				allMap [idMap + 1].transform.DOLocalMoveX (12, 0.5f).SetEase (Ease.Linear);
				allMap [idMap].transform.DOLocalMoveX (0, 0.5f).SetEase (Ease.Linear).OnComplete (completeMove);
				// chuyen idMap + 1 ve 12 ; idMap ve 0
		}

		private void completeMove (){
				// Unlocks the arrow and mode buttons once a slide ends.
				isComplete = false;
		}

		public void ChangeColortextCoin () {
				StartCoroutine (ChangeCoin ());
		}

		public void ChangeColortextGem () {
				StartCoroutine (ChangeGem ());
		}

		void OnclickGiftVideo () {
				// Local tu, separate from the tutorial field, so the hand reference stays
				// untouched; Gift is hidden once the popup opens.
				GameObject tu = Instantiate(Resources.Load("LowerMenuShop/stGift")) as GameObject;
				tu.transform.parent = pointMid;
				tu.transform.localPosition = Vector3.zero;
				Gift.SetActive (false);
		}
		void OnclickPack (tk2dUIItem uiitem){ 
				int id = uiitem.gameObject.GetComponent<IndexController> ().index;
				GameObject tu = Instantiate(Resources.Load("Pack/0")) as GameObject;
				// The popup gets its index and this object, so it can call SetBtnBack after a buy.
				tu.GetComponent<SystemPackController> ().idPack = id;
				tu.GetComponent<SystemPackController> ().selectMapCon = gameObject;
				tu.transform.parent = pointMid;
				tu.transform.localPosition = Vector3.zero;
		}

		/// <summary>
		/// Shows red for 0.25 s of scaled time, then cyan (0, 1, 1); ChangeGem does the same for
		/// gems.
		/// </summary>
		IEnumerator ChangeCoin () {
				textMeshCoin.color = new Color (1,0,0,1);
				yield return new WaitForSeconds (0.25f);
				textMeshCoin.color = new Color (0,1,1,1);
		}

		IEnumerator ChangeGem () {
				textMeshGem.color = new Color (1,0,0,1);
				yield return new WaitForSeconds (0.25f);
				textMeshGem.color = new Color (0,1,1,1);
		}
}
