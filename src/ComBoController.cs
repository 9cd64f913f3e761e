/*
 * Counts combo hits on a text mesh and bounces it once per burst. After 3 seconds without a new
 * hit, the counter is zeroed and hidden.
 */
using UnityEngine;
using DG.Tweening;

public class ComBoController : MonoBehaviour {
	public tk2dTextMesh textMeshNumberCombo;
	int numberCombo;
	bool isRun = false;
	public void ComBoIncrease(){
		numberCombo++;
		// isRun stops a second bounce from starting while one is still playing; the two 0.2 s yoyo
		// legs end in EndRun, which clears it.
		if (isRun == false) {
			textMeshNumberCombo.DOScale (new Vector3 (1.4f, 1.4f, 1.4f), 0.2f).SetEase (Ease.OutBounce).SetLoops (2, LoopType.Yoyo).OnComplete (EndRun);
			isRun = true;
		}
		textMeshNumberCombo.text = numberCombo.ToString();
		textMeshNumberCombo.Commit ();
		// The timer restarts on every hit, so End runs only 3 s after the last one.
		CancelInvoke ("End");
		Invoke ("End", 3f);
	}

	void EndRun(){
		isRun = false;
	}

	void End(){
		numberCombo = 0;
		gameObject.SetActive (false);
	}
}
