/*
 * Runs one battle stage. It plays a random music clip, spawns the stage background, preloads enemy
 * skeletons, and spawns enemies wave by wave from GameManager.DataInstace[stage]. A win is
 * declared once every wave has spawned and none are left alive; it then awards stars, advances the
 * stage and may show a rate prompt or ad. Timing runs through Invoke: InstanceEnemy polls every
 * 2.5 s, InstanceWave spaces enemies 0.2 s apart, and TimeWinStars counts seconds. Win and Lose
 * are mutually exclusive through checkWin and checkLose.
 */
using UnityEngine;
using System.Collections;

public class UIGamePlayController : MonoBehaviour {	

	/// <summary>
	/// Whichever of checkWin and checkLose is set first blocks the other outcome.
	/// </summary>
	private bool checkWin = false;
	private bool checkLose = false;
	private int crrStage = 0;
	private int countWave = 0;	
	/// <summary>
	/// Seconds counted since spawning started; used for the time star.
	/// </summary>
	private int countTime = 0;
	private int Enemy = 0;
	private int countEnemyofTurn = 0;

	private int IndexEnemy;

	private Vector3 posInstance;
	public Transform pointMid ; 
	public Transform pointInstanceBG ; 

	private GameObject enemy ;
	public GameObject btnPause;

	public PlayerController _Player;	



	// music
	public AudioSource AudioGamePlay;
	public AudioClip[] AudioClipClip;

	/// <summary>
	/// Slots are indexed by wave, not by enemy id.
	/// </summary>
	Spine.Unity.SkeletonDataAsset[] skeletonEnemy = new Spine.Unity.SkeletonDataAsset[27];
	public Spine.Unity.SkeletonDataAsset _skilldata;
	/// <summary>
	/// Background prefab index per stage, one entry for each stage index 0–41.
	/// </summary>
	int[] dataBG = {1,0,0 ,2,2,0 , 2,1,0, 2,1,0, 2,1,0, 2,1,0, 2,1,0, 2,1,0, 2,1,0, 2,1,0, 2,1,0, 2,1,0, 2,1,0, 2,1,0};

	int numberStarsWin;

	/// <summary>
	/// Enemy ids whose skeleton data is already loaded this stage.
	/// </summary>
	System.Collections.Generic.List<int> listTam = new System.Collections.Generic.List<int>();	

	void Awake () {
		
		// Once the user tries to rate, rate is set to 1, which stops later rate prompts in
		// CheckshowAdsFullWin.
		UniRate.Instance.OnUserAttemptToRate 	+= OnUserAttemptToRate;
		GameManager.isMSGamePlay = true;
		CheckMusic();
	}

	void Start () 
	{	
		Time.timeScale = 1;
		GameManager.isWinLose = false;
		GameManager.AllEnemy.Clear();
		GameManager.isStop = false;
		// Clears the three star-condition flags before the stage begins.
		for(int i = 0; i < GameManager.complete.Length ; i++)
		{
			GameManager.complete[i] = 0;
		}
		InstancePresent();
		checkStage();
		// In tutorial step 0 the pause button is hidden.
		if(GameManager.Tutorial == 0)
		{
			btnPause.SetActive(false);
		}
		LoadSkillData();
	}
	void LoadSkillData(){
		_skilldata.GetSkeletonData(false);
	}
	void OnUserAttemptToRate(){
		GameManager.rate = 1;
	}	

	void  Update ()
	{
		// countWave only increases after a wave's last enemy spawns, so this fires only after
		// every wave is out and the field is empty.
		if(checkListEnemyDie(0) && !checkWin  &&  countWave == GameManager.DataInstace[crrStage].Length)
		{				
			Win();
		}

		// Mute follows the music flag every frame, so a change in the settings popup takes effect
		// at once.
		if(GameManager.key_music==0)
		{
			AudioGamePlay.mute=true;
		}
		else{
			AudioGamePlay.mute=false;
		}
	}

	void CheckMusic(){
		// The integer Random.Range excludes the upper bound, giving 0–2, so at least three clips
		// are needed.
		int rd = Random.Range(0,3);
		AudioGamePlay.clip = AudioClipClip[rd];
		if(GameManager.key_music==0)
		{
			AudioGamePlay.mute=true;
		}
		else{
			AudioGamePlay.mute=false;
		}
		AudioGamePlay.Play();
	}

	/// <summary>
	/// Reschedules itself every second until Win cancels it.
	/// </summary>
	void TimeWinStars()
	{
		countTime++;
		Invoke("TimeWinStars",1f);
	}

