/*
 * Star gift reward popup. id 0, 1 or 2 comes from SelectMapController.OnclickGift and picks the
 * threshold and reward shown. Start adds that reward to totalGem once per popup, e.g. id 1 shows
 * x15 and x10 and adds 10 gems.
 */
using UnityEngine;

public class systemGiftStarController : MonoBehaviour {
	public tk2dTextMesh textMeshStar;
	public tk2dTextMesh textMeshBonusCoin;
	public int id;
	/// <summary>
	/// Parallel to Coin by id; both need three entries to match boxGift.
	/// </summary>
	private int[] star = new int[]{9,15,21};
	private int[] Coin = new int[]{5,10,20};
	// Use this for initialization
	void Start () {
		textMeshStar.text = "x" + star[id].ToString ();
		textMeshStar.Commit ();
		textMeshBonusCoin.text = "x" + Coin[id].ToString();
		textMeshBonusCoin.Commit ();
		GameManager.totalGem += Coin[id];
	}

	void OnclickReceive () {
		Destroy (gameObject);
	}
}
