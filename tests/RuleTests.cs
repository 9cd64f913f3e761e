/*
 * Drives game rules end to end through helpers inherited from Play. Each test seeds static
 * GameManager fields, opens a scene and taps named objects. It then advances time with Wait and
 * asserts on GameManager state, on-screen text and printed log lines. Balances a test does not
 * seed are expected to start at 888888888, and the assertions add to or subtract from that.
 * GameManager is static, so each test sets the values it relies on itself, mostly before Open.
 */
using System.IO;
using System.Linq;
using Heyzap;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
	[Fact]
	public void ExpStopsAtLevel60CostsGemsWithoutBooksAndSkipsALockedHero()
	{
		// Level 59 with the one book in slot 2 means a single tap of book3 reaches 60. Experience
		// then reads 0 instead of carrying over.
		GameManager.levelPlayer[0] = 59;
		GameManager.numberBookExp[2] = 1;
		Open("MenuShop");
		Tap("character");
		Tap("exp");
		Tap("book3");
		Assert.Equal(60, GameManager.levelPlayer[0]);
		Assert.Equal(0, GameManager.ExpPlayer[0]);
		// At level 60 a further book is refused, so numberBookExp[0] stays at 2 even though books
		// are in stock.
		Tap("book1");
		Assert.Equal(2, GameManager.numberBookExp[0]);
		GameManager.levelPlayer[0] = 10;
		Tap("book2");
		// With no book2 in stock, the tap is paid with 20 gems. Its 500 experience climbs four
		// levels from 10, costing 90, 102, 115 and 129, which leaves 64.
		Assert.Equal(888888888 - 20, GameManager.totalGem);
		Assert.Equal(500 - 90 - 102 - 115 - 129, GameManager.ExpPlayer[0]);
		// 3 gems is below the 20-gem price. The tap charges nothing and drops the gem counter's
		// green channel to 0, which these tests treat as the failed-purchase flash.
		GameManager.totalGem = 3;
		Tap("book2");
		Assert.Equal(0f, Named("textMeshGem").GetComponent<tk2dTextMesh>().color.g);
		Assert.Equal(3, GameManager.totalGem);
		Tap("close");
		Tap("close");
		// Hero 1 is at level 0, which is treated as locked, so book1 is neither used up nor
		// applied.
		GameManager.idplayer = 1;
		Tap("character");
		Tap("exp");
		Tap("book1");
		Assert.Equal(0, GameManager.levelPlayer[1]);
		Assert.Equal(0, GameManager.ExpPlayer[1]);
		Assert.Equal(2, GameManager.numberBookExp[0]);
	}

	[Fact]
	public void ASkillStopsAtTheHeroLevelItsPriceRisesAndALockedHeroGetsAPopup()
	{
		GameManager.levelPlayer[0] = 2;
		Open("MenuShop");
		Tap("skill");
		Tap("upgrade1");
		// After the first upgrade the shown price rises to 148.
		Assert.Equal("148", Text("textmeshprice0"));
		// x already equals the hero level of 2, so this tap is refused and only the first 124
		// coins are deducted.
		Tap("upgrade1");
		Assert.Equal(2f, GameManager.levelSkill[0].x);
		Assert.Equal(888888888 - 124, GameManager.totalCoin);
		// 10 coins cannot pay for upgrade2, so y stays 1 and the coin counter flashes.
		GameManager.totalCoin = 10;
		Tap("upgrade2");
		Assert.Equal(1f, GameManager.levelSkill[0].y);
		Assert.Equal(0f, Named("textMeshCoin").GetComponent<tk2dTextMesh>().color.g);
		// next moves to hero 1. Its level 0 makes the upgrade print a popup and leave
		// levelSkill[1].x at 1.
		Tap("next");
		Tap("upgrade1");
		Assert.True(Printed("popup: Hero locked!"));
		Assert.Equal(1f, GameManager.levelSkill[1].x);
	}

	[Fact]
	public void HeroesThreeAndFourCostGemsAndTooLittleMoneyFlashesAndUnlocksNothing()
	{
		GameManager.totalCoin = 100;
		GameManager.totalGem = 400;
		Open("MenuShop");
		Tap("back");
		Wait(0.6f);
		Tap("unlock");
		// Hero 4 costs 350 gems (400 − 350 = 50), and coins are untouched. Only a successful
		// unlock changes idplayer.
		Assert.Equal(1, GameManager.levelPlayer[4]);
		Assert.Equal(4, GameManager.idplayer);
		Assert.Equal(50, GameManager.totalGem);
		Assert.Equal(100, GameManager.totalCoin);
		Tap("back");
		Wait(0.6f);
		Tap("unlock");
		// Hero 3 also costs gems. 50 is too few, so its level stays 0 and the gem counter flashes.
		Assert.Equal(0, GameManager.levelPlayer[3]);
		Assert.Equal(0f, Named("textMeshGem").GetComponent<tk2dTextMesh>().color.g);
		Tap("back");
		Wait(0.6f);
		Tap("unlock");
		// Hero 2 costs coins. 100 is too few, so the coin counter flashes and idplayer stays at
		// the last hero actually unlocked.
		Assert.Equal(0, GameManager.levelPlayer[2]);
		Assert.Equal(0f, Named("textMeshCoin").GetComponent<tk2dTextMesh>().color.g);
		Assert.Equal(4, GameManager.idplayer);
	}

	[Fact]
	public void TheTopSpecialLevelCostsNothingAndTooFewPointsFlash()
	{
		// Level 7 counts as the top level: the price reads Max and an upgrade changes neither the
		// level nor the points.
		GameManager.levelSpecialHr[0] = 7;
		Open("MenuShop");
		Tap("special");
		Assert.Equal("Max", Text("textMeshPrice"));
		Tap("upgrade");
		Assert.Equal(7, GameManager.levelSpecialHr[0]);
		Assert.Equal(888888888, GameManager.totalPoint);
		Tap("close");
		GameManager.levelSpecialHr[0] = 0;
		// From level 0, 220 points is short of the first price, so neither levelSpecialHr nor
		// IncreaseSpecial moves.
		GameManager.totalPoint = 220;
		Tap("special");
		Tap("upgrade");
		Assert.Equal(0, GameManager.levelSpecialHr[0]);
		Assert.Equal(0, GameManager.IncreaseSpecial[0]);
		Assert.Equal(0f, Named("textMeshPoint").GetComponent<tk2dTextMesh>().color.g);
	}

	[Fact]
	public void SkillDamageFollowsItsLevelAndWaitsForItsCooldown()
	{
		GameManager.levelSkill[0].y = 3;
		Open("GamePlay");
		GameObject enemy = (GameObject)Object.Instantiate(Resources.Load("Enemy/0"), new Vector3(-1, -1.45f, 0), Quaternion.identity);
		GameManager.AllEnemy.Add(enemy);
		EnemyController target = enemy.GetComponent<EnemyController>();
		target.hp = 10000;
		// 124 ATK x 170% + 278 + 111 for each level above the first.
		Tap("skill2");
		// At level 3: 124 × 1.7 = 210.8, plus 278 + 2 × 111 = 500, gives 710.8, which is taken as
		// 710.
		Assert.Equal(10000 - 710, target.hp);
		// At 8.5 s the skill is still cooling down, so this tap does nothing. After another 0.6 s
		// (9.1 s in all) the third tap lands.
		Wait(8.5f);
		Tap("skill2");
		Assert.Equal(10000 - 710, target.hp);
		Wait(0.6f);
		Tap("skill2");
		Assert.Equal(10000 - 1420, target.hp);
	}

	[Fact]
	public void ResultsKeepTheBestStarsMoveTheKeyOnlyForwardAndKeepTheModesApart()
	{
		// Stage 3 already holds 3 stars and key_stage is ahead at 5. A 2-star win must keep the 3
		// stars, show +0 gems and leave key_stage alone.
		GameManager.key_stage = 5;
		GameManager.stage = 3;
		GameManager.Stars[3] = 3;
		GameManager.countAds = 2;
		Open("GamePlay");
		// Below half of its HP, the hero wins two stars.
		Find<PlayerController>().GetHit(632);
		Find<UIGamePlayController>().Win();
		Wait(2.1f);
		Assert.Equal(2, Named("win-panel").GetComponent<SystemWinController>().Stars.Count(star => star.activeSelf));
		Assert.Equal("+0", Text("textMeshGem"));
		Assert.Equal(3, GameManager.Stars[3]);
		Assert.Equal(2, GameManager.numberBookExp[0]);
		Assert.Equal(5, GameManager.key_stage);
		Assert.Equal(4, GameManager.stage);
		Assert.True(Printed("ads: interstitial shown"));
		// Hard mode keeps its own records. A 3-star win on stage 0 fills StarsHard[0], pays 3 gems
		// and moves key_stageHard to 1, while Stars[0] and key_stage stay as they were.
		GameManager.isHard = true;
		GameManager.stage = 0;
		Tap("home");
		Wait(3);
		Tap("battle");
		Tap("stage1");
		Tap("play");
		Wait(4);
		Find<UIGamePlayController>().Win();
		Wait(2.1f);
		Assert.Equal(3, GameManager.StarsHard[0]);
		Assert.Equal(0, GameManager.Stars[0]);
		Assert.Equal(4, GameManager.numberBookExp[0]);
		Assert.Equal("+3", Text("textMeshGem"));
		Assert.Equal(888888888 + 3, GameManager.totalGem);
		Assert.Equal(1, GameManager.key_stageHard);
		Assert.Equal(5, GameManager.key_stage);
	}

	[Fact]
	public void WinAndLoseEachSettleOnceAndExcludeTheOther()
	{
		Open("GamePlay");
		PlayerController hero = Find<PlayerController>();
		// The second lethal hit and the later Win must not settle again. There is one lose panel,
		// no win panel and no stars, and countAds ends at 1.
		hero.GetHit(100000);
		hero.GetHit(100000);
		Find<UIGamePlayController>().Win();
		Wait(2.1f);
		Assert.Single(Engine.Objects, go => go.name == "lose-panel");
		Assert.Null(Named("win-panel"));
		Assert.Equal(0, GameManager.Stars[0]);
		Assert.Equal(1, GameManager.countAds);
		Tap("replay");
		Wait(4);
		Assert.Equal("GamePlay", Engine.scene);
		// After replay the order is reversed: Win settles first, so the later lethal hit adds no
		// lose panel.
		Find<UIGamePlayController>().Win();
		Find<PlayerController>().GetHit(100000);
		Wait(2.1f);
		Assert.Null(Named("lose-panel"));
		Assert.NotNull(Named("win-panel"));
		Tap("home");
		Assert.Equal("LoadingShop", Engine.scene);
	}

	[Fact]
	public void StarGiftsOpenAtTheirStarCountOnlyOnceAndOnlyInTheirMode()
	{
		// Five stages at 3 stars give 15 stars, enough for gift9 and gift15 but not gift21.
		GameManager.key_stage = 6;
		for (int i = 0; i < 5; i++) GameManager.Stars[i] = 3;
		Open("SelectMap");
		Assert.True(Can("gift9"));
		Assert.True(Can("gift15"));
		Assert.False(Can("gift21"));
		// gift9 pays 5 gems, sets bonusGiftStars[0].x to 1, greys its sprite and cannot be claimed
		// again.
		Tap("gift9");
		Assert.Equal(888888888 + 5, GameManager.totalGem);
		Assert.Equal(1f, GameManager.bonusGiftStars[0].x);
		Assert.False(Can("gift9"));
		Assert.Equal("SLgiftGray", Named("gift9").GetComponent<tk2dSprite>().spriteName);
		Tap("receive");
		Tap("gift15");
		// gift15 adds 10 more gems, bringing the total to +15.
		Assert.Equal(888888888 + 15, GameManager.totalGem);
		Tap("receive");
		// Normal-mode stars do not count in hard mode, so neither gift opens and
		// bonusGiftStarsHard stays 0.
		Tap("hard");
		Assert.False(Can("gift9") || Can("gift15"));
		Assert.Equal(0f, GameManager.bonusGiftStarsHard[0].x);
	}

	[Fact]
	public void EachProductGrantsItsOwnRewardAndAnUnknownOneNothing()
	{
		Open("Menu");
		(string id, int coin, int gem, int point, int books, int hero)[] products =
		{
			(InappController.coin_6000, 6000, 0, 0, 0, -1),
			(InappController.coin_20000, 30000, 0, 0, 0, -1),
			(InappController.coin_30000, 50000, 0, 0, 0, -1),
			(InappController.gem_60, 0, 80, 0, 0, -1),
			(InappController.gem_200, 0, 300, 0, 0, -1),
			(InappController.mPackage, 15000, 150, 2000, 2, -1),
			(InappController.gPackage, 30000, 300, 3000, 3, -1),
			(InappController.raccoonPackage, 10000, 100, 1000, 1, 2),
			(InappController.vulturePackage, 28000, 200, 2800, 3, 3),
			(InappController.hornetPackage, 20000, 150, 2000, 2, 4),
			("com.example.unknown", 0, 0, 0, 0, -1),
		};
		// Each product is judged by the change it makes to the balances. After every purchase the
		// save file must hold the new coin total.
		foreach (var product in products)
		{
			int coin = GameManager.totalCoin, gem = GameManager.totalGem, point = GameManager.totalPoint, books = GameManager.numberBookExp[2];
			InappController.BuySuccess(product.id);
			Assert.Equal((coin + product.coin, gem + product.gem, point + product.point, books + product.books),
				(GameManager.totalCoin, GameManager.totalGem, GameManager.totalPoint, GameManager.numberBookExp[2]));
			if (product.hero >= 0) Assert.Equal(1, GameManager.levelPlayer[product.hero]);
			Assert.Contains("totalCoin=" + GameManager.totalCoin, File.ReadAllLines(save));
		}
		// Heroes 2, 3 and 4 come from the packages, and hero 1 is never granted.
		Assert.Equal(new[] { 1, 0, 1, 1, 1 }, GameManager.levelPlayer);
	}

	[Fact]
	public void NoVideoReadyShowsAnErrorAndAnUnfinishedOneGrantsNothing()
	{
		Open("MenuShop");
		// With no video ready, watch logs a failure and shows an error popup without paying
		// anything.
		HZIncentivizedAd.ready = false;
		Tap("gift");
		Tap("watch");
		Assert.True(Printed("analytics: GiftVideoFail Failed=1"));
		Assert.True(Printed("popup: Opps / Faild to load ads!"));
		Assert.Equal((888888888, 888888888), (GameManager.totalCoin, GameManager.totalGem));
		Assert.True(HZIncentivizedAd.IsAvailable());
		AdsVideoController.ShowAds();
		int coin = GameManager.totalCoin, gem = GameManager.totalGem;
		// An incomplete result shows a popup and grants nothing.
		HZIncentivizedAd.listener("incentivized_result_incomplete", "");
		Assert.True(Printed("popup: Opps / Not completed Ads!"));
		Assert.Equal((coin, gem), (GameManager.totalCoin, GameManager.totalGem));
	}

	[Fact]
	public void AValueNeverSavedKeepsItsStartingValue()
	{
		// Only these two keys are saved, so every other value keeps its starting value. In
		// levelSkill[0], y takes 4 while x, z and w stay 1.
		File.WriteAllLines(save, new[] { "totalCoin=5", "levelSkill0y=4" });
		Open("Menu");
		Assert.Equal(5, GameManager.totalCoin);
		Assert.Equal(888888888, GameManager.totalGem);
		Assert.Equal(new Vector4(1, 4, 1, 1), GameManager.levelSkill[0]);
		Assert.Equal(new[] { 1, 0, 0, 0, 0 }, GameManager.levelPlayer);
	}
}
