/*
 * Charges the ultimate button. Each CountTime call adds one step and raises the fill clip by
 * 1/100; at 100 the effect and button collider are enabled. Ultimate sets isStop and shows its
 * backdrop, and Reset empties the charge. In tutorial step 0 the ultimate starts fully charged.
 */
using UnityEngine;

public class UltimateController : MonoBehaviour {

    public GameObject BGUltimate;
    public GameObject Eff;
    public BoxCollider collider;
    public tk2dClippedSprite clipUltimate;
    int countUltimate;    
	void Start () {
        if(GameManager.Tutorial == 0)
        {
        	EnableSpecial();
        }
	}

    public void CountTime()
    {
        countUltimate++;
        // The fill's y offset is count/100 minus one, e.g. 40 gives -0.6; below 100 the bar is
        // only partly shown.
        if(countUltimate<100)
        clipUltimate.ClipRect = new Rect(0, -1 + countUltimate / 100f, 1, 1);

        if (countUltimate >= 100)
        {	    
            EnableSpecial();
        }            
    }

    void EnableSpecial(){
        // Clamps the count at 100 so the bar stays full and further calls keep it enabled.
        countUltimate = 100;        
		Eff.SetActive(true);
        collider.enabled = true;
        clipUltimate.ClipRect = new Rect(0, 0, 1, 1);
    }

    public void Ultimate()
    {
        GameManager.isStop = true;
        BGUltimate.SetActive(true);
    }

    public void Reset()
    {                
        Eff.SetActive(false);
        countUltimate = 0;
        collider.enabled = false;
        clipUltimate.ClipRect = new Rect(0, -1, 1, 1);
    }
}
