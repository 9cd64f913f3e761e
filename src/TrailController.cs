/*
 * Puts the trail on its inspector sorting layer and order, and calls GetHit on any Enemy-tagged
 * collider it touches.
 */
using UnityEngine;

public class TrailController : MonoBehaviour {

	public string nameLayer;
	public int sort;

	// Use this for initialization
	void Start () {
		GetComponent<TrailRenderer> ().sortingLayerName = nameLayer;
		GetComponent<TrailRenderer> ().sortingOrder = sort;
	}

	void OnTriggerEnter2D (Collider2D target){
		if (target.gameObject.tag == "Enemy") {
			target.gameObject.GetComponent<EnemyController> ().GetHit ();
		} 
	}

	public void ResetCount (){
		// Moves to height 5 at z 0, keeping x.
		transform.position = new Vector3 (transform.position.x,5,0);
	}
}
