/*
 * Holds the game's shared state as static fields on a plain class, so every script reads and
 * writes the same values without creating an instance. Values persist across scene loads for the
 * life of the process. Fixed-length arrays are addressed by position: the per-hero arrays all have
 * five entries, the star arrays 42, and each mission progress array matches a receive array of the
 * same size. InappController.BuySuccess adds purchase rewards to the currency totals,
 * numberBookExp and levelPlayer, then calls SaveGameController.SaveAllGame. The startup values
 * below hold until other code overwrites them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Not a MonoBehaviour, so it needs no GameObject. Every member is static, so all callers share one
/// copy and nothing is reset when a scene loads.
/// </summary>
public class GameManager{
	public static int key_sound = 1;
	public static int key_music = 1;
	public static int key_stage = 0;//so lan 
	public static int key_stageHard = 0;

	/// <summary>
	/// InappController.BuySuccess adds rewards to these three totals with plain int addition. C#
	/// arithmetic is unchecked by default, so a sum above 2,147,483,647 wraps to a negative value;
	/// for example, 888888888 + 1300000000 gives a negative result.
	/// </summary>
	public static int totalCoin=888888888;
	public static int totalGem=888888888;
	public static int totalPoint=888888888;

	public static int rate = 0;
	public static int Tutorial = 0;

	public static int idplayer=0;

	/// <summary>
	/// levelPlayer, levelSpecialHr, ExpPlayer, openSpecial, levelSkill, nameHero, namespriteHero
	/// and nameSpriteSkill each have five entries, so any index used across them must stay in 0..4
	/// or access throws IndexOutOfRangeException. Only element 0 of levelPlayer starts nonzero;
	/// InappController.BuySuccess sets elements 2, 3 and 4 to 1 for the three character packages.
	/// </summary>
	public static int[] levelPlayer={1,0,0,0,0};
	public static int[] levelSpecialHr={0,0,0,0,0};
	/// <summary>
	/// Six zeroed entries, one more than the five-entry arrays around it, so index 5 is valid here
	/// but not in levelSpecialHr or openSpecial.
	/// </summary>
	public static int[] IncreaseSpecial = new int[6];
	/// <summary>
	/// Three entries, with element 0 starting at 2. InappController.BuySuccess only ever adds to
	/// element 2, by 1 to 3 depending on the package bought.
	/// </summary>
	public static int[] numberBookExp={2,0,0};
	public static int[] ExpPlayer={0,0,0,0,0};
	public static int[] openSpecial={1,0,0,0,0};
	/// <summary>
	/// progressMission and receive both have ten zeroed entries, and progressMissionDaily and
	/// receiveDaily both have six. Because each pair has the same size, one index fits both arrays
	/// of a pair.
	/// </summary>
	public static int[] progressMission=new int[10];
	public static int[] receive=new int[10];
	public static int[] progressMissionDaily=new int[6];
	public static int[] receiveDaily=new int[6];
	/// <summary>
	/// Stars and StarsHard each hold 42 zeroed entries, the same count as the top-level entries of
	/// DataInstace. isHard starts false.
	/// </summary>
	public static int[] Stars=new int[42];
	public static int[] StarsHard=new int[42];
	public static bool isHard=false;
	/// <summary>
	/// Vector4 is a struct, so each array slot holds its own four floats. Assigning levelSkill[i].x
	/// through the array changes the slot in place, while copying the element to a local and
	/// changing that leaves the array untouched. Each vector's four components match in count the
	/// four names in the same row of nameSpriteSkill.
	/// </summary>
	public static Vector4[] levelSkill={new Vector4(1f,1f,1f,1f),new Vector4(1f,1f,1f,1f),new Vector4(1f,1f,1f,1f),new Vector4(1f,1f,1f,1f),new Vector4(1f,1f,1f,1f)};
	/// <summary>
	/// bonusGiftStars and bonusGiftStarsHard hold six zero vectors each, far fewer than the 42
	/// entries of Stars, so an index valid for Stars can be out of range here.
	/// </summary>
	public static Vector4[] bonusGiftStars={new Vector4(0,0,0,0),new Vector4(0,0,0,0),new Vector4(0,0,0,0),new Vector4(0,0,0,0),new Vector4(0,0,0,0),new Vector4(0,0,0,0)};
	public static Vector4[] bonusGiftStarsHard={new Vector4(0,0,0,0),new Vector4(0,0,0,0),new Vector4(0,0,0,0),new Vector4(0,0,0,0),new Vector4(0,0,0,0),new Vector4(0,0,0,0)};

	/// <summary>
	/// This and the other fields below without an initializer start at 0 or false, the C# defaults
	/// for static fields.
	/// </summary>
	public static int BonusGift;

	/// <summary>
	/// Holds references to scene objects in a static list that outlives scene loads. When Unity
	/// destroys one of them, its entry stays in the list and compares equal to null through Unity's
	/// overloaded equality until it is removed.
	/// </summary>
	public static List<GameObject> AllEnemy=new List<GameObject>();
	public static int TutorialNoSave;
	public static int countAds;
	public static int ExpDie;
	public static bool isStop;
	public static bool isWinLose;

	public static bool isMSGamePlay;
	public static int stage=0;
	public static int[] complete=new int[3];

	/// <summary>
	/// Five rows of four strings, so a lookup needs a row in 0..4 and a column in 0..3.
	/// </summary>
	public static string[][] nameSpriteSkill={
        new string[]{"h1s1","h1s2","h1s3","h1s4"},
        new string[]{"h2s1","h2s2","h2s3","h2s4"},
        new string[]{"h3s1","h3s2","h3s3","h3s4"},
        new string[]{"h4s1","h4s2","h4s3","h4s4"},
        new string[]{"h5s1","h5s2","h5s3","h5s4"}
	};

	/// <summary>
	/// Five strings, matched by position with the five strings of namespriteHero.
	/// </summary>
	public static string[] nameHero={
		"Monarch",
		"Rhino",
		"Raccoon",
		"Vulture",
		"Hornet"
	};

	public static string[] namespriteHero={
		"monarchtx",
		"rhinotx",
		"raccoontx",
		"vulturetx",
		"hornettx"
	};

	/// <summary>
	/// A jagged three-level array with 42 top-level entries. Each entry has 3 to 7 rows of varying
	/// length; for example, the first entry has rows of length 1, 3 and 3. Code reading it must use
	/// each array's Length rather than assume a fixed size.
	/// </summary>
	public static int[][][] DataInstace={
        new int[][]{
            new int[]{0},
            new int[]{0,1,0},
            new int[]{1,0,0}
        },
        new int[][]{
            new int[]{2,2,0,0},
            new int[]{0,2,2,0},
            new int[]{20}
        },
        new int[][]{
            new int[]{4,4,1,0},
            new int[]{4,0,2,0},
			new int[]{1,0,0,0,0},
			new int[]{4,1,0,0,4},
			new int[]{18}
        },
        new int[][]{
            new int[]{1,3,5,3,1,5},
            new int[]{5,3,14,0,0},
			new int[]{0,0,5,3,3,0},
			new int[]{3,3,0,0,5},
			new int[]{21,0,0,3,3,5,1}
        },
        new int[][]{
            new int[]{2,0,1,2,0,0},
            new int[]{2,0,2,1,0},
			new int[]{2,2,0,0,1,1,0,0},
			new int[]{19,2,1,4,4,0,0}
        },
        new int[][]{
            new int[]{3,5,3,5,0,0},
            new int[]{3,3,1,1,0,0},
			new int[]{2,2,7,1,1},
			new int[]{2,2,1,1,1,12},
			new int[]{20,2,2,3,3,6}
        },
        new int[][]{
            new int[]{6,5,0,0},
            new int[]{6,1,0,6,14},
			new int[]{5,1,5,0,15},
			new int[]{24,6,5,6,1,0,5}
        },
        new int[][]{
            new int[]{1,3,0,1,3,0},
            new int[]{0,3,0,3,1,0},
			new int[]{3,3,0,1,0,7},
			new int[]{21,1,0,0,3,0,3}
        },
        new int[][]{
            new int[]{0,7,0},
            new int[]{2,9,2},
			new int[]{6,15,6},
			new int[]{19,0,0,5,6,6}
        },
        new int[][]{
            new int[]{3,4,3,0,0,4},
            new int[]{6,0,0,0,4,4},
			new int[]{0,0,3,5,6},
			new int[]{3,3,0,5,0,0},
			new int[]{25,0,5,5,0,8}
        },
        new int[][]{
            new int[]{4,0,0,2,0,1,0},
            new int[]{0,0,2,2,1,1,1,0,11},
			new int[]{0,0,1,1,0,4,0,2,2},
			new int[]{0,0,2,2,0,0,1,1,7},
			new int[]{19,0,1,0,2,2,1,0}
        },
        new int[][]{
            new int[]{6,0,0,6,4,1},
            new int[]{4,0,4,0,0,5},
			new int[]{9,0,0,5,6,0},
			new int[]{3,0,3,0,5,0},
			new int[]{26,5,0,5,0,0}
        },
        new int[][]{
            new int[]{1,0,4,4,1,0},
            new int[]{4,5,0,4,0,0},
			new int[]{11,0,0,6,5,0},
			new int[]{3,3,0,5,0,0},
			new int[]{25,5,5,0,1,0}
        },
        new int[][]{
            new int[]{0,6,0,4,4,6},
            new int[]{5,0,0,0,4,4},
			new int[]{0,0,6,6,0,15},
			new int[]{3,3,3,0,0,0},
			new int[]{3,5,0,0,3,0},
			new int[]{20,5,0,0,1,5,8}
        },
        new int[][]{
            new int[]{3,3,5,0,5,0},
            new int[]{3,0,0,3,1,1},
			new int[]{2,1,1,2,7},
			new int[]{1,1,1,2,12},
			new int[]{19,3,3,2,6,6,2}
        },
        new int[][]{
            new int[]{1,1,7,8},
            new int[]{9,12,2,2},
			new int[]{11,15,6,3},
			new int[]{14,5,13},
			new int[]{20,0,1,1,2,2,0,16}
        },
        new int[][]{
            new int[]{1,1,2,2,4,0},
            new int[]{4,4,4,0,2,0,0},
			new int[]{0,0,0,4,7,0,4},
			new int[]{1,0,0,1,0,6,5},
			new int[]{0,0,0,5,5,3,3},
			new int[]{26,0,0,0,5,5,8}
        },
        new int[][]{
            new int[]{1,1,1,4,4,1,0,2},
            new int[]{2,4,3,1,1,1,8},
			new int[]{3,3,0,0,1,1,1,3,0},
			new int[]{3,3,3,1,1,0,0,2,11},
			new int[]{25,2,2,1,8,0}
        },
        new int[][]{
            new int[]{2,2,4,4,2,2},
            new int[]{2,2,4,4,2,9},
			new int[]{0,2,0,2,2,12},
			new int[]{0,0,0,6,15,0},
			new int[]{23,7,0,0,0,6,6}
        },
        new int[][]{
            new int[]{5,5,1,1,1,1},
            new int[]{5,5,1,1,1,1},
			new int[]{0,0,0,5,5,5},
			new int[]{0,0,0,5,5,5},
			new int[]{1,1,1,8,5,5},
			new int[]{21,5,5,0,0,14}
        },
        new int[][]{
            new int[]{6,6,0,0,0,1},
            new int[]{6,6,0,0,0,5},
			new int[]{0,6,0,6,0,11},
			new int[]{6,0,0,6,0,15},
			new int[]{0,0,5,3,1,1},
			new int[]{0,0,0,5,5,5,14},
			new int[]{19,0,0,1,1,6,5,10,15}
        },
        new int[][]{
            new int[]{6,1,6,1,6,7},
            new int[]{0,1,6,6,6,1,8},
			new int[]{2,0,2,0,13,1,4},
			new int[]{8,0,1,0,6,6,6},
			new int[]{19,1,1,6,1,9,6}
        },
        new int[][]{
            new int[]{3,3,11,6,6,15},
            new int[]{1,1,8,13,1,1},
			new int[]{15,12,9,2,2},
			new int[]{14,8,13,1,1,1},
			new int[]{20,13,2,2,1,1,3,3}
        },
        new int[][]{
            new int[]{4,4,0,0,2,1},
            new int[]{11,4,4,1,0,1},
			new int[]{0,0,0,5,6,3},
			new int[]{0,0,0,16,3,3},
			new int[]{22,8,0,5,5,2,2,4}
        },
        new int[][]{
            new int[]{3,1,0,0,2,1,3,0},
            new int[]{0,13,0,2,2,1,0,0},
			new int[]{1,1,0,4,2,0,3},
			new int[]{0,0,3,9,1,2,2,1,6},
			new int[]{21,0,1,0,2,0,1,3,6,16}
        },
        new int[][]{
            new int[]{6,6,0,0,1,4},
            new int[]{0,0,0,4,5,4},
			new int[]{0,5,6,9,0,0},
			new int[]{0,3,3,3,0,0,5},
			new int[]{20,5,0,0,0,5}
        },
        new int[][]{
            new int[]{0,0,6,6,7,15},
            new int[]{14,8,5,1,1,5},
			new int[]{15,14,11,3,3},
			new int[]{13,14,11,3,3},
			new int[]{25,10,2,0,0,1}
        },
        new int[][]{
            new int[]{3,6,3,6,0,1},
            new int[]{3,3,5,5,0,1},
			new int[]{11,3,3,0,5,5},
			new int[]{15,6,6,0,0,0},
			new int[]{1,5,6,1,1,3},
			new int[]{3,3,14,0,0,0},
			new int[]{26,3,3,4,4,16,5,0,15}
        },
        new int[][]{
            new int[]{3,3,5,5,0,0},
            new int[]{3,3,1,1,0,0},
			new int[]{2,2,0,0,7,0},
			new int[]{13,2,1,1,1,2},
			new int[]{19,5,5,6,6,3,3}
        },
        new int[][]{
            new int[]{8,7,1,1,1},
            new int[]{9,12,2,2,2},
			new int[]{11,15,3,3,6},
			new int[]{13,14,5,5,5},
			new int[]{25,0,16,0,1,1,2,2}
        },
        new int[][]{
            new int[]{2,4,2,1,0,1},
            new int[]{4,0,4,0,2,0},
			new int[]{0,0,0,4,4,7},
			new int[]{0,0,1,1,6,4},
			new int[]{0,0,3,3,0,5},
			new int[]{20,5,5,8,0,0,0}
        },
        new int[][]{
            new int[]{4,0,1,1,1,2,4,2,1},
            new int[]{2,0,2,1,1,0,3,8,4},
			new int[]{3,3,3,0,0,1,1,1},
			new int[]{11,2,3,0,0,1,1,0},
			new int[]{22,2,2,1,1,1,0,0,3,8}
        },
        new int[][]{
            new int[]{2,4,2,4,4,2},
            new int[]{2,4,4,2,9,2},
			new int[]{0,2,2,2,0,12},
			new int[]{6,0,0,6,0,0},
			new int[]{21,0,6,6,6,0,0,7}
        },
        new int[][]{
            new int[]{5,5,1,1,1,5},
            new int[]{5,5,1,1,1,1},
			new int[]{5,5,0,5,0,0},
			new int[]{5,5,0,5,0,0},
			new int[]{1,8,1,1,5,5},
			new int[]{25,5,5,0,0,0,14}
        },
        new int[][]{
            new int[]{0,0,0,1,6,6},
            new int[]{0,0,4,6,6,6},
			new int[]{0,0,0,6,6,12},
			new int[]{0,0,0,6,6,13},
			new int[]{1,1,1,4,5,6},
			new int[]{0,0,0,5,5,11},
			new int[]{23,0,0,1,1,4,4,6,6,13,14}
        },
        new int[][]{
            new int[]{0,1,1,6,6,6,7},
            new int[]{0,0,1,6,6,6,8},
			new int[]{0,0,1,2,2,3,15},
			new int[]{0,0,1,6,6,6,8},
			new int[]{21,1,1,1,5,6,6,9}
        },
        new int[][]{
            new int[]{5,5,6,6,12,13},
            new int[]{1,1,1,1,8,15},
			new int[]{2,2,2,9,10,13},
			new int[]{1,1,1,11,15,8},
			new int[]{22,1,1,2,2,5,5,15}
        },
        new int[][]{
            new int[]{0,0,1,2,3,3},
            new int[]{0,1,1,3,3,12},
			new int[]{0,0,0,4,5,6},
			new int[]{0,0,0,5,5,16},
			new int[]{25,0,2,3,4,4,8}
        },
        new int[][]{
            new int[]{0,0,0,0,1,1,2,5,5},
            new int[]{0,0,0,1,2,2,5,6,15},
			new int[]{0,0,1,1,1,2,2,3,5,6},
			new int[]{0,0,0,1,1,2,2,5,6,9},
			new int[]{21,0,0,0,1,1,2,5,6,16}
        },
        new int[][]{
            new int[]{0,0,1,3,6,6},
            new int[]{0,0,0,3,3,4},
			new int[]{0,0,0,4,6,9},
			new int[]{0,0,0,4,5,5},
			new int[]{26,0,0,0,4,4}
        },
        new int[][]{
            new int[]{0,0,6,6,7,13},
            new int[]{1,1,4,4,8,11},
			new int[]{2,2,9,12,13},
			new int[]{5,5,11,12,15},
			new int[]{23,0,0,1,2,3,14}
        },
        new int[][]{
            new int[]{0,0,1,1,7,8},
            new int[]{2,2,3,3,9,10},
			new int[]{0,0,0,6,6,11,13,15},
			new int[]{1,1,1,4,4,12,14,16},
			new int[]{7,7,8,8,9,12,13,17},
			new int[]{24,10,10,11,11,16,14,14,15,16}
        }
    };
}
