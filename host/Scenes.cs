// What the engine's scene and prefab files would hold, reduced to the objects and references that the
// scripts use, with blank art: each scene's objects with their scripts, buttons (tk2dUIItem, with an
// IndexController where the handler reads one) and the prefabs at the Resources paths the scripts name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Builds every scene and prefab the scripts expect as plain objects, registering each builder with
/// Engine under its scene name or Resources path. A builder first creates the game's scripts and
/// wires their references and buttons by hand, then calls Fill. Fill gives each public field still
/// null and of an engine or plug-in type a blank child named after the field. The game's own
/// scripts and the fields listed to Fill stay null for the script that opens the object to set.
/// Buttons are tk2dUIItem components naming a handler on a target object, with an IndexController
/// where one handler serves several buttons.
/// </summary>
public static class Scenes
{
	/// <summary>Lengths of the arrays that the scripts index; any other array gets 4.</summary>
	static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
	{
		["InfoHr"] = 6, ["AudioClipClip"] = 3, ["textMeshBooks"] = 3, ["Stars"] = 3, ["complete"] = 3,
	};
	/// <summary>
	/// Set by the first Register call; any later call returns at once, so no name is added twice.
	/// </summary>
	static bool registered;

	public static void Register()
	{
		if (registered) return;
		registered = true;
		Engine.AddScene("Menu", Menu);
		Engine.AddScene("LoadingShop", () => Loading(0));
		Engine.AddScene("MenuShop", MenuShop);
		Engine.AddScene("SelectMap", SelectMap);
		Engine.AddScene("LoadingGamePlay", () => Loading(1));
		Engine.AddScene("GamePlay", GamePlay);
		Engine.AddResource("Tutorial", Tutorial);
		Engine.AddResource("LowerMenuShop/0", CharacterPanel);
		Engine.AddResource("LowerMenuShop/exp", ExpPanel);
		Engine.AddResource("LowerMenuShop/1", SkillPanel);
		// Each tuple is a button name and the handler it sends; Panel gives T's matching btn field
		// the button's transform.
		Engine.AddResource("LowerMenuShop/2", () => Panel<SystemSpecialController>("special-panel", ("upgrade", "OnclickUpgrade"), ("close", "OnclickClose")));
		Engine.AddResource("LowerMenuShop/3", ShopPanel);
		Engine.AddResource("LowerMenuShop/stGift", () => Panel<SystemGiftController>("gift-panel", ("watch", "OnclickWatch"), ("close", "OnclickClose")));
		Engine.AddResource("LowerMenuShop/stGiftStar", () => Panel<systemGiftStarController>("star-gift-panel", ("receive", "OnclickReceive")));
		Engine.AddResource("Pack/0", () => Panel<SystemPackController>("pack-panel", ("buy", "OnclickBuyPack"), ("restore", "OnClickRestore"), ("close", "OnclickClosePack")));
		Engine.AddResource("UIGamePlay/systemStart", () => Sprite(Obj("start-banner"), "start").gameObject);
		Engine.AddResource("UIGamePlay/systemPause", () => Panel<SettingController>("pause-panel", ("music", "OnclickMusic"), ("sound", "OnclickSound"), ("close", "OnclickClose")));
		Engine.AddResource("UIGamePlay/systemWin", () => Panel<SystemWinController>("win-panel", ("next", "OnclickNext"), ("replay", "OnclickReplay"), ("home", "OnclickHome")));
		Engine.AddResource("UIGamePlay/systemLose", () => Panel<SystemLoseController>("lose-panel", ("replay", "OnclickReplay"), ("home", "OnclickHome")));
		for (int i = 0; i < 3; i++)
		{
			// Copied into a local on each pass so each lambda keeps its own value: UIGamePlay/1
			// builds a sprite object named background1.
			string name = "background" + i;
			Engine.AddResource("UIGamePlay/" + i, () => Sprite(Obj(name), name).gameObject);
		}
		Engine.AddResource("UIGamePlay/blood", () => Fill(Obj("damage").AddComponent<SystemBloodController>()).gameObject);
		Engine.AddResource("UIGamePlay/coin", () => Sprite(Obj("coin"), "coin").gameObject.AddComponent<CoinDrop>().gameObject);
		Engine.AddResource("UIGamePlay/hit", HitEffect);
		for (int i = 0; i < 27; i++)
		{
			// Each pass gets its own id, so Enemy/5 builds enemy5 and EnemySkeleton/5 names its
			// asset enemy5.
			int id = i;
			Engine.AddResource("Enemy/" + i, () => Enemy(id));
			Engine.AddResource("EnemySkeleton/" + i, () => new SkeletonDataAsset { name = "enemy" + id });
		}
		for (int i = 0; i < 5; i++)
			Engine.AddResource("SkeletonPlayer/" + i, () => new SkeletonDataAsset { name = GameManager.namespriteHero[i] });
	}

