/*
 * Tutorial hand: each tap runs the next step of a fixed script held in two GameManager counters,
 * Tutorial for the section and TutorialNoSave for the step within it. The step then calls the
 * matching action on _target, the object that spawned the hand. Sections 0 and 4 walk through a
 * battle start; 1, 2 and 3 step through the experience, skill and special screens. Counters change
 * before each action, and the first matching check wins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour {
		public GameObject _target;
		/// <summary>
		/// The hand's collider, briefly turned off by CloseBox.
		/// </summary>
		public BoxCollider _box;

		private void OnclickHandtutorial () {
				if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 0) {
						//attack
						GameManager.TutorialNoSave++;
						_target.GetComponent<MenuShopController> ().OnclickBattle ();
				} else if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 1) {
						GameManager.TutorialNoSave ++;
						_target.GetComponent<SelectMapController> ().ShowsystemCharacter ();
				} else if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 2) {
						GameManager.TutorialNoSave = 3;
						_target.GetComponent<SystemCharacterController> ().OnclickStartGame ();
				} else if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 3) {
						// Attack and skill steps disable the collider for 1.1 s, so a quick second
						// tap cannot run the next step at once.
						StartCoroutine (CloseBox ());
						GameManager.TutorialNoSave = 4;
						_target.GetComponent<PlayerController> ().OnclickAttack ();
				} else if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 4) {
						StartCoroutine (CloseBox ());
						GameManager.TutorialNoSave = 5;
						_target.GetComponent<PlayerController> ().OnclickSkill1 ();
				} else if (GameManager.TutorialNoSave == 5) {
					GameManager.Tutorial = 1;
					_target.GetComponent<PlayerController> ().OnclickSpecial ();
				} else if (GameManager.Tutorial == 1 && GameManager.TutorialNoSave == 0) {
						// expup
						GameManager.TutorialNoSave ++;
						_target.GetComponent<MenuShopController> ().SetBtnLowerLeft (0);
				} else if (GameManager.Tutorial == 1 && GameManager.TutorialNoSave == 1){
						GameManager.TutorialNoSave ++;
						_target.GetComponent<SystemCharacterController> ().OnclickUpgradeExp ();
				} else if (GameManager.Tutorial == 1 && GameManager.TutorialNoSave == 2) {
						// The jump to 10, together with Tutorial++, lands on section 2's sub-steps
						// 10 and 11, which are kept apart from its steps 0 and 1.
						GameManager.TutorialNoSave = 10;
						GameManager.Tutorial ++;
						_target.GetComponent<UpgradeExpController> ().SetUpExp (0);
				} else if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 10) {
						GameManager.TutorialNoSave = 11;
						_target.GetComponent<UpgradeExpController> ().OnclickClose ();
				} else if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 11) {
						// Returns to step 1, the step also reached from step 0, so both routes
						// open the skill upgrade next.
						GameManager.TutorialNoSave = 1;
						_target.GetComponent<SystemCharacterController> ().OnclickUpgradeSkill ();
				} else if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 0) {
						//skill
						GameManager.TutorialNoSave ++;
						_target.GetComponent<MenuShopController> ().SetBtnLowerLeft (1);
				} else if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 1) {
						GameManager.TutorialNoSave = 10;
						GameManager.Tutorial ++;
						_target.GetComponent<UpgradeSkillController> ().SetUpgradeSkill (0);
				} else if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 10) {
						// Section 3 starts at step 0 once the skill screen closes.
						GameManager.TutorialNoSave = 0;
						_target.GetComponent<UpgradeSkillController> ().OnclickClose ();	
				} else if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 11) {
						GameManager.TutorialNoSave = 0;
						_target.GetComponent<SystemCharacterController> ().OnclickClose ();
				} else if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 0){
						//special
						GameManager.TutorialNoSave ++;
						_target.GetComponent<MenuShopController> ().SetBtnLowerLeft (2);
				} else if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 1) {
						GameManager.TutorialNoSave = 10;
						GameManager.Tutorial ++;
						_target.GetComponent<SystemSpecialController> ().OnclickUpgrade ();
				} else if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 10){
						GameManager.TutorialNoSave = 0;
						_target.GetComponent<SystemSpecialController> ().OnclickClose ();
				} else if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 0) {
						GameManager.TutorialNoSave ++;
						_target.GetComponent<MenuShopController> ().OnclickBattle ();
				} else if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 1) {
						GameManager.TutorialNoSave ++;
						_target.GetComponent<SelectMapController> ().ShowsystemCharacter ();
				} else if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 2) {
						// Last step: Tutorial becomes 5 before OnclickStartGame runs.
						GameManager.Tutorial ++;
						_target.GetComponent<SystemCharacterController> ().OnclickStartGame ();
				}
		}
		/// <summary>
		/// Re-enables the collider after 1.1 s of scaled time.
		/// </summary>
		IEnumerator CloseBox(){
				_box.enabled = false;
				yield return new WaitForSeconds (1.1f);
				_box.enabled = true;
		}
}
