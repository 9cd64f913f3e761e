/*
 * Each test plays the game through the scaffolding in Play: Open loads the Menu scene and then the
 * asked-for scene, Wait advances engine time, Tap presses a button by its object's name, and the
 * asserts read GameManager's static fields, committed text, printed output and this test's save
 * file. Play's constructor resets the engine and GameManager before every test and sets Tutorial
 * to 5, so a test that needs other starting values sets them before Open. Every Tap and Wait also
 * fails the test if the engine printed a line starting with "error".
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HedgehogTeam.EasyTouch;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>One test for each thing the game does, from the title screen to the rate prompt.</summary>
public class JobTests : Play
{
	/// <summary>
	/// Over 40 frame steps the start button's alpha is only ever 0 or 1, and both values appear, so
	/// it blinks. By the end of those steps the background animation has moved from "start" to
	/// "putong".
	/// </summary>
	[Fact]
	public void TitleAnimatesAndATapGoesThroughLoadingToTheHeroShop()
	{
		Open("Menu");
		SkeletonAnimation background = Find<SkeletonAnimation>();
		Assert.Equal("start", background.state.animation);
		HashSet<float> blink = new HashSet<float>();
		for (int i = 0; i < 40; i++)
		{
			Wait(Engine.Step);
			blink.Add(Named("start").GetComponent<tk2dSprite>().color.a);
		}
		Assert.Equal(new HashSet<float> { 0f, 1f }, blink);
		Assert.Equal("putong", background.state.animation);
		// The third argument is the precision: the logo's scale must be 1 to three decimal places.
		Assert.Equal(1f, Named("logo").transform.localScale.x, 3);
		Tap("start");
		// The scene changes at the end of a frame, so some time must pass before Engine.scene can
		// show it.
		Wait(0.3f);
		Assert.Equal("LoadingShop", Engine.scene);
		Wait(3);
		Assert.Equal("MenuShop", Engine.scene);
	}

	[Fact]
	public void LoadingFillsItsBarSavesAndLoadsTheNextScene()
	{
		// This is set before Open so that the save at the end of loading has a known value to look
		// for.
		GameManager.totalCoin = 1234;
		Open("LoadingGamePlay");
		tk2dClippedSprite bar = Find<tk2dClippedSprite>();
		Wait(0.4f);
		// The bar's ClipRect.x rises from a negative value toward 0: it lies between -0.9 and -0.3
		// at 0.4 s and is about 0 by 3.2 s.
		Assert.InRange(bar.ClipRect.x, -0.9f, -0.3f);
		Wait(2.8f);
		Assert.InRange(bar.ClipRect.x, -0.01f, 0.01f);
		Assert.Contains("totalCoin=1234", File.ReadAllLines(save));
		Wait(0.5f);
		Assert.Equal("GamePlay", Engine.scene);
		// LoadingShop still shows its own scene at 1.5 s and reaches MenuShop by 3 s.
		Open("LoadingShop");
		Wait(1.5f);
		Assert.Equal("LoadingShop", Engine.scene);
		Wait(1.5f);
		Assert.Equal("MenuShop", Engine.scene);
	}

	[Fact]
	public void ProgressIsSavedAndReadBackAtTheNextStart()
	{
		Open("MenuShop");
		GameManager.key_music = 0;
		GameManager.totalGem = 77;
		GameManager.levelPlayer[2] = 9;
		GameManager.StarsHard[41] = 2;
		GameManager.levelSkill[1] = new Vector4(2, 3, 4, 5);
		GameManager.bonusGiftStarsHard[5].z = 1;
		SaveGameController.SaveAllGame();
		// Restart sets GameManager back to its starting values but leaves PLAYERPREFS_FILE
		// unchanged. The values read back below can therefore only come from the file that
		// SaveAllGame wrote.
		Restart();
		Open("MenuShop");
		Assert.Equal(77, GameManager.totalGem);
		Assert.Equal(9, GameManager.levelPlayer[2]);
		Assert.Equal(2, GameManager.StarsHard[41]);
		Assert.Equal(new Vector4(2, 3, 4, 5), GameManager.levelSkill[1]);
		Assert.Equal(1f, GameManager.bonusGiftStarsHard[5].z);
		// key_music set to 0 before the save comes back as muted background music.
		Assert.True(Find<AudioController>().BGmusic.mute);
	}

	[Fact]
	public void TheHeroShopShowsAHeroAndUnlocksItForCoins()
	{
		Open("MenuShop");
		Tap("next");
		// The wait lets the shop finish moving to the second hero before its name sprite and texts
		// are read.
		Wait(0.6f);
		Assert.Equal("rhinotx", Named("textMeshNameHero").GetComponent<tk2dSprite>().spriteName);
		Assert.Equal("1568", Text("textMeshInfo1"));
		Assert.Equal("30000", Text("textMeshPrice"));
		Tap("unlock");
		// 888888888 is the starting coin, gem and point balance that these tests expect. Unlocking
		// removes exactly the 30000 shown as the price.
		Assert.Equal(888888888 - 30000, GameManager.totalCoin);
		Assert.Equal(1, GameManager.levelPlayer[1]);
		Assert.Equal(1, GameManager.idplayer);
		Assert.False(Can("unlock"));
		// Named returns only active objects, so null means the price text is no longer on screen.
		Assert.Null(Named("textMeshPrice"));
	}

	[Fact]
	public void TheCharacterPanelShowsTheHeroOpensItsPanelsClosesAndStartsTheBattleFromTheMap()
	{
		// Set before Open so that the character panel shows the HP of a level-3 hero.
		GameManager.levelPlayer[0] = 3;
		Open("MenuShop");
		Tap("character");
		Assert.Equal("1596", Text("textMeshHp"));
		Assert.False(Can("play"));
		Tap("exp");
		Assert.NotNull(Find<UpgradeExpController>());
		Tap("close");
		Tap("skill");
		Assert.NotNull(Find<UpgradeSkillController>());
		Tap("close");
		// The first close shuts the skill panel and the second shuts the character panel.
		Tap("close");
		Assert.Null(Find<SystemCharacterController>());
		Open("SelectMap");
		Tap("stage1");
		Tap("play");
		Assert.Equal("LoadingGamePlay", Engine.scene);
		// The map's "stage1" button sets stage 0, so stage numbers in button names start at 1 and
		// GameManager.stage starts at 0.
		Assert.Equal(0, GameManager.stage);
	}

	[Fact]
	public void ABookGivesExpThatRaisesSeveralLevels()
	{
		Open("MenuShop");
		Tap("character");
		Tap("exp");
		Tap("book1");
		// 100 exp: 30 to level 2, 41 to level 3, 29 left of the 43 that level 3 needs.
		Assert.Equal(3, GameManager.levelPlayer[0]);
		Assert.Equal(29, GameManager.ExpPlayer[0]);
		Assert.Equal(1, GameManager.numberBookExp[0]);
		Assert.Equal("29/43", Text("textMeshExp"));
		Assert.Equal("Lv 3", Text("textmeshLevelHr"));
		Tap("close");
		Tap("close");
		// After both panels close, the shop's own info text shows the new level.
		Assert.Equal("3", Text("textMeshInfo0"));
	}

	[Fact]
	public void CoinsRaiseASkill()
	{
		GameManager.levelPlayer[0] = 5;
		Open("MenuShop");
		Tap("skill");
		Tap("upgrade1");
		Assert.Equal(2f, GameManager.levelSkill[0].x);
		// The first skill upgrade costs 124 coins, and the price shown afterwards is 148.
		Assert.Equal(888888888 - 124, GameManager.totalCoin);
		Assert.Equal("Lv 2", Text("textMeshlevelSkill0"));
		Tap("back");
		Tap("back");
		Assert.Equal("148", Text("textmeshprice0"));
	}

	[Fact]
	public void PointsRaiseTheSpecialLevelAndTheStatsGrow()
	{
		Open("MenuShop");
		Tap("special");
		Tap("upgrade");
		// The first special upgrade costs 221 points. The next one is priced 359, and the
		// increases from it reach the character panel's HP.
		Assert.Equal(888888888 - 221, GameManager.totalPoint);
		Assert.Equal(1, GameManager.levelSpecialHr[0]);
		Assert.Equal(new[] { 228, 25, 7, 1, 0, 0 }, GameManager.IncreaseSpecial);
		Assert.Equal("359", Text("textMeshPrice"));
		Tap("close");
		Tap("character");
		Assert.Equal("1368", Text("textMeshHp"));
	}

	[Fact]
	public void TheShopOpensTheTabOfItsButtonAndABuyStartsAPurchase()
	{
		Open("MenuShop");
		Tap("add-gem");
		// The gem button opens the shop on its gem tab, so the coin tab is not active.
		Assert.NotNull(Named("gems"));
		Assert.Null(Named("coins"));
		Tap("buy2");
		Assert.True(Printed("store: purchase of " + InappController.gem_200));
		Tap("close");
		Assert.Null(Find<SystemShopController>());
	}

	[Fact]
	public void TheMapShowsOpenAndClosedStagesOfEachModeAndItsPacks()
	{
		// Stars uses 0-based indexes while stage names start at 1, so Stars[7] belongs to
		// "stage8". With key_stage 8, stage 9 is open without stars and stage 10 is closed, and
		// the map opens on its second page.
		GameManager.key_stage = 8;
		GameManager.Stars[7] = 2;
		Open("SelectMap");
		Assert.Equal("SLstgnumber2", Named("SpriteMap").GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(2, Named("stage8").GetComponent<StageController>().Stars.Count(star => star.activeSelf));
		Assert.Equal("SLStgopen", Named("stage9").GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(0, Named("stage9").GetComponent<StageController>().Stars.Count(star => star.activeSelf));
		Assert.False(Can("stage10"));
		Tap("backmap");
		// The wait lets the map page change finish before its sprite is read.
		Wait(0.6f);
		Assert.Equal("SLstgnumber1", Named("SpriteMap").GetComponent<tk2dSprite>().spriteName);
		Tap("hard");
		// Hard mode uses red open sprites and has only stage 1 open. Returning to easy mode
		// reopens stage 2.
		Assert.Equal("SLStgopenRed", Named("stage1").GetComponent<tk2dSprite>().spriteName);
		Assert.False(Can("stage2"));
		Tap("easy");
		Assert.True(Can("stage2"));
		Tap("pack3");
		Assert.Equal("pack5", Named("spriteFrame").GetComponent<tk2dSprite>().spriteName);
		// While the pack panel is open, the map's stage, page and mode buttons cannot be tapped.
		Assert.False(Can("stage1") || Can("nextmap") || Can("hard"));
		Tap("close");
		Tap("back");
		Assert.Equal("MenuShop", Engine.scene);
		// The map's stages are closed by their Start, which runs before the first tap.
		Tap("battle");
		Assert.False(Can("stage10"));
	}

	[Fact]
	public void TheStoreTakesNoPaymentRefusesReceiptsAndRestoresNothing()
	{
		Open("SelectMap");
		Tap("pack2");
		Tap("buy");
		// Buying from the store fails, and the failure does not unlock the hero.
		Assert.True(Printed("log: OnPurchaseFailed"));
		Assert.Equal(0, GameManager.levelPlayer[3]);
		Product product = InappController.m_StoreController.products.WithID(InappController.vulturePackage);
		// The purchase handler is called directly with the package's product. It still answers
		// Complete while showing the payment error popup and granting nothing.
		Assert.Equal(PurchaseProcessingResult.Complete, Find<InappController>().ProcessPurchase(new PurchaseEventArgs(product)));
		Assert.True(Printed("popup: Error! / Payment failed!!!"));
		Assert.Equal(0, GameManager.levelPlayer[3]);
		// Play resets the platform to Android for each test. Setting iPhone here lets the pack
		// panel that opens next be used for its restore button.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Tap("pack2");
		Tap("restore");
		Assert.True(Printed("popup: Successful"));
		Assert.Equal(0, GameManager.levelPlayer[3]);
	}

	[Fact]
	public void AWatchedGiftVideoGrantsItsRewardAndSaves()
	{
		Open("MenuShop");
		Tap("gift");
		// The gift's reward type comes from GameManager.BonusGift, so the test accepts either
		// outcome. Coins give 888888888 + 500 = 888889388, and gems give 888888888 + 7 =
		// 888888895.
		bool coins = GameManager.BonusGift == 0;
		Assert.Equal(coins ? "500" : "7", Text("textMeshBonus"));
		Tap("watch");
		Assert.True(Printed("ads: rewarded video shown"));
		Assert.Equal(888888888 + (coins ? 500 : 0), GameManager.totalCoin);
		Assert.Equal(888888888 + (coins ? 0 : 7), GameManager.totalGem);
		Assert.Contains(coins ? "totalCoin=888889388" : "totalGem=888888895", File.ReadAllLines(save));
	}

	[Fact]
	public void TheBattleSpawnsWavesThatFightBackUntilTheWinOpensTheNextStage()
	{
		Open("GamePlay");
		Wait(9.5f);
		PlayerController hero = Find<PlayerController>();
		// After 9.5 s enemies have reached the hero and hurt him, but he is still alive.
		Assert.InRange(hero.HP, 1, 1139);
		// At most 200 attacks 0.3 s apart, or 60 s of play, are allowed to reach the win panel.
		for (int i = 0; i < 200 && Find<SystemWinController>() == null; i++)
		{
			Tap("attack");
			Wait(0.3f);
		}
		Assert.NotNull(Find<SystemWinController>());
		Assert.Equal(3, GameManager.Stars[0]);
		Assert.Equal(1, GameManager.key_stage);
		Assert.Equal(3, GameManager.numberBookExp[0]);
		Assert.Equal(888888888 + 7 * 7, GameManager.totalCoin);
		Assert.Equal(7 * 2, GameManager.ExpPlayer[0]);
		Tap("next");
		// "next" reloads GamePlay through loading, with the stage moved on to 1.
		Wait(4);
		Assert.Equal("GamePlay", Engine.scene);
		Assert.Equal(1, GameManager.stage);
	}

	[Fact]
	public void TheUltimateStopsTheFieldWhileTheSwipedTrailHitsThenAllReturns()
	{
		Open("GamePlay");
		Wait(9.5f);
		// The special button is not yet tappable at 9.5 s but is by 11 s.
		Assert.False(Can("special"));
		Wait(1.5f);
		Assert.True(Can("special"));
		EnemyController enemy = Find<EnemyController>();
		float x = enemy.transform.position.x;
		int coins = GameManager.totalCoin;
		Tap("special");
		Assert.True(GameManager.isStop);
		Wait(1);
		// While isStop holds, the enemy stays where it was.
		Assert.Equal(x, enemy.transform.position.x);
		// The swipe runs at the enemy's x at height -1.45, which draws the trail through it.
		EasyTouch.Swipe(x, -1.45f);
		Wait(0.1f);
		// The trail's hit is the fourth skill's; the enemy's death waits for the ultimate's end.
		Assert.True(enemy.hp <= 0);
		Assert.Equal(coins, GameManager.totalCoin);
		Assert.Null(enemy.GetComponent<HideEff>());
		// Once the ultimate ends, the field resumes, the enemy's coin reward is paid and its fade
		// effect is attached.
		Wait(7);
		Assert.False(GameManager.isStop);
		Assert.Null(Named("ultimate"));
		Assert.False(Can("special"));
		Assert.Equal(coins + 7, GameManager.totalCoin);
		Assert.NotNull(enemy.GetComponent<HideEff>());
	}

	[Fact]
	public void HitsShowComboDamageCoinsAndEffectsThatEndByThemselves()
	{
		Open("GamePlay");
		Wait(8.5f);
		GameObject number = Named("damage");
		// The first hit taken shows its damage as "-8" on a number object.
		Assert.Equal("-8", number.GetComponent<SystemBloodController>().textMesh.shown);
		Tap("attack");
		Tap("attack");
		Assert.Equal("2", Text("textMeshNumberCombo"));
		Assert.NotNull(Named("hit"));
		GameObject coin = Named("coin");
		GameObject enemy = GameManager.AllEnemy[0];
		Assert.NotNull(enemy.GetComponent<HideEff>());
		Wait(0.8f);
		Assert.Empty(GameManager.AllEnemy);
		// A destroyed object compares equal to null through the stub's overloaded ==, so this
		// confirms the enemy was destroyed.
		Assert.True(enemy == null);
		Assert.Null(Named("hit"));
		Wait(2.5f);
		Assert.Null(Named("combo"));
		Assert.True(coin == null);
		Assert.True(number == null);
	}

	[Fact]
	public void GiftLightsTurnAndTheSwipeHintEndsByItself()
	{
		// Three stars on each of the first three stages show the gift light on the map.
		GameManager.Stars[0] = GameManager.Stars[1] = GameManager.Stars[2] = 3;
		Open("SelectMap");
		Transform light = Named("light").transform;
		Wait(0.3f);
		// The light turns over time: its z angle is between -200 and -150 at 0.3 s and between -60
		// and -30 at 0.8 s.
		Assert.InRange(light.eulerAngles.z, -200, -150);
		Wait(0.5f);
		Assert.InRange(light.eulerAngles.z, -60, -30);
		Open("GamePlay");
		// This waits long enough for the special to be tappable. The hint it shows moves and is
		// gone within 7 s.
		Wait(11);
		Tap("special");
		Transform hint = Named("swipe-hint").transform;
		Wait(0.75f);
		Assert.InRange(hint.position.x, -1.2f, -0.8f);
		Wait(7);
		Assert.True(hint == null);
	}

	[Fact]
	public void PauseStopsTimeAndItsSettingsSwitchMusicAndSound()
	{
		Open("GamePlay");
		AudioSource music = Find<UIGamePlayController>().AudioGamePlay;
		Tap("pause");
		// Pause sets timeScale to 0, and only its three settings buttons can be tapped.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "music", "sound", "close" }, Engine.Buttons().Select(button => button.gameObject.name));
		Wait(5);
		// Five seconds in pause spawn no enemy.
		Assert.Empty(GameManager.AllEnemy);
		Tap("music");
		Tap("sound");
		Assert.Equal(0, GameManager.key_music);
		Assert.Equal(0, GameManager.key_sound);
		Assert.True(music.mute);
		Assert.NotNull(Named("MusicOff"));
		int sounds = Engine.Objects.Count(go => go.name.StartsWith("Audio: "));
		Tap("close");
		Assert.Equal(1, Time.timeScale);
		// With sound off, closing the pause adds no "Audio: " object. With sound on again, closing
		// it creates "Audio: buttonClose".
		Assert.Equal(sounds, Engine.Objects.Count(go => go.name.StartsWith("Audio: ")));
		Wait(4);
		Assert.NotEmpty(GameManager.AllEnemy);
		Tap("pause");
		Tap("music");
		Tap("sound");
		Assert.False(music.mute);
		Tap("close");
		Assert.NotNull(Named("Audio: buttonClose"));
	}

	[Fact]
	public void TheTutorialHandLeadsFromTheShopThroughTheFirstBattleAndTheUpgradesBackToBattle()
	{
		// This overrides the 5 that Play sets, so the tutorial runs from its start.
		GameManager.Tutorial = 0;
		Open("Menu");
		Tap("start");
		Wait(3);
		Hand(3);
		Wait(4);
		Assert.Equal("GamePlay", Engine.scene);
		// The special tapped without the hand ends the hand's step as the hand's own tap does.
		Hand(2);
		Wait(1.2f);
		Tap("special");
		Assert.Equal(1, GameManager.Tutorial);
		Assert.True(GameManager.isStop);
		Wait(8);
		for (int i = 0; i < 200 && Find<SystemWinController>() == null; i++)
		{
			Tap("attack");
			Wait(0.3f);
		}
		Tap("next");
		Wait(4);
		Assert.Contains("Tutorial=1", File.ReadAllLines(save));
		Assert.Equal(1, GameManager.stage);
		Assert.False(Can("hand"));
		// A fatal hit ends the battle, and the resulting panel offers the home button.
		Find<PlayerController>().GetHit(100000);
		Wait(2.1f);
		Tap("home");
		Wait(3);
		Assert.Equal("MenuShop", Engine.scene);
		Assert.False(Find<AudioController>().BGmusic.mute);
		// Each later hand step raises Tutorial by one while using a book, raising a skill, raising
		// the special and finally starting the next battle.
		Hand(4);
		Assert.Equal(2, GameManager.Tutorial);
		Assert.Equal(2, GameManager.numberBookExp[0]);
		Hand(3);
		Assert.Equal(3, GameManager.Tutorial);
		Assert.Equal(2f, GameManager.levelSkill[0].x);
		Hand(5);
		Assert.Equal(4, GameManager.Tutorial);
		Assert.Equal(1, GameManager.levelSpecialHr[0]);
		Hand(2);
		Assert.Equal(5, GameManager.Tutorial);
		Assert.Equal("LoadingGamePlay", Engine.scene);
		Assert.False(Can("hand"));
	}

	/// <summary>Taps the tutorial hand, each time where the last step put it.</summary>
	static void Hand(int times)
	{
		// Waiting 1.2 s before each tap gives the hand time to reach its next place.
		for (int i = 0; i < times; i++)
		{
			Wait(1.2f);
			Tap("hand");
		}
	}

	[Fact]
	public void TheRatePromptFollowsAResultAndTheRateAndGiftCodeButtonsWork()
	{
		// key_stage 2 and a forced Win lead, 2.1 s later, to the rate prompt and one counted ad.
		GameManager.key_stage = 2;
		Open("GamePlay");
		Find<UIGamePlayController>().Win();
		Wait(2.1f);
		Assert.True(Printed("rate: prompt shown"));
		Assert.Equal(1, GameManager.countAds);
		Tap("home");
		Wait(3);
		Assert.Equal("MenuShop", Engine.scene);
		Assert.False(Find<AudioController>().BGmusic.mute);
		Tap("rate");
		Assert.Equal(1, GameManager.rate);
		// The gift code button's link is only printed, so the test checks for that printed line.
		Tap("giftcode");
		Assert.True(Printed("link opened: fb://page/"));
	}
}