	/// <summary>
	/// Creates a named object under parent, or at the top level when parent is null, at local x, y
	/// with z 0.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>A popup's root, with the backing (a collider that is no button) that takes every tap beneath it.</summary>
	static GameObject Popup(string name)
	{
		GameObject go = Obj(name);
		go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>
	/// Returns the sprite rather than its object, so callers go through .gameObject to keep
	/// building.
	/// </summary>
	static tk2dSprite Sprite(GameObject go, string name)
	{
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		sprite.SetSprite(name);
		return sprite;
	}

	/// <summary>Makes go a button that sends message to target's scripts.</summary>
	static GameObject Button(GameObject go, GameObject target, string message, int index = -1)
	{
		// target and message name the handler that a tap sends; index -1 adds no IndexController,
		// so a handler that reads one needs an index of 0 or more.
		tk2dUIItem item = go.AddComponent<tk2dUIItem>();
		item.target = target;
		item.message = message;
		if (index >= 0) go.AddComponent<IndexController>().index = index;
		return go;
	}

	/// <summary>
	/// Makes a new child of target at local x, y and turns it into a button that sends to target.
	/// </summary>
	static GameObject Button(string name, GameObject target, string message, int index = -1, float x = 0, float y = 0) =>
		Button(Obj(name, target.transform, x, y), target, message, index);

	/// <summary>
	/// Fills the component's unset public fields with blank placeholders named after the field: child
	/// objects (a blank sprite of that name on a plain object) with the engine's or a plug-in's
	/// component, clips and skeleton data. The game's own
	/// scripts, and the fields named in keepNull, are left for the builder and the scripts to set.
	/// </summary>
	static T Fill<T>(T component, params string[] keepNull) where T : Component
	{
		// Only public instance fields that are still null are touched, so references set before
		// Fill survive; value-type fields never read as null and are skipped.
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (field.GetValue(component) == null && !keepNull.Contains(field.Name))
				field.SetValue(component, Blank(component.gameObject, field.Name, field.FieldType));
		return component;
	}

	static object Blank(GameObject parent, string name, Type type)
	{
		if (type.IsArray)
		{
			// An array's length comes from lengths by field name, else 4, and each element is a
			// blank named with its index: a GameObject[] field Stars gets Stars0 to Stars2.
			Array array = Array.CreateInstance(type.GetElementType(), lengths.TryGetValue(name, out int length) ? length : 4);
			for (int i = 0; i < array.Length; i++) array.SetValue(Blank(parent, name + i, type.GetElementType()), i);
			return array;
		}
		if (type == typeof(AudioClip)) return new AudioClip(name, 0.5f);
		if (type == typeof(SkeletonDataAsset)) return new SkeletonDataAsset { name = name };
		// GameObject fields become child objects carrying a sprite named after the field;
		// Transform fields become bare children.
		if (type == typeof(GameObject)) return Sprite(Obj(name, parent.transform), name).gameObject;
		if (type == typeof(Transform)) return Obj(name, parent.transform).transform;
		// A type with no namespace whose name does not start with tk2d counts as the game's own
		// script and stays null, as does any type not handled above, such as string.
		bool gameScript = type.Namespace == null && !type.Name.StartsWith("tk2d");
		// Any other component, from the engine or a plug-in, gets a new child object that carries
		// it.
		if (typeof(Component).IsAssignableFrom(type) && !gameScript) return Obj(name, parent.transform).AddComponent(type);
		return null;
	}

	/// <summary>
	/// A popup: its script, its buttons (name and handler; a field btnName points at the button name)
	/// and blanks for the rest.
	/// </summary>
	static GameObject Panel<T>(string name, params (string button, string message)[] buttons) where T : MonoBehaviour
	{
		GameObject panel = Popup(name);
		T script = panel.AddComponent<T>();
		for (int i = 0; i < buttons.Length; i++)
		{
			// Buttons sit in a row at y -2 starting at x -1: three buttons land at x -1, 0 and 1.
			GameObject button = Button(buttons[i].button, panel, buttons[i].message, -1, i - 1, -2);
			// The field name capitalizes the button's first letter, close giving btnClose; when T
			// has no such field the ?. skips it.
			typeof(T).GetField("btn" + char.ToUpper(buttons[i].button[0]) + buttons[i].button.Substring(1))?.SetValue(script, button.transform);
		}
		// Runs after the buttons so the btn fields just set are kept; the two listed fields stay
		// null for whichever script opens the popup.
		Fill(script, "menuShopCon", "selectMapCon");
		return panel;
	}

	static void Menu()
	{
		// First, so that the save is read before AudioController's Awake reads the music setting.
		new GameObject("SaveGameController").AddComponent<SaveGameController>();
		Fill(new GameObject("AudioController").AddComponent<AudioController>());
		new GameObject("AdsVideoController").AddComponent<AdsVideoController>();
		new GameObject("InappController").AddComponent<InappController>();
		GameObject menu = Obj("Menu");
		MenuController controller = menu.AddComponent<MenuController>();
		// The start button also carries the collider kept as boxComplete and the taptostart
		// sprite.
		GameObject start = Button("start", menu, "OnclickStart", -1, 0, -3);
		controller.boxComplete = start.AddComponent<BoxCollider>();
		controller.taptostart = Sprite(start, "taptostart").gameObject;
		controller.Logo = Sprite(Obj("logo", menu.transform, 0, 2), "logo").gameObject;
		controller.Logo.transform.localScale = Vector3.zero;
		controller.bgSpine = Obj("background", menu.transform).AddComponent<SkeletonAnimation>();
		controller.bgSpine.AnimationName = "start";
		Button("play", menu, "OnclickPlay", -1, 0, -2);
	}

	/// <summary>
	/// Builds both loading scenes; type 0 is the one registered as LoadingShop, 1 the one
	/// registered as LoadingGamePlay.
	/// </summary>
	static void Loading(int type)
	{
		LoadingController loading = Obj("Loading").AddComponent<LoadingController>();
		loading.typeOfLoading = type;
		loading.clipBar = Obj("bar", loading.transform).AddComponent<tk2dClippedSprite>();
		loading.clipBar.ClipRect = new Rect(-1, 0, 1, 1);
	}

	static void MenuShop()
	{
		GameObject shop = Obj("MenuShop");
		MenuShopController controller = shop.AddComponent<MenuShopController>();
		controller.BtnBatlle = Button("battle", shop, "OnclickBattle", -1, 3, -3).transform;
		// The three lower-left buttons share OnclickBtnLowerLeft and differ only by their
		// IndexController index, 0 to 2.
		controller.btnCha = Button("character", shop, "OnclickBtnLowerLeft", 0, -3, -3).transform;
		controller.btnSkill = Button("skill", shop, "OnclickBtnLowerLeft", 1, -2, -3).transform;
		controller.btnSpecial = Button("special", shop, "OnclickBtnLowerLeft", 2, -1, -3).transform;
		controller.UnlockCha = Button("unlock", shop, "OnclickUnlock", -1, 0, -2);
		// The price and its coin or gem icon are on the unlock button, and hide with it.
		controller.textMeshPrice = Obj("textMeshPrice", controller.UnlockCha.transform).AddComponent<tk2dTextMesh>();
		controller.spriteCoin = Obj("spriteCoin", controller.UnlockCha.transform).AddComponent<tk2dSprite>();
		controller.Gift = Button("gift", shop, "OnclickGift", -1, 4, 2);
		Button("next", shop, "OnclickNextCharacter", -1, 1, 0);
		Button("back", shop, "OnclickBackCharater", -1, -4, 0);
		// Likewise the three add buttons share OnclickAdd with indexes 0 to 2.
		Button("add-coin", shop, "OnclickAdd", 0, -2, 3);
		Button("add-gem", shop, "OnclickAdd", 1, 0, 3);
		Button("add-package", shop, "OnclickAdd", 2, 2, 3);
		Button("rate", shop, "OnClickRate", -1, 4, 1);
		Button("giftcode", shop, "OnClickGiftCode", -1, 4, 0);
		// Filled last, so every field set above is kept and only the rest get blanks.
		Fill(controller);
	}

	static void SelectMap()
	{
		GameObject map = Obj("SelectMap");
		SelectMapController controller = map.AddComponent<SelectMapController>();
		controller.btnNextMap = Button("nextmap", map, "OnclickNextMap", -1, 5, 0);
		controller.btnBackMap = Button("backmap", map, "OnclickBackMap", -1, -5, 0);
		controller.allMap = new GameObject[6];
		// Six maps of seven stages make 42 stage objects, each a child of its map.
		controller.allStage = new GameObject[42];
		for (int m = 0; m < 6; m++)
		{
			controller.allMap[m] = Obj("map" + (m + 1), map.transform);
			for (int s = 0; s < 7; s++)
			{
				// Stage ids run map by map: m 1 and s 2 give id 9, named stage10 and placed at x
				// -1, y 0.
				int id = m * 7 + s;
				GameObject stage = Obj("stage" + (id + 1), controller.allMap[m].transform, s - 3, s % 2);
				// Each stage is a button on itself, so OnclickStage is sent to the object holding
				// its own StageController.
				Button(stage, stage, "OnclickStage");
				Sprite(stage, "SLStgclose");
				stage.AddComponent<BoxCollider>();
				StageController stageController = stage.AddComponent<StageController>();
				stageController.idS = id;
				stageController.selectMap = controller;
				// The first stage of a map has no line leading to it.
				Fill(stageController, s == 0 ? "Connect" : "");
				// Later stages get their line sprite set to SLlinegray once Fill has made the
				// Connect object.
				if (s > 0) Sprite(stageController.Connect, "SLlinegray");
				controller.allStage[id] = stage;
			}
		}
		controller.btnOn = new[] { Obj("easy-on", map.transform), Obj("hard-on", map.transform) };
		// btnOn and btnOFF pair by index: 0 is easy, 1 is hard.
		controller.btnOFF = new[] { Button("easy", map, "OnclickEasy", -1, -1, 3), Button("hard", map, "OnclickHard", -1, 1, 3) };
		controller.btnPack = new GameObject[3];
		controller.boxGift = new BoxCollider[3];
		controller.lightGift = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Pack buttons stack at x 5 and y 1, 0, -1, each carrying index i for the shared
			// OnclickPack.
			controller.btnPack[i] = Button("pack" + (i + 1), map, "OnclickPack", i, 5, 1 - i);
			// Gift boxes are named gift9, gift15 and gift21, carry index 0 to 2, and each has a
			// light whose idRotate goes 0, 1, 0.
			GameObject gift = Button("gift" + new[] { 9, 15, 21 }[i], map, "OnclickGift", i, i - 1, -3);
			Sprite(gift, "SLgift9stars");
			controller.boxGift[i] = gift.AddComponent<BoxCollider>();
			controller.lightGift[i] = Obj("light", gift.transform);
			controller.lightGift[i].AddComponent<RotateController>().idRotate = i % 2;
		}
		controller.Gift = Button("gift", map, "OnclickGiftVideo", -1, 4, 2);
		Button("back", map, "OnclickBackScene", -1, -5, 3);
		Button("add-coin", map, "OnclickAdd", 0, -2, 3);
		Button("add-gem", map, "OnclickAdd", 1, 0, 3);
		Button("add-package", map, "OnclickAdd", 2, 2, 3);
		Fill(controller);
	}

