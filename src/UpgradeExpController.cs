/*
 * Panel for raising one character's level with experience books. Start shows the character's Spine
 * skeleton, the book counts and the experience bar. Each purchase spends an owned book or, if none
 * is owned, gems, and adds that book's experience. CheckLevelWhenLeanBook then turns surplus
 * experience into levels and redraws the bar. All values live in GameManager. During tutorial
 * stages a pointer is placed on the experience button and later moved to the close button.
 */
using UnityEngine;


public class UpgradeExpController : MonoBehaviour {

	public int idC;
	public Spine.Unity.SkeletonAnimation skeletonPlayer;
	Spine.Unity.SkeletonDataAsset SDAPlayer;
	public tk2dTextMesh[] textMeshBooks;
	public tk2dTextMesh textMeshlevel;
	public tk2dTextMesh textMeshExp;
	public tk2dClippedSprite clipExp;
	public GameObject stCharac;
	/// <summary>
	/// The same index selects a book type's count in GameManager.numberBookExp, the experience it
	/// grants here and its gem price.
	/// </summary>
	int[] numberExp= new int[]{100,500,5000};
	int[] priceGem= new int[]{4,20,180};
	GameObject tu;
	public Transform btnExp;
	public Transform btnClose;

	void Start () {
		LoadCharacter ();
		SetNumberBooks();
		SetClipExp();
		if (GameManager.Tutorial == 1) {
			tutorial1();
		}
	}

	/// <summary>
	/// The pointer is parented first and then placed in world space on the button at z -2; _target
	/// gives it this panel.
	/// </summary>
	void tutorial1(){
		tu = Instantiate (Resources.Load ("Tutorial")) as GameObject;
		tu.transform.parent = transform;
		tu.transform.position = new Vector3 (btnExp.position.x, btnExp.position.y, -2f);
		tu.GetComponent<TutorialController> ()._target = gameObject;
	}

	void SetNumberBooks(){
		for (int i = 0; i < textMeshBooks.Length; i++) {
			textMeshBooks[i].text = GameManager.numberBookExp[i].ToString();
			textMeshBooks[i].Commit();
		}
	}

	void SetClipExp(){
		// Level 60 shows a full bar (x 0) and level 0 an empty one (x -1). Otherwise x is -1 plus
		// the progress fraction; for example, 150 of 300 experience gives -0.5, half full.
		if (GameManager.levelPlayer [idC] == 60) {
			clipExp.ClipRect= new Rect(0,0,1,1);
		} else if (GameManager.levelPlayer [idC] == 0) {
			clipExp.ClipRect= new Rect(-1,0,1,1);
		}
		else {
			clipExp.ClipRect= new Rect(-1+((float)GameManager.ExpPlayer[idC]/DataController.MaxExpHr[GameManager.levelPlayer[idC]-1]),0,1,1);
		}

		// A level of 0 or below shows fixed starting text, so MaxExpHr is never indexed with -1.
		if (GameManager.levelPlayer [idC] <= 0) {
			textMeshExp.text= "0"+"/"+ "30";
			textMeshExp.Commit ();

			textMeshlevel.text= "1"+"/"+ "60";
			textMeshlevel.Commit ();
		} else {
			textMeshExp.text= GameManager.ExpPlayer [idC].ToString () + "/" + DataController.MaxExpHr [GameManager.levelPlayer[idC] -1].ToString ();
			textMeshExp.Commit ();

			textMeshlevel.text= GameManager.levelPlayer [idC].ToString () + "/" + "60";
			textMeshlevel.Commit ();
		}
	}

	/// <summary>
	/// Loads the skeleton asset named by idC from Resources, resets and reinitializes the renderer,
	/// then loops "animation" on track 0.
	/// </summary>
	void LoadCharacter(){
		SDAPlayer= Resources.Load ("SkeletonPlayer/"+ idC) as Spine.Unity.SkeletonDataAsset;
		skeletonPlayer.skeletonDataAsset = SDAPlayer;
		skeletonPlayer.skeletonDataAsset.Reset ();
		skeletonPlayer.Initialize (true);
		skeletonPlayer.state.SetAnimation (0, "animation", true);
	}

	/// <summary>
	/// In tutorial stage 2, step 11, the character system is told to run its next tutorial step
	/// before the panel is destroyed.
	/// </summary>
	public void OnclickClose(){
		AudioController.Instance.SoundButtonClose ();
		if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 11) {
			stCharac.GetComponent<SystemCharacterController>().tutorial3();
		}
		Destroy (gameObject);
	}

	void OnclickUpExp(tk2dUIItem uiitem){
		AudioController.Instance.SoundButtonAll ();
		int index = uiitem.gameObject.GetComponent<IndexController> ().index;
		SetUpExp (index);
	}

	public void SetUpExp(int idE)
	{
		// Only levels 1 to 59 can take experience; any other level goes straight to the tutorial
		// check below.
		if (GameManager.levelPlayer [idC] > 0 && GameManager.levelPlayer [idC] < 60) {
			if (GameManager.numberBookExp [idE] > 0) {
				AudioController.Instance.SoundButtonAll2 ();
				GameManager.numberBookExp [idE]--;
				GameManager.ExpPlayer [idC] += numberExp [idE];
				CheckLevelWhenLeanBook ();
				SetNumberBooks ();
				stCharac.GetComponent<SystemCharacterController> ().SetInfoCharacterA ();
			}else if (GameManager.totalGem >= priceGem[idE]) {
				AudioController.Instance.SoundButtonAll2 ();
				GameManager.totalGem -= priceGem [idE];
				GameManager.ExpPlayer [idC] += numberExp [idE];
				CheckLevelWhenLeanBook ();
				stCharac.GetComponent<SystemCharacterController> ().SetInfoCharacterA ();
			} else {
				AudioController.Instance.SoundButtonAll ();
				stCharac.GetComponent<SystemCharacterController> ().checkGem ();
			}
		}

		// In tutorial stage 2, step 10, the pointer moves onto the close button.
		if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 10) {
			tu.transform.parent = btnClose;
			tu.transform.localPosition= Vector3.zero;
		}
	}

	/// <summary>
	/// Keeps levelling up while experience covers the current level's requirement. For example, at
	/// level 5 with 750 experience and a requirement of 300, it subtracts 300, rises to 6, and
	/// checks 450 against the level 6 requirement. Reaching 60 clears the experience. The last pass
	/// plays the plain button sound and redraws the bar.
	/// </summary>
	void CheckLevelWhenLeanBook(){
		if (GameManager.ExpPlayer [idC] >= DataController.MaxExpHr [GameManager.levelPlayer[idC]-1] && GameManager.levelPlayer[idC] < 60) {
			AudioController.Instance.SoundButtonAll2 ();
			GameManager.ExpPlayer [idC] -= DataController.MaxExpHr [GameManager.levelPlayer[idC]-1];
			GameManager.levelPlayer [idC]++;
			if (GameManager.levelPlayer [idC] == 60) {
				GameManager.ExpPlayer [idC] = 0;
			}
			CheckLevelWhenLeanBook ();
		} else {
			AudioController.Instance.SoundButtonAll ();
			SetClipExp ();
		}
	}
}