	void InstancePresent(){
		GameObject systemSTart = Instantiate(Resources.Load("UIGamePlay/systemStart")) as GameObject;
		systemSTart.transform.parent = pointMid;
		systemSTart.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Spawns the current Enemy id 2 units left of the player and sets isStop.
	/// </summary>
	public void SinhConTutorial ()
	{
       	enemy = Instantiate(Resources.Load("Enemy/"+Enemy) , new Vector3(_Player.transform.position.x - 2,-1.45f,0) , Quaternion.identity) as GameObject;
		enemy.gameObject.GetComponent<EnemyController>().EnemyKilled += OnDeath;
		GameManager.AllEnemy.Add(enemy);	
		GameManager.isStop = true;
	}

	/// <summary>
	/// Starts spawning and the timer at once instead of after the 4 s delay used by checkStage.
	/// </summary>
	public void StartInstance()
	{
		InstanceEnemy();
		TimeWinStars();
	}

	void checkStage()
	{	
		crrStage = GameManager.stage;	
		// Stages below 42 start spawning and the timer after 4 s, except in tutorial step 0.
		if(crrStage<42 && GameManager.Tutorial != 0)
		{
			Invoke("InstanceEnemy", 4f);
			Invoke("TimeWinStars",4);
		}
		InstanceBackground();		
		ReadDataEnemyAndUnit();       	 
	}

    /// <summary>
    /// Loads each distinct enemy id's skeleton data once per stage, storing it in the slot of the
    /// wave where that id first appears.
    /// </summary>
    void ReadDataEnemyAndUnit(){
		listTam.Clear();
		for(int i = 0 ; i < GameManager.DataInstace[crrStage].Length ; i++)
		{
			for(int j = 0 ; j< GameManager.DataInstace[crrStage][i].Length ; j++)
			{
				IndexEnemy = GameManager.DataInstace[crrStage][i][j];

				if(!listTam.Contains(IndexEnemy))
				{
					skeletonEnemy[i] = Resources.Load("EnemySkeleton/"+IndexEnemy.ToString()) as Spine.Unity.SkeletonDataAsset;
					skeletonEnemy[i].GetSkeletonData(false);
					listTam.Add(IndexEnemy);
				}

			}
		}
    }
    
	void OnclickPause()
	{
		// A time scale of 0 also halts the pending Invoke timers until unpaused.
		Time.timeScale = 0f;
		GameObject systemPause = (GameObject) Instantiate(Resources.Load("UIGamePlay/systemPause"));
		systemPause.transform.parent = pointMid;
		systemPause.transform.localPosition = Vector3.zero;
	}

	void InstanceBackground()
	{		
		GameObject BG = (GameObject) Instantiate(Resources.Load("UIGamePlay/"+dataBG[crrStage]));
		BG.transform.parent = pointInstanceBG;
		BG.transform.localPosition = Vector3.zero;
	}
    
	/// <summary>
	/// Returns true when at most number enemies are alive; with 0 it means the field is clear.
	/// </summary>
	bool checkListEnemyDie(int number)
	{
		bool isCheck = false;
		if(GameManager.AllEnemy.Count <= number)
		{
			isCheck = true;
		}
		else
		{
			isCheck = false;
		}	
		
		return isCheck;
	}
    
	/// <summary>
	/// While waves remain and the stage is not won, this re-polls every 2.5 s and starts the next
	/// wave only once the field is clear.
	/// </summary>
	void InstanceEnemy()
	{
		if(countWave < GameManager.DataInstace[crrStage].Length	&& !checkWin)
		{
			Invoke ("InstanceEnemy",2.5f);
			if(checkListEnemyDie(0)){
				InstanceWave();
			}
		}
	}
    
	void InstanceWave()
	{		
		// countEnemyofTurn indexes the enemy inside the current wave.
		Enemy = GameManager.DataInstace[crrStage][countWave][countEnemyofTurn];	
		// Spawn x is random within 5 units either side of the player, on the ground line y =
		// -1.45.
		posInstance = new Vector3 (Random.Range (_Player.transform.position.x - 5, _Player.transform.position.x + 5), -1.45f, 0);
         enemy = Instantiate(Resources.Load("Enemy/"+Enemy) , posInstance, Quaternion.identity) as GameObject;                   
		enemy.gameObject.GetComponent<EnemyController>().EnemyKilled += OnDeath;		
		GameManager.AllEnemy.Add(enemy);

		countEnemyofTurn++;

		// A wave of 3 spawns at 0, 0.2 and 0.4 s. After the last one, countWave advances and the
		// index resets.
		if(countEnemyofTurn < GameManager.DataInstace[crrStage][countWave].Length)
		{
			Invoke("InstanceWave",0.2f);
		}
		else 
		{
			countWave++;
			countEnemyofTurn = 0;
		}
	}
    
	public void OnDeath(object sender, System.EventArgs e)
	{			
	}
    
	public void Lose()
	{
		if(!checkWin)
		{
			// Marking the outcome first makes a later Win call do nothing.
			checkLose = true;
			GameManager.isWinLose = true;
			StartCoroutine(AfterLose());
		}
	}
    
	public void Win()
	{
		if(!checkLose)
		{
			checkWin = true;
			GameManager.isWinLose = true;
			CancelInvoke("TimeWinStars");		
			StartCoroutine(AfterWin());
		}
	}
    
	/// <summary>
	/// Stars start at 1, gain one if _Player.checkTrue() holds and one if the stage took under 120
	/// s; the complete flags mirror each condition.
	/// </summary>
	IEnumerator AfterWin()
	{
		bool isFirstTime = false;
		 numberStarsWin = 1;		
		 GameManager.complete[0] = 1;
		 GameManager.ExpDie = 0;

		// Each star condition sets its matching flag in GameManager.complete.
		if(_Player.checkTrue())
		{
			numberStarsWin ++;
			GameManager.complete[1] = 1;
		}
		if(countTime < 120)
		{
			numberStarsWin++;			
			GameManager.complete[2] = 1;
		}
		// First clear (stored stars 0) gives 1 exp book on normal or 2 on hard. Stored stars are
		// only raised, never lowered.
		if(!GameManager.isHard)
		{
			if(GameManager.Stars[crrStage] == 0)
			{
				GameManager.numberBookExp[0]++;
				isFirstTime = true;
			}
			if(GameManager.Stars[crrStage] < numberStarsWin)
			{
				GameManager.Stars[crrStage] = numberStarsWin;
			}					
		}
		else 
		{
			if(GameManager.StarsHard[crrStage] == 0)
			{
				GameManager.numberBookExp[0] +=2;
				isFirstTime = true;
			}
			if(GameManager.StarsHard[crrStage] < numberStarsWin)
			{
				GameManager.StarsHard[crrStage] = numberStarsWin;
			}
		}	
		// The win panel appears 2 s after the win, with stage, stars and first-clear bonus passed
		// in.
		yield return new WaitForSeconds(2f);
		GameObject stWin = Instantiate (Resources.Load("UIGamePlay/systemWin")) as GameObject; 	
			stWin.GetComponent<SystemWinController>().crrStg = crrStage;
			stWin.GetComponent<SystemWinController>().numberStars = numberStarsWin;	
			stWin.GetComponent<SystemWinController>().BonusDiamond(isFirstTime);
			stWin.transform.parent = pointMid;
			stWin.transform.localPosition = Vector3.zero;
		// stage stops at 42. The unlocked stage for the current difficulty is only raised when the
		// new stage exceeds it.
		if(GameManager.stage <42){
			GameManager.stage++;
		}
 
		if(!GameManager.isHard)
		{
			if(GameManager.stage>GameManager.key_stage && crrStage<42){
				GameManager.key_stage = GameManager.stage;
			}
		}
		else if(GameManager.stage>GameManager.key_stageHard && crrStage<42)
		{
			GameManager.key_stageHard = GameManager.stage;
		}
	
		CheckshowAdsFullWin();
	}
    
	IEnumerator AfterLose()
	{
		yield return new WaitForSeconds(2f);
		GameObject stL = Instantiate (Resources.Load("UIGamePlay/systemLose")) as GameObject; 	
		stL.GetComponent<SystemLoseController>().crrStg = crrStage;
		stL.transform.parent = pointMid;
		stL.transform.localPosition = Vector3.zero;
			CheckshowAdsFullLose();
	}

	/// <summary>
	/// When countAds is a multiple of 5, key_stage is at least 2 and the user has not rated, the
	/// rate prompt is shown; otherwise an even count past stage 2 shows a full ad. For example,
	/// count 0 prompts and count 2 shows an ad. The counter always advances.
	/// </summary>
	void CheckshowAdsFullWin(){		
		if(GameManager.countAds%5==0 && GameManager.key_stage>=2 && GameManager.rate == 0)
		{
			UniRate.Instance.PromptIfNetworkAvailable();
		}
		else if(GameManager.key_stage>2 && GameManager.countAds%2==0)
		{
			AdsVideoController.ShowAdFull();						    
		}			
		GameManager.countAds++;
	}

	void CheckshowAdsFullLose()
	{
		 
		// After a loss, a full ad is shown on even counts once key_stage exceeds 2.
		if(GameManager.key_stage>2 && GameManager.countAds%2==0)
		{
			AdsVideoController.ShowAdFull();						    
		}			
		GameManager.countAds++;
	}
}