	static void GamePlay()
	{
		// Made before the hero: its Start clears the field before the hero's asks for the tutorial enemy.
		GameObject ui = Obj("GamePlay");
		UIGamePlayController controller = ui.AddComponent<UIGamePlayController>();
		// The hero stands at y -1.45; it and the UI controller hold references to each other.
		PlayerController hero = Obj("hero", null, 0, -1.45f).AddComponent<PlayerController>();
		controller._Player = hero;
		hero.uiGamePlay = controller;
		controller.btnPause = Button("pause", ui, "OnclickPause", -1, 5, 3);
		GameObject heroObject = hero.gameObject;
		// Attack and skill buttons are children of the UI but send to the hero object, where the
		// Onclick handlers are; skill2 to skill4 sit at x 1, 0 and -1.
		hero.btnAttack = Button(Obj("attack", ui.transform, 4, -3), heroObject, "OnclickAttack").transform;
		hero.btnSkill1 = Button(Obj("skill1", ui.transform, 2, -3), heroObject, "OnclickSkill1").transform;
		for (int k = 2; k <= 4; k++) Button(Obj("skill" + k, ui.transform, 3 - k, -3), heroObject, "OnclickSkill" + k);
		GameObject special = Button(Obj("special", ui.transform, 5, -2), heroObject, "OnclickSpecial");
		UltimateController ultimate = special.AddComponent<UltimateController>();
		ultimate.collider = special.AddComponent<BoxCollider>();
		// The special button's collider starts disabled.
		ultimate.collider.enabled = false;
		hero.btnSpecial = special.transform;
		hero.ultimate = ultimate;
		GameObject background = Obj("ultimate", ui.transform);
		// The ultimate backdrop starts inactive, with its trail, swipe hint and controllers
		// beneath it.
		background.SetActive(false);
		ultimate.BGUltimate = background;
		Fill(ultimate);
		// Must follow Fill, because Eff is one of the blanks Fill makes.
		ultimate.Eff.SetActive(false);
		GameObject trail = Obj("trail", background.transform, 0, 5);
		trail.AddComponent<TrailRenderer>();
		trail.AddComponent<Collider2D>();
		TrailController trailController = trail.AddComponent<TrailController>();
		trailController.nameLayer = "Effect";
		BGUltimateController bgUltimate = background.AddComponent<BGUltimateController>();
		bgUltimate.trail = trailController;
		bgUltimate.ultimate = ultimate;
		bgUltimate._Player = hero;
		background.AddComponent<HandUltimate>().trail = trail;
		Obj("swipe-hint", background.transform, 2, 0).AddComponent<HandMove>();
		GameObject combo = Obj("combo", ui.transform, 0, 2);
		combo.SetActive(false);
		// The combo object starts inactive; PlayerController.Hit switches it on when an attack
		// lands on an enemy.
		hero.combo = Fill(combo.AddComponent<ComBoController>());
		Fill(controller);
	}

