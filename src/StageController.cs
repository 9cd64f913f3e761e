/*
 * Controls one stage button. SetStg compares idS with the active mode's progress key and shows the
 * stage either open, with stars and a lit connector, or closed and unclickable. It runs in Start
 * and again from SelectMapController.SetStage after a mode change. A click records the stage and
 * opens the character board through selectMap.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class StageController : MonoBehaviour {

		/// <summary>
		/// Compared with key_stage or key_stageHard and used to index the star tables.
		/// </summary>
		public int idS;
		public GameObject[] Stars;
		public GameObject nameStage;
		/// <summary>
		/// Optional connector line; both connector methods skip it when null.
		/// </summary>
		public GameObject Connect;
		public SelectMapController selectMap;
		private GameObject crrstgEasy;
		private GameObject crrstgHard;

		// Use this for initialization
		void Start () {
				SetStg ();
		}

		public void SetStg () {
				if (!GameManager.isHard) {
						// Stages up to and including the key are open, e.g. with key 5, stages 0
						// to 5 open, and stage 5 shows no stars because it is the current one.
						if (idS <= GameManager.key_stage) {
								nameStage.SetActive (true);
								GetComponent<tk2dSprite> ().SetSprite ("SLStgopen");
								GetComponent<BoxCollider> ().enabled = true; 
								ShowCollectLight ();
								if (idS == GameManager.key_stage) {
										HideStar ();
								} else {
										ShowStar ();
								}
						} else { 
								stageNotClear ();
						}
				} else {
						if (idS <= GameManager.key_stageHard) {
								nameStage.SetActive (true);
								// Hard mode uses the red open sprite and the hard star table.
								GetComponent<tk2dSprite> ().SetSprite ("SLStgopenRed");
								GetComponent<BoxCollider> ().enabled = true; 
								ShowCollectLight ();
								if (idS == GameManager.key_stageHard) {
										HideStar ();
								} else {
										ShowStarHard ();
								}
						} else {
								stageNotClear ();
						}
				}
		}

		private void stageNotClear () {
				nameStage.SetActive (false);
				HideStar ();
				ShowCollectGray ();
				GetComponent<tk2dSprite> ().SetSprite ("SLStgclose");
				// Disabling the collider keeps closed stages from being clicked.
				GetComponent<BoxCollider> ().enabled = false; 
		}

		private void OnclickStage () {
			AudioController.Instance.SoundButtonAll ();	
			// The stage is stored in GameManager.stage first; ShowsystemCharacter takes no stage
			// argument.
			GameManager.stage = idS;
				selectMap.ShowsystemCharacter ();
		}

		 private void ShowCollectLight () {
				if (Connect != null) {
						Connect.GetComponent<tk2dSprite>().SetSprite("SLlinelight");
				}
		}

		 private void ShowCollectGray () {
				if (Connect != null) {
						Connect.GetComponent<tk2dSprite>().SetSprite("SLlinegray");
				}
		}

		/// <summary>
		/// Turns on the first N star objects, where N is the saved star count, e.g. 2 with three
		/// objects lights 0 and 1 and hides 2.
		/// </summary>
		private void ShowStar () {
				for (int i = 0; i < Stars.Length; i++) {
						if (i < GameManager.Stars [idS]) {
								Stars [i].SetActive (true);
						} else {
								Stars [i].SetActive (false);
						}
				}
		}

		private void ShowStarHard () {
				for (int i = 0; i < Stars.Length; i++) {
						if (i < GameManager.StarsHard [idS]) {
								Stars [i].SetActive (true);
						} else {
								Stars [i].SetActive (false);
						}
				}
		}
		private void HideStar () {
				for (int i = 0; i < Stars.Length; i++) {
								Stars [i].SetActive (false);
				}
		}
}
