/*
 * Fills a hero info panel for one hero index: four skill level labels and icons, the hero name
 * sprite, computed HP/ATK/DEF/CRIT texts and four clipped stat bars. SetInfoCharacter is the entry
 * point. SetTextInfo stores the computed stats in the HP/ATK/DEF/CRIT fields, and SetClip reads
 * those fields, so SetClip must run after SetTextInfo for the same hero.
 */
using UnityEngine;

public class InfoCharacterController : MonoBehaviour {

	public tk2dSprite[] iconSkill;
	public tk2dSprite textMeshNameHr;
	public tk2dTextMesh[] textmeshLevelSkill;
	public tk2dTextMesh textmeshLevelHr;
	public tk2dTextMesh textMeshHp;
	public tk2dTextMesh textMeshAtk;
	public tk2dTextMesh textMeshDef;
	public tk2dTextMesh textMeshCrit;
	public tk2dClippedSprite[] clipInfo;		

	int HP;
    int ATK;
    int DEF;
    int CRIT;
	public void SetInfoCharacter(int id)
	{		
		

		// The four skill levels come from the x, y, z and w components of levelSkill[id], so
		// textmeshLevelSkill needs at least four entries.
		textmeshLevelSkill[0].text =   "Lv" + GameManager.levelSkill[id].x;
		textmeshLevelSkill[1].text =   "Lv" + GameManager.levelSkill[id].y;
		textmeshLevelSkill[2].text =   "Lv" + GameManager.levelSkill[id].z;
		textmeshLevelSkill[3].text =   "Lv" + GameManager.levelSkill[id].w;

		// Commit is called here only for the first iconSkill.Length labels, so iconSkill must not
		// be longer than textmeshLevelSkill.
		for(int i = 0 ; i< iconSkill.Length;i++)
		{
			iconSkill[i].SetSprite (GameManager.nameSpriteSkill[id][i]); 
			textmeshLevelSkill[i].Commit();	
		}

		textMeshNameHr.SetSprite (GameManager.namespriteHero[id]);

		// A hero with level 0 or below is shown with level 1 stats.
		if(GameManager.levelPlayer[id] > 0)
		{
			SetTextInfo(GameManager.levelPlayer[id],id);

		}else 
		{
			SetTextInfo(1,id);
		}
		SetClip(id);

	}

	void SetTextInfo(int Level,int idHr)
	{
		// Each stat is base plus special bonus plus per-level increase times (Level - 1). For
		// example, base 100, bonus 10, increase 20 at level 3 gives 150.
		HP = (int) (DataController.InfoBaseHPHr[idHr] + GameManager.IncreaseSpecial[0] + DataController.IncreaseHPHr[idHr] * (Level - 1)) ;
		ATK = DataController.InfoBaseATKHr[idHr] + GameManager.IncreaseSpecial[1] + DataController.IncreaseATKHr[idHr] * (Level - 1);
        DEF = DataController.InfoBaseDefHr[idHr] + GameManager.IncreaseSpecial[2] + DataController.IncreaseDefHr[idHr] * (Level - 1);
        // Crit has no per-level growth.
        CRIT = DataController.InfoCritHr[idHr] + GameManager.IncreaseSpecial[3];

		textmeshLevelHr.text     = "Lv " + Level.ToString();
		textmeshLevelHr.Commit();	
		textMeshHp.text     	 = HP.ToString();
		textMeshHp.Commit();
		textMeshAtk.text    	 = ATK.ToString();
		textMeshAtk.Commit();
		textMeshDef.text    	 = DEF.ToString();
		textMeshDef.Commit();
		textMeshCrit.text   	 = CRIT.ToString() +"%";
		textMeshCrit.Commit();	
	}

	void SetClip(int idHr)
	{
		// The x offset is stat/max minus one: a stat equal to max gives 0 (full bar), and half of
		// max gives -0.5. The float cast keeps the ratio from truncating to 0.
		clipInfo[0].ClipRect = new Rect( -1+ (float)HP/DataController.maxHPHr[idHr] , 0, 1, 1) ;
		clipInfo[1].ClipRect = new Rect( -1+ (float)ATK/DataController.maxATKHr[idHr]  , 0, 1, 1);
		clipInfo[2].ClipRect = new Rect( -1+ (float)DEF/DataController.maxDefHr[idHr]  , 0, 1, 1) ;
		clipInfo[3].ClipRect = new Rect( -1+ (float)CRIT/DataController.maxCritHr[idHr] , 0, 1, 1) ;
	}
	
}
