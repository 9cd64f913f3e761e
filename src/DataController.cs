/// <summary>
/// Holds fixed balance numbers as public static arrays and has no methods. The tables cover HP,
/// ATK, Def and Crit stats, skill values, an experience table and per-index drop amounts. The Hr
/// and skill tables have five rows read in parallel, so index i in one table pairs with index i in
/// the others; the skill tables add a second index over four columns. No field is readonly, so any
/// code can change an entry, and that change is seen everywhere for the rest of the run.
/// </summary>
public class DataController
{
    /// <summary>
    /// InfoBaseHPHr and IncreaseHPHr are float, unlike every other stat table here, so arithmetic
    /// that combines them with the int maxHPHr is done in float.
    /// </summary>
    public static float[] InfoBaseHPHr = new float[]
    {
        1140f,
        1568f,
        1910f,
        2309f,
        2594f
    };

    public static float[] IncreaseHPHr = new float[]
    {
        228f,
        273f,
        312f,
        421f,
        478f
    };

    public static int[] InfoBaseATKHr = new int[]
    {
        124,
        148,
        186,
        229,
        260
    };

    public static int[] IncreaseATKHr = new int[]
    {
        25,
        30,
        37,
        46,
        52
    };

    public static int[] InfoBaseDefHr = new int[]
    {
        32,
        38,
        48,
        59,
        67
    };

    public static int[] IncreaseDefHr = new int[]
    {
        7,
        8,
        10,
        12,
        14
    };

    /// <summary>
    /// Each maxCritHr entry is exactly 16 above its InfoCritHr entry, for example 10 → 26 and 16 →
    /// 32. The HP, ATK and Def max tables follow no such fixed offset from their base tables; for
    /// ATK, 2863 − 124 = 2739 but 3182 − 148 = 3034.
    /// </summary>
    public static int[] InfoCritHr = new int[]
    {
        10,
        10,
        12,
        12,
        16
    };

    public static int[] maxHPHr = new int[]
    {
        24732,
        27615,
        32028,
        37088,
        40736
    };

    public static int[] maxATKHr = new int[]
    {
        2863,
        3182,
        3633,
        4207,
        4592
    };

    public static int[] maxDefHr = new int[]
    {
        499,
        564,
        692,
        821,
        947
    };

    public static int[] maxCritHr = new int[]
    {
        26,
        26,
        28,
        28,
        32
    };

    /// <summary>
    /// Experience needed for each level, indexed by level - 1. The final 0 marks level 60, and
    /// code that divides by it or compares against it needs to handle that case.
    /// </summary>
    public static int[] MaxExpHr = new int[]
    {
        30,
        41,
        43,
        46,
        50,
        56,
        63,
        71,
        80,
        90,
        102,
        115,
        129,
        144,
        160,
        178,
        197,
        217,
        238,
        260,
        284,
        309,
        335,
        362,
        390,
        420,
        451,
        483,
        516,
        550,
        586,
        623,
        661,
        700,
        740,
        782,
        825,
        869,
        914,
        960,
        1008,
        1057,
        1107,
        1158,
        1210,
        1264,
        1319,
        1375,
        1432,
        1490,
        1550,
        1611,
        1673,
        1736,
        1800,
        1866,
        1933,
        2001,
        2070,
        0
    };

    /// <summary>
    /// Every skill table has five rows of four columns, read as [row][column]; a row outside 0–4 or
    /// a column outside 0–3 throws IndexOutOfRangeException.
    /// </summary>
    public static int[][] priceBaseSkill = new int[][]
    {
        new int[]
        {
            124,
            142,
            163,
            211
        },
        new int[]
        {
            136,
            156,
            179,
            232
        },
        new int[]
        {
            142,
            163,
            187,
            242
        },
        new int[]
        {
            148,
            170,
            195,
            253
        },
        new int[]
        {
            161,
            184,
            211,
            274
        }
    };

    /// <summary>
    /// Row 2 here shares its first value, 214, with row 1, and columns 2 and 3 of rows 2 and 4 both
    /// hold 509, so values are not unique across rows.
    /// </summary>
    public static int[][] dmgBaseSkill = new int[][]
    {
        new int[]
        {
            185,
            278,
            421,
            756
        },
        new int[]
        {
            214,
            293,
            436,
            799
        },
        new int[]
        {
            214,
            381,
            509,
            843
        },
        new int[]
        {
            244,
            366,
            509,
            858
        },
        new int[]
        {
            273,
            381,
            538,
            946
        }
    };

    /// <summary>
    /// Each entry equals 40% of the matching dmgBaseSkill entry rounded down, for example 214 × 0.4
    /// = 85.6 → 85 and 756 × 0.4 = 302.4 → 302. Editing one table without the other breaks that
    /// ratio.
    /// </summary>
    public static int[][] IncreaseDmg = new int[][]
    {
        new int[]
        {
            74,
            111,
            168,
            302
        },
        new int[]
        {
            85,
            117,
            174,
            319
        },
        new int[]
        {
            85,
            152,
            203,
            337
        },
        new int[]
        {
            97,
            136,
            203,
            343
        },
        new int[]
        {
            109,
            152,
            215,
            378
        }
    };

