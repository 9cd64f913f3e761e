/*
 * Runs the shop menu. It shows the displayed hero's Spine skeleton and stats, cycles through five
 * heroes, unlocks locked heroes for coins or gems, opens lower panels from prefabs, and places a
 * tutorial pointer according to GameManager.Tutorial. Start loads the current hero, shows at most
 * one tutorial pointer and then saves. Next/back clicks set isComplete, which blocks further
 * cycling until the slide tween's OnComplete clears it. Update copies the currency totals to their
 * labels every frame.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MenuShopController : MonoBehaviour {

	public Spine.Unity.SkeletonAnimation  skeletonPlayer;
	/// <summary>
	/// Hero index 0–4 currently displayed. It can differ from GameManager.idplayer while a locked
	/// hero is shown.
	/// </summary>
	int idCha;
	public GameObject[] InfoPlayer;
	public GameObject UnlockCha;
	public GameObject Gift;

	public Transform pointMid;

	public tk2dTextMesh[] textMeshInfo;
	public tk2dTextMesh textMeshCoin;
	public tk2dTextMesh textMeshGem;
	public tk2dTextMesh textMeshPoint;
	public tk2dSprite textMeshNameHero;
	public tk2dTextMesh textMeshPrice;
	public tk2dSprite spriteCoin;

	public Transform BtnBatlle,btnCha,btnSkill,btnSpecial;

	/// <summary>
	/// Current tutorial pointer instance; opening a lower panel destroys it.
	/// </summary>
	GameObject tu;	
	bool isComplete;
	/// <summary>
	/// Unlock price per hero index: indices 0–2 are paid in coins, 3–4 in gems.
	/// </summary>
	int[] price ={0,30000,60000,200,350};
	
	void Start () 
	{		
		Time.timeScale = 1;
		GameManager.TutorialNoSave = 0;
		idCha = GameManager.idplayer;
		LoadCharacter();
		// Tutorial values 0 and 4 both point at the battle button; any other value above 3 shows
		// no pointer.
		if(GameManager.Tutorial==0||GameManager.Tutorial==4)
		{
			tutorial1();
		}
		else if(GameManager.Tutorial==1)
		{
			tutorial2();
		}
		else if(GameManager.Tutorial==2)
		{
			tutorial3();
		}
		else if(GameManager.Tutorial==3)
		{
			tutorial4();
		}
		SaveGameController.SaveAllGame();
	}

	/// <summary>
	/// The four tutorial methods differ only in the button the same Tutorial prefab is placed over,
	/// and each gives the pointer this object as its target.
	/// </summary>
	public void tutorial1()
    {
        tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
        tu.transform.parent = pointMid;
		// z of -2 keeps the pointer in front of the menu.
		tu.transform.position = new Vector3(BtnBatlle.position.x, BtnBatlle.position.y,-2);
        tu.GetComponent<TutorialController>()._target = gameObject;
    }

	private void tutorial2()
	{
		tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
        tu.transform.parent = pointMid;
		tu.transform.position = new Vector3(btnCha.position.x, btnCha.position.y,-2);
        tu.GetComponent<TutorialController>()._target = gameObject;
	}
	private void tutorial3()
	{
		tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
        tu.transform.parent = pointMid;
		tu.transform.position = new Vector3(btnSkill.position.x, btnSkill.position.y,-2);
        tu.GetComponent<TutorialController>()._target = gameObject;
	}

	public void tutorial4()
	{
		tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
        tu.transform.parent = pointMid;
		tu.transform.position = new Vector3(btnSpecial.position.x, btnSpecial.position.y,-2);
        tu.GetComponent<TutorialController>()._target = gameObject;
	}

	/// <summary>
	/// Refreshing every frame lets currency spent in child panels show without any notification
	/// back to this menu.
	/// </summary>
	void Update(){
		textMeshCoin.text 	= GameManager.totalCoin.ToString();
		textMeshCoin.Commit();	
		textMeshGem.text 	= GameManager.totalGem.ToString();
		textMeshGem.Commit();	
		textMeshPoint.text 	= GameManager.totalPoint.ToString();
		textMeshPoint.Commit();
	}

	/// <summary>
	/// Next wraps 4 back to 0.
	/// </summary>
	void OnclickNextCharacter()
	{
		AudioController.Instance.SoundButtonAll();
		if(!isComplete)
        {
            isComplete = true;
            idCha++;
            if (idCha > 4)
                idCha = 0;
            // checkCharacter runs before the reload so the selected hero changes only when the new
            // one is unlocked.
            checkCharacter();
            LoadCharacter();
			WhenChangePlayer();
        }
	}	

	void OnclickBackCharater()
	{
		AudioController.Instance.SoundButtonAll();
		if(!isComplete)
        {
            isComplete = true;
            idCha--;
            // Back wraps 0 around to 4.
            if (idCha < 0)
                idCha = 4;
            checkCharacter();
            LoadCharacter();
			WhenChangePlayer();
        }
	}

	void checkCharacter()
	{
		// A locked hero (level 0) can be viewed but never becomes the selected player.
		if (GameManager.levelPlayer[idCha] > 0)
        {
            GameManager.idplayer = idCha;
        }
	}

	void LoadCharacter()
	{
		// The skeleton asset is loaded by hero index, e.g. "SkeletonPlayer/2". Reset plus
		// Initialize(true) rebuild the skeleton from the new data before the looping "animation"
		// track is set.
		SDAPlayer = Resources.Load("SkeletonPlayer/"+idCha) as Spine.Unity.SkeletonDataAsset;
        skeletonPlayer.skeletonDataAsset = SDAPlayer;
        skeletonPlayer.skeletonDataAsset.Reset();
        skeletonPlayer.Initialize(true);
        skeletonPlayer.state.SetAnimation(0, "animation", true);
		SetInfoChar();
	}


	Spine.Unity.SkeletonDataAsset SDAPlayer;
	
	public void SetInfoChar()
	{		
		// Unlocked heroes show their real level and hide the unlock panel. Locked heroes show
		// level 1 stats, the price and the matching currency icon.
		if(GameManager.levelPlayer[idCha] > 0)
		{
			SetTextInfo(GameManager.levelPlayer[idCha],idCha);

			UnlockCha.SetActive(false);
		}
		else {
			
			SetTextInfo(1,idCha);

			UnlockCha.SetActive(true);
			textMeshPrice.text = price[idCha].ToString();
			textMeshPrice.Commit();
			// Matches the coin/gem split used by OnclickUnlock.
			if(idCha < 3)
			{
				spriteCoin.SetSprite("coin");
			}
			else 
			{
				spriteCoin.SetSprite("gem");
			}
		}
	}
	
	public void WhenChangePlayer()
	{
		// The skeleton jumps to local x 1 and slides to -2.05 over 0.5 s. Only this tween's
		// completion reopens next/back input.
		skeletonPlayer.gameObject.transform.localPosition =new Vector3(1f,skeletonPlayer.gameObject.transform.position.y,skeletonPlayer.gameObject.transform.position.z);
        skeletonPlayer.gameObject.transform.DOLocalMoveX(-2.05f, 0.5f).SetEase(Ease.InOutBack).OnComplete(CompleteDotween);
		for(int i = 0 ; i<InfoPlayer.Length;i++)
		{
			InfoPlayer[i].transform.localPosition = new Vector3(-2f ,InfoPlayer[i].transform.position.y , InfoPlayer[i].transform.position.z);
       	 	// Panel i slides from -2 to 1.2 + 0.4i over 0.3 + 0.05i seconds, e.g. i = 2 ends at
       	 	// 2.0 after 0.4 s, which staggers the panels.
       	 	InfoPlayer[i].transform.DOLocalMoveX(1.2f+(0.4f)*(i) , 0.3f+0.05f*i).SetEase(Ease.InOutBack);
		}

	}
	   
	/// <summary>
	/// Tween completion callback; it re-enables hero cycling.
	/// </summary>
	void CompleteDotween()
    {
        isComplete = false;
    }
   
	public void OnclickBattle()
	{
		AudioController.Instance.SoundButtonAll();
		UnityEngine.SceneManagement.SceneManager.LoadScene("SelectMap");
	}

	void OnclickBtnLowerLeft(tk2dUIItem uiitem)
	{		
		AudioController.Instance.SoundButtonAll();
		// The panel id comes from the IndexController on the clicked button.
		int id = uiitem.gameObject.GetComponent<IndexController>().index;
		SetBtnLowerLeft(id);
	}

	public void SetBtnLowerLeft(int id)
	{
		// Loads prefab "LowerMenuShop/<id>". Ids 0–2 get a back-reference to this menu, and id 1
		// also gets the displayed hero index; other ids get neither.
		GameObject lowerbt = Instantiate(Resources.Load("LowerMenuShop/"+id)) as GameObject;
		if(id == 0)
		{
			lowerbt.GetComponent<SystemCharacterController>().menuShopcon=gameObject;
		}
		else if(id == 1)
		{
			lowerbt.GetComponent<UpgradeSkillController>().idCha=idCha;
			lowerbt.GetComponent<UpgradeSkillController>().menuShopcon=gameObject;
		}
		else if(id == 2)
		{
			lowerbt.GetComponent<SystemSpecialController>().menuShopCon = gameObject;
		}
		// Panels are parented to pointMid and centered on it.
		lowerbt.transform.parent = pointMid;
		lowerbt.transform.localPosition = Vector3.zero;
		// Opening any panel removes the tutorial pointer.
		if(tu!=null)
		Destroy(tu);
	}

	/// <summary>
	/// Every add button opens shop panel 3 and passes it the clicked item's index.
	/// </summary>
	void OnclickAdd(tk2dUIItem uiitem)
	{
		AudioController.Instance.SoundButtonAll();
		int id = uiitem.gameObject.GetComponent<IndexController>().index;
		GameObject lowerbt = Instantiate(Resources.Load("LowerMenuShop/3")) as GameObject;
		lowerbt.GetComponent<SystemShopController>().id = id;
		lowerbt.transform.parent = pointMid;
		lowerbt.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Shows level, HP, ATK and DEF without the GameManager.IncreaseSpecial bonuses that
	/// InfoCharacterController adds.
	/// </summary>
	void SetTextInfo(int Level,int idHr)
	{
		textMeshNameHero.SetSprite(GameManager.namespriteHero[idHr]);
		textMeshInfo[0].text = Level.ToString();
		textMeshInfo[0].Commit();
		textMeshInfo[1].text = (DataController.InfoBaseHPHr[idHr] + DataController.IncreaseHPHr[idHr] * (Level - 1)).ToString();
		textMeshInfo[1].Commit();
		textMeshInfo[2].text = (DataController.InfoBaseATKHr[idHr] + DataController.IncreaseATKHr[idHr] * (Level - 1)).ToString();
		textMeshInfo[2].Commit();
		textMeshInfo[3].text = (DataController.InfoBaseDefHr[idHr] + DataController.IncreaseDefHr[idHr] * (Level - 1)).ToString();		
		textMeshInfo[3].Commit();
	}
 
	/// <summary>
	/// Heroes 0–2 cost coins and 3–4 cost gems. On success the hero becomes level 1 and the panel
	/// refreshes; on shortfall the currency label flashes.
	/// </summary>
	void OnclickUnlock()
	{
		AudioController.Instance.SoundButtonAll();
		if(idCha < 3)
		{
			if(GameManager.totalCoin >= price[idCha]){
				
				GameManager.totalCoin -= price[idCha];
				GameManager.levelPlayer[idCha] = 1;
				SetInfoChar();
			}
			else 
			{				
				ChangeColortextCoin();							            	
			}
		}
		else 
		{
			if(GameManager.totalGem >= price[idCha])
			{
				GameManager.totalGem -= price[idCha];
				GameManager.levelPlayer[idCha] = 1;
				SetInfoChar();
			}
			else 
			{
				ChangeColortextGem();	            	
			}

		}
		// Runs after a purchase so a just-unlocked hero becomes the selected player.
		checkCharacter();
	}

	/// <summary>
	/// Opens the gift panel and hides the gift button.
	/// </summary>
	void OnclickGift()
	{
		AudioController.Instance.SoundButtonAll();
        GameObject giftdb = Instantiate(Resources.Load("LowerMenuShop/stGift")) as GameObject;
		giftdb.transform.parent = pointMid;
		giftdb.transform.localPosition = Vector3.zero;
		Gift.SetActive(false);
	}

	public void OnClickRate()
	{
		UniRate.Instance.RateIfNetworkAvailable();
	}
  
	public void OnClickGiftCode()
    {
        Application.OpenURL("fb://page/000000000000000");
    }	

	/// <summary>
	/// These wrappers start the flash coroutines so buttons and other objects can trigger them.
	/// </summary>
	public void ChangeColortextCoin()
	{
		StartCoroutine(ChangeCoin());
	}
	public void ChangeColortextGem()
	{
		StartCoroutine(ChangeGem());
	}
	public void ChangeColortextPoint()
	{
		StartCoroutine(ChangePoint());
	}

	/// <summary>
	/// Turns the label red for 0.25 s of scaled time, then sets it to cyan (0,1,1).
	/// </summary>
	IEnumerator ChangeCoin()
	{
		textMeshCoin.color 	= new Color(1,0,0,1);
		yield return new WaitForSeconds(0.25f);
		textMeshCoin.color 	= new Color(0,1,1,1);
	}

	IEnumerator ChangePoint()
	{
		textMeshPoint.color= new Color(1,0,0,1);
		yield return new WaitForSeconds(0.25f);
		textMeshPoint.color= new Color(0,1,1,1);
	}

	IEnumerator ChangeGem()
	{
		textMeshGem.color 	= new Color(1,0,0,1);
		yield return new WaitForSeconds(0.25f);
		textMeshGem.color 	= new Color(0,1,1,1);
	}
}