	static GameObject Tutorial()
	{
		GameObject hand = Obj("hand");
		// The hand is a button on itself, and its box collider is kept as _box.
		Button(hand, hand, "OnclickHandtutorial");
		TutorialController tutorial = hand.AddComponent<TutorialController>();
		tutorial._box = hand.AddComponent<BoxCollider>();
		// The finger moves about the point that the hand is put on.
		Fill(Sprite(Obj("finger", hand.transform), "hand").gameObject.AddComponent<HandTutorial>());
		return hand;
	}

	static GameObject CharacterPanel()
	{
		GameObject panel = Popup("character-panel");
		SystemCharacterController controller = panel.AddComponent<SystemCharacterController>();
		// The popup's info component is filled with blanks; SetInfoCharacterA calls it from Start.
		Fill(panel.AddComponent<InfoCharacterController>());
		// SystemCharacterController itself is not filled, so menuShopcon and selectMapcon stay
		// null unless the opener sets them.
		controller.btnStart = Button("play", panel, "OnclickStartGame", -1, 3, -2);
		controller.btnExp = Button("exp", panel, "OnclickUpgradeExp", -1, -1, -2).transform;
		controller.btnSkill = Button("skill", panel, "OnclickUpgradeSkill", -1, 0, -2).transform;
		controller.btnClose = Button("close", panel, "OnclickClose", -1, 4, 3).transform;
		return panel;
	}

