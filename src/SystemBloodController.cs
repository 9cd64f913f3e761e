/*
 * Floating number: Show spawns the prefab and sets blood and type right away; Start runs later,
 * writes the text and starts a DOTween rise that destroys the object when it ends.
 */
using UnityEngine;
using DG.Tweening;

public class SystemBloodController : MonoBehaviour {
	
	public int type;
	public tk2dTextMesh textMesh;
	public int blood;
	// Use this for initialization
	void Start () {
		if (type == 0) {
				// Type 0 prefixes a minus sign; any other type shows the bare value.
				textMesh.text = "-" + blood.ToString ();
				textMesh.Commit ();
		} else {
				textMesh.text = blood.ToString ();
				textMesh.Commit ();
		}
		// Rises a random 0.8 to 1.5 units over 0.5 to 0.8 s after a 0.2 s delay, then
		// DestroyObject removes it.
		transform.DOMoveY (transform.position.y + Random.Range (0.8f, 1.5f), Random.Range (0.5f, 0.8f), false).SetEase (Ease.Linear).SetDelay (0.2f).OnComplete (DestroyObject);
	}

	/// <summary>
	/// Shows blood rising from pos; the battle's hits call this.
	/// </summary>
	public static void Show (Vector3 pos, int blood, int type) {
		GameObject number = Instantiate (Resources.Load ("UIGamePlay/blood"), pos, Quaternion.identity) as GameObject;
		number.GetComponent<SystemBloodController> ().blood = blood;
		number.GetComponent<SystemBloodController> ().type = type;
	}

	void DestroyObject () {
		Destroy (gameObject);
	}
}
