using System;
using UnityEngine;

/// <summary>
/// An enemy of the battle: walks to the hero and hits it about once a second. At 0 HP it dies and
/// gives coins and exp, but during the ultimate (GameManager.isStop) its death waits for the end.
/// </summary>
public class EnemyController : MonoBehaviour {

	public event EventHandler EnemyKilled;
	public int hp;
	public int atk;
	public float speed = 1f;
	public float reach = 1f;
	float timeAttack;
	bool isDie;

	void Update () {
		if (GameManager.isStop || GameManager.isWinLose || hp <= 0)
			return;
		float d = PlayerController.Instance.transform.position.x - transform.position.x;
		if (d > reach) {
			transform.position += new Vector3 (speed * Time.deltaTime, 0, 0);
		} else if (d < -reach) {
			transform.position -= new Vector3 (speed * Time.deltaTime, 0, 0);
		} else {
			timeAttack -= Time.deltaTime;
			if (timeAttack <= 0) {
				timeAttack = 1f;
				PlayerController.Instance.GetHit (atk);
			}
		}
	}

	/// <summary>
	/// The ultimate's trail hits for the hero's fourth-skill damage.
	/// </summary>
	public void GetHit () {
		GetHit (PlayerController.Instance.DamageSkill (3));
	}

	public void GetHit (int dmg) {
		if (hp <= 0)
			return;
		hp -= dmg;
		SystemBloodController.Show (transform.position, dmg, 1);
		Instantiate (Resources.Load ("UIGamePlay/hit"), transform.position, Quaternion.identity);
		if (hp <= 0 && !GameManager.isStop) {
			Die ();
		}
	}

	public void CompleteUltimate () {
		if (hp <= 0) {
			Die ();
		}
	}

	void Die () {
		if (isDie)
			return;
		isDie = true;
		if (EnemyKilled != null) {
			EnemyKilled (this, EventArgs.Empty);
		}
		GameManager.totalCoin += DataController.goldsDrop [GameManager.stage];
		if (GameManager.levelPlayer [GameManager.idplayer] < 60) {
			GameManager.ExpPlayer [GameManager.idplayer] += DataController.ExpDie [GameManager.stage];
		}
		GameObject coin = Instantiate (Resources.Load ("UIGamePlay/coin"), transform.position, Quaternion.identity) as GameObject;
		coin.GetComponent<CoinDrop> ().isRight = UnityEngine.Random.Range (0, 2);
		AudioController.Instance.SoundCoin ();
		// Fades out, then leaves GameManager.AllEnemy.
		gameObject.AddComponent<HideEff> ();
	}
}