	static GameObject ExpPanel()
	{
		GameObject panel = Popup("exp-panel");
		UpgradeExpController controller = panel.AddComponent<UpgradeExpController>();
		controller.btnExp = Button("book1", panel, "OnclickUpExp", 0, -2, -2).transform;
		Button("book2", panel, "OnclickUpExp", 1, 0, -2);
		Button("book3", panel, "OnclickUpExp", 2, 2, -2);
		controller.btnClose = Button("close", panel, "OnclickClose", -1, 4, 3).transform;
		// stCharac stays null for SystemCharacterController.OnclickUpgradeExp to set.
		Fill(controller, "stCharac");
		return panel;
	}

	static GameObject SkillPanel()
	{
		GameObject panel = Popup("skill-panel");
		UpgradeSkillController controller = panel.AddComponent<UpgradeSkillController>();
		// Counting down leaves btnUpSkill1 holding upgrade1's transform, the last one made;
		// upgrade1 to upgrade4 carry indexes 0 to 3 at y 1 down to -2.
		for (int i = 3; i >= 0; i--)
			controller.btnUpSkill1 = Button("upgrade" + (i + 1), panel, "OnclickUpgradeSkill", i, 2, 1 - i).transform;
		controller.btnClose = Button("close", panel, "OnclickClose", -1, 4, 3).transform;
		Button("next", panel, "OnclickNextCharacter", -1, -1, 0);
		Button("back", panel, "OnclickBackCharater", -1, -4, 0);
		// stCharac and menuShopcon are set by SystemCharacterController.OnclickUpgradeSkill.
		Fill(controller, "stCharac", "menuShopcon");
		return panel;
	}

