using UnityEngine;

/// <summary>
/// The hero of the battle: its stats come from its level and the special bonuses, its attack and four
/// skills hit the enemies in reach, and the ultimate's gauge fills while the field runs.
/// </summary>
public class PlayerController : MonoBehaviour {

	public static PlayerController Instance { get; private set; }
	public UIGamePlayController uiGamePlay;
	public UltimateController ultimate;
	public ComBoController combo;
	public Transform btnAttack;
	public Transform btnSkill1;
	public Transform btnSpecial;
	public float reachAttack = 2.5f;
	public float reachSkill = 4f;
	public int HP;
	int startHP, ATK, DEF, CRIT, idHero;
	float[] coolDown = new float[4];
	Vector3 pos;
	GameObject tu;
	bool isTutorial;
	string[] nameSoundAtk = {"SoundHero1Atk1", "SoundHero2Atk", "SoundHero3Atk1", "SoundHero4Atk1", "SoundHero5Atk1"};

	void Awake () {
		Instance = this;
	}

	void Start () {
		idHero = GameManager.idplayer;
		int level = GameManager.levelPlayer [idHero];
		// The same stats as the info panel shows.
		HP = (int)(DataController.InfoBaseHPHr [idHero] + GameManager.IncreaseSpecial [0] + DataController.IncreaseHPHr [idHero] * (level - 1));
		ATK = DataController.InfoBaseATKHr [idHero] + GameManager.IncreaseSpecial [1] + DataController.IncreaseATKHr [idHero] * (level - 1);
		DEF = DataController.InfoBaseDefHr [idHero] + GameManager.IncreaseSpecial [2] + DataController.IncreaseDefHr [idHero] * (level - 1);
		CRIT = DataController.InfoCritHr [idHero] + GameManager.IncreaseSpecial [3];
		startHP = HP;
		pos = transform.position;
		Invoke ("CountUltimate", 0.1f);
		if (GameManager.Tutorial == 0) {
			isTutorial = true;
			uiGamePlay.SinhConTutorial ();
			tu = Instantiate (Resources.Load ("Tutorial")) as GameObject;
			MoveHand (btnAttack);
			tu.GetComponent<TutorialController> ()._target = gameObject;
		}
	}

	void MoveHand (Transform btn) {
		tu.transform.position = new Vector3 (btn.position.x, btn.position.y, -2f);
	}

	void Update () {
		for (int i = 0; i < coolDown.Length; i++) {
			coolDown [i] -= Time.deltaTime;
		}
	}

	/// <summary>
	/// 100 calls fill the special's gauge; it stands still while the field is stopped.
	/// </summary>
	void CountUltimate () {
		if (!GameManager.isStop) {
			ultimate.CountTime ();
		}
		Invoke ("CountUltimate", 0.1f);
	}

	public void OnclickAttack () {
		if (GameManager.isWinLose)
			return;
		Hit (reachAttack, Random.Range (0, 100) < CRIT ? ATK * 2 : ATK);
		AudioController.Instance.gameObject.SendMessage (nameSoundAtk [idHero]);
		if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 4) {
			MoveHand (btnSkill1);
		}
	}

	public void OnclickSkill1 () {
		Skill (0);
	}

	void OnclickSkill2 () {
		Skill (1);
	}

	void OnclickSkill3 () {
		Skill (2);
	}

	void OnclickSkill4 () {
		Skill (3);
	}

	void Skill (int k) {
		if (GameManager.isWinLose || coolDown [k] > 0)
			return;
		coolDown [k] = DataController.timeCoolDown [idHero] [k];
		Hit (reachSkill, DamageSkill (k));
		AudioController.Instance.gameObject.SendMessage ("SoundHero" + (idHero + 1) + "Skill" + (k + 1));
		if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 5) {
			MoveHand (btnSpecial);
		}
	}

	/// <summary>
	/// The skill's share of ATK plus its damage at its level, as the skill panel shows it.
	/// </summary>
	public int DamageSkill (int k) {
		return ATK * DataController.percentSkill [idHero] [k] / 100 + DataController.dmgBaseSkill [idHero] [k]
			+ (int)(DataController.IncreaseDmg [idHero] [k] * (GameManager.levelSkill [idHero] [k] - 1));
	}

	void Hit (float reach, int dmg) {
		foreach (GameObject enemy in GameManager.AllEnemy.ToArray ()) {
			if (enemy == null || enemy.GetComponent<EnemyController> ().hp <= 0)
				continue;
			float d = enemy.transform.position.x - transform.position.x;
			if (d <= reach && d >= -reach) {
				enemy.GetComponent<EnemyController> ().GetHit (dmg);
				combo.gameObject.SetActive (true);
				combo.ComBoIncrease ();
			}
		}
	}

	public void OnclickSpecial () {
		ultimate.Ultimate ();
		if (tu != null) {
			Destroy (tu);
			GameManager.Tutorial = 1;
		}
	}

	public void GetHit (int dmg) {
		if (HP <= 0)
			return;
		int lost = dmg - DEF < 1 ? 1 : dmg - DEF;
		HP = HP > lost ? HP - lost : 0;
		SystemBloodController.Show (transform.position, lost, 0);
		if (HP == 0) {
			uiGamePlay.Lose ();
		}
	}

	public bool checkTrue () {
		return HP * 2 >= startHP;
	}

	/// <summary>
	/// Back in place after the ultimate. The tutorial's special is the last step before the first
	/// battle's waves, which only start here.
	/// </summary>
	public void ReturnPos () {
		transform.position = pos;
		if (isTutorial) {
			isTutorial = false;
			uiGamePlay.StartInstance ();
		}
	}
}
