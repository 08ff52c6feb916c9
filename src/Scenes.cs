/*
 * Builds each scene's object tree in code; Engine.LoadScene runs the builder registered for a
 * build index while its build counter is raised, so every field and inspector value set here is in
 * place before any Awake runs. Small helpers each make one object under an optional parent at a
 * local position and add one component to it. Templates go under an inactive Prefabs root and
 * reach scripts only through fields, while objects that scripts find by name sit at the root or
 * under panels. Widgets meant to start hidden are made disabled, and tweens start disabled, Slide
 * having already put its object at the tween's start.
 */
using UnityEngine;

/// <summary>
/// The four scenes, by build index, made in code in place of the engine's scene files: just the
/// objects and components that the scripts look up by name or bind through inspector fields, and
/// the inspector values the code needs. Art is a blank placeholder: a sprite is its name.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Engine.LoadScene indexes its table by build index, so loading an index not registered here
	/// throws; Program loads 0 first.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene(0, Menu);
		Engine.RegisterScene(1, Categories);
		Engine.RegisterScene(2, GameScene);
		Engine.RegisterScene(3, WordList);
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f)
	{
		var go = new GameObject(name);
		// The parent is set before the position, so the position below is relative to the parent,
		// or to the world for a root object.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	static UILabel Label(string name, GameObject parent = null, float x = 0f, float y = 0f, string text = "", bool enabled = true)
	{
		// Setting text and enabled after AddComponent is enough: while a scene builds, Awake waits
		// until the builder returns, so scripts see these values in Awake.
		UILabel label = Make(name, parent, x, y).AddComponent<UILabel>();
		label.text = text;
		label.enabled = enabled;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent = null, float x = 0f, float y = 0f, string sprite = "", bool enabled = true)
	{
		UISprite s = Make(name, parent, x, y).AddComponent<UISprite>();
		s.spriteName = sprite;
		s.enabled = enabled;
		return s;
	}

	/// <summary>
	/// The depth orders presses in UICamera: a hit under a panel of higher depth wins over one
	/// under a lower panel, whatever their widget depths.
	/// </summary>
	static GameObject Panel(string name, int depth, GameObject parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<UIPanel>().depth = depth;
		return go;
	}

	/// <summary>
	/// Only width and height matter: UICamera hits an object when the press lies within half the
	/// size, scaled by lossyScale, of its centre on each axis; a 400 by 400 box takes presses up to
	/// 200 units from its centre.
	/// </summary>
	static void Box(GameObject go, float width, float height) => go.AddComponent<Collider>().size = new Vector3(width, height, 0f);

	static T Tween<T>(GameObject go, float duration, bool enabled = false) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.duration = duration;
		// Built disabled, a tween does nothing until a script calls PlayForward or PlayReverse,
		// because the frame loop only updates enabled scripts.
		tween.enabled = enabled;
		return tween;
	}

	static TweenPosition Slide(GameObject go, Vector3 from, Vector3 to)
	{
		// The object is put at the start point now, so a popup waits off screen until its tween
		// plays; each slide takes 0.4 seconds.
		go.transform.localPosition = from;
		TweenPosition tween = Tween<TweenPosition>(go, 0.4f);
		tween.from = from;
		tween.to = to;
		return tween;
	}

	/// <summary>
	/// A clip is only its name; there is no sound data.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name };

	static AnimationCurve Curve(params float[] timeValue)
	{
		// Arguments are read as time and value pairs; an odd last argument is dropped, so Curve(0,
		// 0, 0.5, 1, 1, 0) gives the keys (0, 0), (0.5, 1) and (1, 0).
		var keys = new Keyframe[timeValue.Length / 2];
		for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(timeValue[2 * i], timeValue[2 * i + 1]);
		return new AnimationCurve(keys);
	}

	/// <summary>Prefabs live under an inactive object, out of Find's and the frame loop's sight.</summary>
	static GameObject Prefabs()
	{
		GameObject prefabs = Make("Prefabs");
		// Scripts under the inactive root get no Awake, Start or updates, and UICamera skips them;
		// an Instantiate copy keeps the template's own active flag and goes to the root, so the
		// copy is live.
		prefabs.SetActive(false);
		return prefabs;
	}

	static void Camera() => Make("Camera").AddComponent<Camera>();

	/// <summary>0: the main menu.</summary>
	static void Menu()
	{
		GameObject camera = Make("Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<HotKeys>();

		GameObject sound = Make("Sound");
		sound.AddComponent<AudioSource>();
		Sound effects = sound.AddComponent<Sound>();
		effects.move = Clip("move"); effects.wrong_move = Clip("wrong_move"); effects.button = Clip("button");
		effects.newGame = Clip("newGame"); effects.fail = Clip("fail"); effects.success = Clip("success");
		effects.bonus = Clip("bonus"); effects.coins = Clip("coins"); effects.coin = Clip("coin");
		effects.bomb = Clip("bomb"); effects.letter = Clip("letter");
		effects.smile1 = Clip("smile1"); effects.smile2 = Clip("smile2"); effects.smile3 = Clip("smile3");
		Make("Service").AddComponent<Service>();

		GameObject music = Make("Music");
		music.AddComponent<AudioSource>();
		Music tunes = music.AddComponent<Music>();
		tunes.Button = Clip("Button"); tunes.Win = Clip("Win"); tunes.Wrong = Clip("Wrong");
		tunes.New = Clip("New"); tunes.Coin = Clip("Coin"); tunes.Complet = Clip("Complet");

		GameObject prefabs = Prefabs();
		// The templates handed to Main sit under Prefabs; an Instantiate copy of one is named
		// AdMob(Clone) or InApp(Clone).
		GameObject admob = Make("AdMob", prefabs);
		admob.AddComponent<AdMob>();
		GameObject iap = Make("InApp", prefabs);
		iap.AddComponent<inApp>();
		// Separate live objects named AdMob and InApp, not linked to the templates above.
		Make("AdMob").AddComponent<AdMob>();
		Make("InApp").AddComponent<inApp>();

		GameObject menu = Make("Main");
		Main main = menu.AddComponent<Main>();
		// Main gets the label objects rather than the UILabel components.
		main.StarLabel = Label("StarLabel", menu, -200f, 400f).gameObject;
		main.CoinLabel = Label("CoinLabel", menu, 0f, 400f).gameObject;
		main.LabelMedal = Label("LabelMedal", menu, 200f, 400f).gameObject;
		main.AdmobPrefab = admob;
		main.IAPPrefab = iap;
		// SoundBtn and fog are bound to no field, so a script reaches them only by name; fog
		// starts hidden.
		Sprite("SoundBtn", menu, 250f, -400f);
		Sprite("fog", menu, 0f, 0f, "fog", false);
		Make("GameCenter").AddComponent<GameCenter>();
	}

	/// <summary>1: the categories.</summary>
	static void Categories()
	{
		Camera();
		GameObject prefabs = Prefabs();
		// Category instantiates this template once per category; its 400 by 400 box lets each copy
		// take presses.
		GameObject ctg = Make("CtgPrefab", prefabs);
		Box(ctg, 400f, 400f);
		CatButton button = ctg.AddComponent<CatButton>();
		button.ConnHor = Make("ConnHor", ctg, 250f, 0f);
		button.ConnVer = Make("ConnVer", ctg, 0f, 250f);
		button.LabelName = Label("LabelName", ctg, 0f, -170f);
		button.LabelDone = Label("LabelDone", ctg, 0f, -220f);
		button.Image = Sprite("Image", ctg);
		// TweenScale keeps its default from of one, so playing it grows the image from 1 to 1.1
		// over one second.
		Tween<TweenScale>(button.Image.gameObject, 1f).to = new Vector3(1.1f, 1.1f, 1f);
		button.Medal = Sprite("Medal", ctg, 120f, 120f, "bronza", false);
		button.Lenta = Sprite("Lenta", ctg, 0f, -200f);
		button.Progress = Sprite("Progress", ctg, 0f, -250f, "progress");

		GameObject category = Make("Category");
		Category script = category.AddComponent<Category>();
		script.CtgPrefab = ctg;
		// Two separate UIAtlas components on one object; neither holds any sprites.
		script.cat = category.AddComponent<UIAtlas>();
		script.menu = category.AddComponent<UIAtlas>();

		GameObject scroll = Panel("ScrollPanel", 1);
		scroll.AddComponent<UIScrollView>();
		// The lock and its label both start disabled, so neither is seen or pressed until a script
		// enables them.
		GameObject lockSprite = Sprite("Lock", null, 0f, 0f, "zamok", false).gameObject;
		Label("LockLabel", lockSprite, 0f, -60f, "", false);

		GameObject dialog = Panel("OpenCatPanel", 5);
		GameObject open = Make("OpenCat", dialog);
		// The purchase dialog waits 1000 units above the centre and slides down to it.
		Slide(open, new Vector3(0f, 1000f, 0f), Vector3.zero);
		Sprite("OpenCatImage", open, 0f, 100f);
		Label("OpenCatPriceLabel", open, 40f, -100f);
		Label("OpenCatHeaderLabel", open, 0f, 250f);
		Label("OpenCatLabel", open, -60f, -100f);
		GameObject buy = Sprite("OpenCatButton", open, 0f, -100f, "btn").gameObject;
		buy.AddComponent<UIButtonScale>().enabled = false;
		Label("CoinCountLabel", open, 0f, 180f);
		// The fog's panel at depth 4 lies between the scroll list at 1 and the dialog at 5.
		Sprite("fog", Panel("FogPanel", 4), 0f, 0f, "fog", false);
		Make("GameCenter").AddComponent<GameCenter>();

		GameObject viewport = Make("ViewportCamera");
		UIViewport view = viewport.AddComponent<UIViewport>();
		viewport.AddComponent<Camera>();
		// The two corners span a 600 by 720 area, from x -300 to 300 and y 300 to -420.
		view.topLeft = Make("TopLeft", null, -300f, 300f).transform;
		view.bottomRight = Make("BottomRight", null, 300f, -420f).transform;
	}

	/// <summary>A letter tile: the field's, or with its score and fill the word's.</summary>
	static GameObject TilePrefab(string name, GameObject prefabs, bool labeled)
	{
		GameObject go = Make(name, prefabs);
		UISprite plate = go.AddComponent<UISprite>();
		// The plate is the tile's first sprite; when unlabeled, _Sprite below is this same plate.
		plate.spriteName = "plashka_pod_bukvu";
		Tile tile = go.AddComponent<Tile>();
		TweenAlpha flash = Tween<TweenAlpha>(go, 0.6f);
		flash.to = 0.3f;
		// With the curve rising to 1 and falling back, alpha goes from 1 to 0.3 at half of the 0.6
		// seconds and back to 1 at the end, a single flash.
		flash.animationCurve = Curve(0f, 0f, 0.5f, 1f, 1f, 0f);
		// A square box of side Game.step takes presses within half a step of the tile's centre on
		// each axis.
		Box(go, Game.step, Game.step);
		tile.Anim = Curve(0f, 0f, 1f, 1f);
		tile.AnimWrong = Curve(0f, 0f, 0.5f, 1f, 1f, 0f);
		tile._Label = Label("Label", go);
		tile._LabelCost = Label("LabelCost", go, 15f, 15f, "", false);
		// The labeled tile adds a score label whose scale shrinks from 1.5 to 1 in 0.3 seconds,
		// and its own fill sprite as _Sprite, leaving the plate under it.
		if (labeled)
		{
			Tween<TweenScale>(Label("LabelScore", go, 0f, -35f).gameObject, 0.3f).from = new Vector3(1.5f, 1.5f, 1f);
			tile._Sprite = Sprite("Sprite", go, 0f, 0f, "fill");
		}
		else
		{
			tile._Sprite = plate;
		}
		// The bonus and cost widgets start disabled; the cost sprite, when played, shrinks from
		// 1.5 to 1.
		tile._SpriteBonus = Sprite("SpriteBonus", go, 0f, 0f, "", false);
		tile._SpriteCost = Sprite("SpriteCost", go, 15f, 15f, "cost", false);
		Tween<TweenScale>(tile._SpriteCost.gameObject, 0.3f).from = new Vector3(1.5f, 1.5f, 1f);
		return go;
	}

	/// <summary>2: the game board.</summary>
	static void GameScene()
	{
		Camera();
		GameObject prefabs = Prefabs();
		// The plain cell template carries only its sprite and no script.
		GameObject cell = Make("Cell", prefabs);
		cell.AddComponent<UISprite>().spriteName = "cell";

		GameObject mainPanel = Panel("MainPanel", 0);
		// The field and the word area sit 100 units below and 250 above MainPanel's centre.
		GameObject field = Panel("FieldPanel", 0, mainPanel, 0f, -100f);
		GameObject wordPanel = Panel("WordPanel", 0, mainPanel, 0f, 250f);
		Label("WordLabel", wordPanel, 0f, 60f);
		Label("WordAboutLabel", wordPanel, 0f, -50f);

		GameObject game = Make("Game");
		Game script = game.AddComponent<Game>();
		script.Anim = Curve(0f, 0f, 1f, 1f);
		script.Anim2 = Curve(0f, 0f, 1f, 1f);
		script.TilePrefab = cell;
		script.TileButtonPrefab = TilePrefab("TileButton", prefabs, false);
		script.TileButtonLabeledPrefab = TilePrefab("TileButtonLabeled", prefabs, true);
		script._ArrowPrefab = Sprite("Arrow", prefabs, 0f, 0f, "arrow").gameObject;
		script._CrossPrefab = Sprite("Cross", prefabs, 0f, 0f, "cross").gameObject;
		script._FirePrefab = Sprite("Fire", prefabs, 0f, 0f, "fire").gameObject;
		script._FieldPanel = field;
		// An empty array, not null, so code that walks it finds nothing to do.
		script._Objects = new GameObject[0];
		// Nine colours, the last of them white.
		script.Colors = new[] {
			new Color(0.9f, 0.2f, 0.2f), new Color(0.2f, 0.6f, 0.9f), new Color(0.3f, 0.8f, 0.3f), new Color(0.9f, 0.7f, 0.1f),
			new Color(0.6f, 0.3f, 0.8f), new Color(0.9f, 0.5f, 0.1f), new Color(0.1f, 0.7f, 0.7f), new Color(0.9f, 0.4f, 0.7f),
			new Color(1f, 1f, 1f) };
		script.redForScore = new Color(0.85f, 0f, 0f);

		GameObject smile = Sprite("Smile", mainPanel, 0f, 30f, "super", false).gameObject;
		// Played forward, the smile grows from nothing to full size in 0.3 seconds.
		Tween<TweenScale>(smile, 0.3f).from = Vector3.zero;
		script._Smile = smile;
		GameObject reshuffle = Sprite("ReshuffleSmile", mainPanel, 0f, 30f, "reshuffle").gameObject;
		// Scale zero keeps the reshuffle smile unseen until its tween plays, since TweenScale's to
		// is one.
		reshuffle.transform.localScale = Vector3.zero;
		Tween<TweenScale>(reshuffle, 0.3f).from = Vector3.zero;

		GameObject coinPanel = Panel("CoinLevelPanel", 3, null, 0f, 440f);
		script.StarLabel = Label("StarLabel", coinPanel, -200f, 0f).gameObject;
		script.CoinLabel = Label("CoinLabel", coinPanel, 0f, 0f).gameObject;
		Make("CoinTop", coinPanel, 150f, 0f);
		Label("LabelCoin", coinPanel, 200f, 0f);

		GameObject progress = Panel("ProgressPanel", 4, null, 0f, 380f);
		Sprite("ProgressBack", progress, 0f, 0f, "progress");
		Label("ProgressLabel", progress, 60f, 0f);
		script.ProgressSprite = Sprite("ProgressSprite", progress, -60f, 0f).gameObject;

		GameObject steps = Panel("StepsPanel", 0, null, 250f, 380f);
		GameObject stepsLeft = Make("StepsLeft", steps);
		Sprite("StepsLeftRed", stepsLeft, 0f, 0f, "steps");
		Label("StepsLeftLabel", stepsLeft);
		GameObject timer = Make("Timer", steps);
		Sprite("TimeLeftProgress", timer, 0f, 0f, "time");
		Label("TimeLeftLabel", timer);

		GameObject bonusSteps = Panel("BonusStepsPanel", 0, null, -250f, 380f);
		Sprite("BonusStepsButton", bonusSteps, 0f, 0f, "bonus steps");
		Sprite("BonusStepsProgress", bonusSteps, 0f, 0f, "bonus progress");

		GameObject back = Panel("BackPanel", 2);
		Sprite("ButtonSound", back, -250f, -440f);
		Sprite("ButtonTutorial", back, -180f, -440f);
		GameObject slide = Panel("SlideMenuPanel", 1);
		Slide(Make("SlideMenu", slide), new Vector3(-500f, -440f, 0f), new Vector3(-250f, -440f, 0f));
		Sprite("ButtonSlideMenuSprite", slide, -280f, -440f, "opcii");

		GameObject tutorial = Panel("TutorialPanel", 6);
		Sprite("Combos", tutorial, 0f, -100f, "combos", false);
		string[] texts = { "Собери слово из букв на поле", "Столько букв каждого цвета ещё нужно", "Так идёт прогресс категории", "Столько ходов осталось", "", "" };
		// Step5 is never made, so the tutorial has Step1 to Step4 and Step6; Step6 takes texts[5].
		for (int i = 1; i <= 6; i++)
			if (i != 5) Label("Step" + i, tutorial, 0f, 150f, texts[i - 1], false);
		Label("TipTop", tutorial, 0f, 200f, "", false);
		Label("TipBottom", tutorial, 0f, -380f, "", false);

		string[] bonuses = { "RemoveGivenLetter", "RemoveRow", "RemoveColumn", "RemoveCross", "BlowUp" };
		// _locks follows the order of bonuses, so _locks[0] belongs to RemoveGivenLetter.
		script._locks = new GameObject[bonuses.Length];
		for (int i = 0; i < bonuses.Length; i++)
		{
			// Panels go at x -200, -100, 0, 100 and 200; only RemoveGivenLetter's panel has depth
			// 1, the others 0.
			GameObject panel = Panel(bonuses[i] + "Panel", bonuses[i] == "RemoveGivenLetter" ? 1 : 0, null, -200f + 100f * i, -380f);
			GameObject button = Make(bonuses[i] + "Button", panel);
			Sprite("Sprite", button);
			Sprite("SpriteBuy", button, 20f, -20f, "buy");
			Label("LabelCount", button, 20f, 20f);
			script._locks[i] = Sprite(bonuses[i] + "Lock", panel, 0f, 0f, "lock").gameObject;
		}

		GameObject popups = Panel("PopupPanel", 7);
		GameObject bonus = Make("Bonus", popups);
		// The bonus popup slides in from the right, from x 460 to the centre, at height 55.
		Slide(bonus, new Vector3(460f, 55f, 0f), new Vector3(0f, 55f, 0f));
		Sprite("BuyBonusImage", bonus, 0f, 100f);
		Label("BonusNameLabel", bonus, 0f, 200f);
		Label("BonusAboutLabel", bonus, 0f, 0f);
		Label("BuyBonusPriceLabel", bonus, 0f, -100f);

		GameObject complete = Make("LvlComplete", popups);
		Slide(complete, new Vector3(0f, 1000f, 0f), Vector3.zero);
		script.LvlComplete = complete;
		Sprite("Stars", complete, 0f, 200f, "zvezdi 1");
		Sprite("RightHandKruto", complete, 150f, 100f, "kruto");
		Sprite("RightHandSuper", complete, 150f, 100f, "super");
		Sprite("LeftHandSuper", complete, -150f, 100f, "super");
		Sprite("LeftHandMega", complete, -150f, 100f, "megakruto");
		Label("CompleteCoinLabel", complete, 60f, 0f, "+0");
		Label("CompleteStarLabel", complete, -60f, 0f, "+1");
		// CompleteBonus1 goes at x -80 and CompleteBonus2 at x 80, both starting hidden with a
		// hidden "+1" label.
		for (int i = 1; i <= 2; i++)
			Label("CompleteBonus" + i + "Label", Sprite("CompleteBonus" + i, complete, -80f + 160f * (i - 1), -363.9f, "", false).gameObject, 0f, -40f, "+1", false);

		GameObject fail = Make("FailComplete", popups);
		Slide(fail, new Vector3(0f, 1000f, 0f), Vector3.zero);
		Label("CoinCountFailLabel", fail, 0f, 200f);
		Sprite("BuyBonusFailImage", fail, 0f, 50f);
		Label("BonusAboutFailLabel", fail, 0f, -50f);
		Label("BonusNameFailLabel", fail, 0f, 120f);
		Label("BuyBonusFailPriceLabel", fail, 0f, -120f);

		GameObject catOpened = Make("CatOpened", popups);
		Slide(catOpened, new Vector3(0f, 566.36f, 0f), new Vector3(0f, 31.48f, 0f));
		Label("CatOpenedNameLabel", catOpened, 0f, -100f);
		Sprite("CatOpenedImage", catOpened);

		GameObject buyCoins = Make("BuyCoins", popups);
		Slide(buyCoins, new Vector3(0f, 600f, 0f), Vector3.zero);
		Label("CoinCountLabel", buyCoins, 0f, 100f);

		GameObject fog = Sprite("fog", Panel("FogPanel", 4), 0f, 0f, "fog", false).gameObject;
		// The fog's box covers the whole screen at panel depth 4, so while the fog sprite is
		// enabled and opaque, a press over any collider under a lower panel goes to the fog; when
		// the sprite is disabled, UICamera passes over it.
		Box(fog, Screen.width, Screen.height);
		fog.AddComponent<Fog>();
		Make("GameCenter").AddComponent<GameCenter>();
	}

	/// <summary>3: the words of a category.</summary>
	static void WordList()
	{
		Camera();
		GameObject prefabs = Prefabs();
		GameObject word = Make("Word", prefabs);
		word.AddComponent<WordButton>();
		// Each word copy takes presses within 200 units across and 50 up or down of its centre.
		Box(word, 400f, 100f);
		Label("WordLabel", word, -50f, 0f);
		Sprite("Star", word, 150f, 0f);

		GameObject about = Make("WordAbout", Panel("WordAboutPanel", 6));
		// The word card waits 1000 units below the centre and slides up to it.
		Slide(about, new Vector3(0f, -1000f, 0f), Vector3.zero);
		Label("WordLabel", about, 0f, 100f);
		Label("WordAboutLabel", about, 0f, 0f);

		GameObject screen = Make("Words");
		Words words = screen.AddComponent<Words>();
		words.StarLabel = Label("StarLabel", screen, -200f, 440f).gameObject;
		words.CoinLabel = Label("CoinLabel", screen, 0f, 440f).gameObject;
		words.LabelMedal = Label("LabelMedal", screen, 200f, 440f).gameObject;
		words.WordPrefab = word;
		UISprite backing = Sprite("Field", screen, 0f, 0f, "field");
		// A fill of 0 starts the backing empty; scripts grow it.
		backing.fillAmount = 0f;
		words.Field = backing.gameObject;
		words.Footer = Make("Footer", screen, 4f, -400f);
		GameObject scroll = Panel("ScrollPanel", 1, screen);
		// The clip region is centred at x 61, y 0, 552 wide and 503 high.
		scroll.GetComponent<UIPanel>().baseClipRegion = new Vector4(61f, 0f, 552f, 503f);
		UIScrollView view = scroll.AddComponent<UIScrollView>();
		view.verticalScrollBar = Make("ScrollBar", screen, 280f, 0f).AddComponent<UIScrollBar>();
		// The bar starts at 1; ResetPosition in this build sets it to 0.
		view.verticalScrollBar.value = 1f;
		words.ScrollPanel = scroll;
		UIGrid grid = Make("WordsGrid", scroll, 0f, 150f).AddComponent<UIGrid>();
		// One word per row, 60 apart: Reposition puts the third active word at (0, -120) inside
		// the grid, which itself sits 150 above the panel's centre.
		grid.maxPerLine = 1;
		grid.cellHeight = 60f;

		// CatName and medal are found by name; no field binds them.
		Label("CatName", null, 0f, 330f);
		Sprite("medal", null, 0f, 260f);
		Sprite("fog", Panel("FogPanel", 5), 0f, 0f, "fog", false);
	}
}