    /// <summary>
    /// Each entry equals 20% of the matching priceBaseSkill entry rounded down, for example 163 ×
    /// 0.2 = 32.6 → 32 and 274 × 0.2 = 54.8 → 54.
    /// </summary>
    public static int[][] IncreasePrice = new int[][]
    {
        new int[]
        {
            24,
            28,
            32,
            42
        },
        new int[]
        {
            27,
            31,
            35,
            46
        },
        new int[]
        {
            28,
            32,
            37,
            48
        },
        new int[]
        {
            29,
            34,
            39,
            50
        },
        new int[]
        {
            32,
            36,
            42,
            54
        }
    };

    /// <summary>
    /// All values are whole numbers between 120 and 510, and each row rises from its first column
    /// to its fourth.
    /// </summary>
    public static int[][] percentSkill = new int[][]
    {
        new int[]
        {
            120,
            170,
            220,
            380
        },
        new int[]
        {
            140,
            180,
            230,
            410
        },
        new int[]
        {
            140,
            240,
            280,
            440
        },
        new int[]
        {
            160,
            230,
            280,
            450
        },
        new int[]
        {
            180,
            240,
            300,
            510
        }
    };

    /// <summary>
    /// The fourth column is 28 in every row; only the first three columns differ between rows, and
    /// each row rises from left to right.
    /// </summary>
    public static float[][] timeCoolDown = new float[][]
    {
        new float[]
        {
            5,
            9,
            16,
            28
        },
        new float[]
        {
            5,
            9,
            15,
            28
        },
        new float[]
        {
            4,
            9,
            16,
            28
        },
        new float[]
        {
            4,
            8,
            17,
            28
        },
        new float[]
        {
            5,
            8,
            15,
            28
        }
    };

    /// <summary>
    /// Five rows of eight entries. The first seven values in a row rise steadily and keep rising
    /// into the next row, as with 862 then 947. Every row ends in 0, which reads as a zero price if
    /// that position is indexed.
    /// </summary>
    public static int[][] priceUpgradeSpecial = new int[][]
    {
        new int[]
        {
            221,
            359,
            476,
            583,
            681,
            774,
            862,
            0
        },
        new int[]
        {
            947,
            1028,
            1107,
            1184,
            1258,
            1330,
            1401,
            0
        },
        new int[]
        {
            1471,
            1539,
            1605,
            1671,
            1735,
            1799,
            1861,
            0
        },
        new int[]
        {
            1923,
            1984,
            2044,
            2103,
            2162,
            2219,
            2277,
            0
        },
        new int[]
        {
            2333,
            2389,
            2445,
            2500,
            2554,
            2608,
            2662,
            0
        }
    };

    /// <summary>
    /// All five rows hold the same four strings, so a lookup returns the same name for a given
    /// column whatever the row.
    /// </summary>
    public static string[][] nameSkill = new string[][]
    {
        new string[]
        {
            "Skill1",
            "Skill2",
            "Skill3",
            "Skill4"
        },
        new string[]
        {
            "Skill1",
            "Skill2",
            "Skill3",
            "Skill4"
        },
        new string[]
        {
            "Skill1",
            "Skill2",
            "Skill3",
            "Skill4"
        },
        new string[]
        {
            "Skill1",
            "Skill2",
            "Skill3",
            "Skill4"
        },
        new string[]
        {
            "Skill1",
            "Skill2",
            "Skill3",
            "Skill4"
        }
    };

    /// <summary>
    /// Holds 42 entries in six runs of seven and is read in parallel with ExpDie. Indexes 0–6 give
    /// 7, indexes 7–13 give 11, and so on up to indexes 35–41, which give 30. An index of 42 or
    /// more throws.
    /// </summary>
    public static int[] goldsDrop = new int[]
    {
        7,
        7,
        7,
        7,
        7,
        7,
        7,
        11,
        11,
        11,
        11,
        11,
        11,
        11,
        15,
        15,
        15,
        15,
        15,
        15,
        15,
        18,
        18,
        18,
        18,
        18,
        18,
        18,
        25,
        25,
        25,
        25,
        25,
        25,
        25,
        30,
        30,
        30,
        30,
        30,
        30,
        30
    };

    /// <summary>
    /// Follows the same runs of seven as goldsDrop, rising by one per run from 2 to 7. Index 8
    /// therefore gives 11 from goldsDrop and 3 from this table, and index 41 gives 30 and 7.
    /// </summary>
    public static int[] ExpDie = new int[]
    {
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        3,
        3,
        3,
        3,
        3,
        3,
        3,
        4,
        4,
        4,
        4,
        4,
        4,
        4,
        5,
        5,
        5,
        5,
        5,
        5,
        5,
        6,
        6,
        6,
        6,
        6,
        6,
        6,
        7,
        7,
        7,
        7,
        7,
        7,
        7
    };
}