	static GameObject ShopPanel()
	{
		GameObject panel = Popup("shop-panel");
		SystemShopController controller = panel.AddComponent<SystemShopController>();
		string[] tabs = { "coins", "gems", "packages" };
		controller.tabs = new GameObject[3];
		for (int t = 0; t < 3; t++)
		{
			controller.tabs[t] = Obj(tabs[t], panel.transform);
			// Coins get three buy buttons, gems and packages two each, at x -2, 0, 2; the index
			// restarts at 0 on each tab, and every button sends to the panel.
			for (int i = 0; i < (t == 0 ? 3 : 2); i++)
				Button(Obj("buy" + (i + 1), controller.tabs[t].transform, i * 2 - 2, 0), panel, "OnclickBuy", i);
		}
		Button("close", panel, "OnclickClose", -1, 4, 3);
		return panel;
	}

	static GameObject HitEffect()
	{
		GameObject effect = Obj("hit");
		tk2dSpriteAnimator animator = effect.AddComponent<tk2dSpriteAnimator>();
		// The clip lasts 0.3 seconds, and Completetk2dAnim is handed this animator as anim.
		animator.clip = new tk2dSpriteAnimationClip { name = "hit", duration = 0.3f };
		effect.AddComponent<Completetk2dAnim>().anim = animator;
		return effect;
	}

	/// <summary>Enemy strength is the prefab's: 18 to 26 are the bosses that end each stage.</summary>
	static GameObject Enemy(int id)
	{
		GameObject enemy = Obj("enemy" + id);
		enemy.tag = "Enemy";
		Sprite(enemy, "enemy" + id);
		enemy.AddComponent<Collider2D>();
		EnemyController controller = enemy.AddComponent<EnemyController>();
		// Ordinary enemies add 50 HP and 10 attack per id, so enemy 5 has 400 HP and 90 attack;
		// the rest start at 2000 and 150 and add 300 and 15 per id past 18, so enemy 20 has 2600
		// and 180.
		controller.hp = id < 18 ? 150 + 50 * id : 2000 + 300 * (id - 18);
		controller.atk = id < 18 ? 40 + 10 * id : 150 + 15 * (id - 18);
		return enemy;
	}
}
