/*
 * Runs one round of a letter-matching puzzle on a square grid whose side equals the length of the
 * current word. Start loads the category progress and the next word from text resources and player
 * prefs, sizes the board, computes the move or second budget, builds the word row and the field,
 * then clears any ready-made starting matches. Nearly all game state lives in static fields, so
 * other components read and change the board, flags and counters directly. Helpers such as
 * CheckRow and CheckColumn return shared lists that the next call overwrites. FixedUpdate drives
 * the timers, the per-second countdown on five-letter boards and the end-of-level counters, while
 * the remaining static methods handle bonus effects, hint search, reshuffling, UI panels and
 * stored counts.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Meant to sit once in the scene. Start copies its inspector references into the static fields, so
/// static members that use GetGamObject, fog or the prefabs depend on Start having run in the
/// current scene.
/// </summary>
public class Game : MonoBehaviour {

	public AnimationCurve Anim;
	public AnimationCurve Anim2;
	/// <summary>
	/// Board side length. Start overwrites it with the word length, so a five-letter word gives a
	/// 5x5 board.
	/// </summary>
	public static int FieldSize = 8;
	/// <summary>
	/// Replaced in Start by the word read from the category resource and upper-cased. Its length
	/// sets FieldSize and the letter indices 0..Length-1 that tiles use.
	/// </summary>
	public static string Word = "АПЕЛЬСИН";
	/// <summary>
	/// Distance in local units between neighbouring cells. Word letters use step - 10, which is 40.
	/// </summary>
	public static float step = 50f;

	public GameObject TilePrefab;
	public GameObject TileButtonPrefab;
	public GameObject TileButtonLabeledPrefab;
	public GameObject LvlComplete;
	public static GameObject pref;
	/// <summary>
	/// Tile objects indexed [row, column]. Row 0 is drawn at the top and row FieldSize-1 at the
	/// bottom. Removal code sets cells to null, and most scans here assume every cell is filled.
	/// </summary>
	public static GameObject[,] Field;

	/// <summary>
	/// Resting local position of every cell, filled by CreateField with the same formula as the
	/// tiles. RemoveBonusBottom compares a tile's current position with the entry for its
	/// FieldX/FieldY to tell whether it has settled.
	/// </summary>
	public static Vector3[,] FieldPositions;
	/// <summary>
	/// One Tile per letter of the target word, in order. Their Score values count down, and
	/// GameOver reports true once none is positive.
	/// </summary>
	public static Tile[] WordLetters;

	public static List<GameObject> TileToDestroy;
	/// <summary>
	/// Tiles spared by IncreaseLetterCost, which clears this list at the end of each call.
	/// </summary>
	public static List<Tile> TilesCombinated;

	public static int TilesCombinatedCount;

	/// <summary>
	/// Shared results of CheckRow and CheckColumn, also reused as scratch space by
	/// CheckPotentialCombs. Each call clears them, so copy the contents before calling again.
	/// </summary>
	public static List<Tile> TilesToDeleteRow;
	public static List<Tile> TilesToDeleteColumn;

	public static Tile CommonTile;
	public static List<int> TilesDownRate;

	public Color[] Colors;

	/// <summary>
	/// Half-width of the board in local units, computed with GetCofOdd/GetCofEven so cells and word
	/// letters are centred on zero. For example, 8 cells give 7 * 50 / 2 = 175, placing columns
	/// from -175 to 175.
	/// </summary>
	public static float offset;

	/// <summary>
	/// Number of words in the current category. basa sets it to the count of brace blocks minus the
	/// header block.
	/// </summary>
	public static int CatSize;

	/// <summary>
	/// Remaining moves, or remaining seconds on a five-letter board, where FixedUpdate lowers it
	/// once per second. StepsLeftStart keeps the starting value for the progress fill.
	/// </summary>
	public static int StepsLeft;
	public static int StepsLeftStart;

	/// <summary>
	/// Category being played. It names the text resource loaded by basa and is built into the
	/// player-pref keys "CatNumber{n}", "CatNumber{n}Done" and "CatNumber{n}Size".
	/// </summary>
	public static int CatNumber = 5;

	/// <summary>
	/// Prices in coins shown in the bonus buy panels.
	/// </summary>
	public static int RemoveRowPrice = 45;
	public static int RemoveColumnPrice = 45;
	public static int RemoveCrossPrice = 75;
	public static int BlowUpPrice = 120;
	public static int RemoveGivenLetterPrice = 90;
	public static int ReshufflePrice = 200;
	public static int BonusPrice = 50;
	public static int StepsPrice = 50;

	public static int BuyBonusCount = 3;

	/// <summary>
	/// Name of the bonus whose panel or targeting mode is open. BonusActivate clears it when
	/// deactivating.
	/// </summary>
	public static string BonusActivatedName = string.Empty;
	public static int OpenCategoryRate = 100;

	public static int id = 1;

	public static bool RemovedLine;
	/// <summary>
	/// Set by RemoveRow. While it stays true, CheckRow returns every tile of the scanned row
	/// instead of a match run.
	/// </summary>
	public static bool RemovedRow;
	public static int RemovedRowIndex;

	public static int RemovedColumnIndex;
	/// <summary>
	/// Set by RemoveColumn. While true, CheckColumn returns the whole scanned column, bottom tile
	/// first.
	/// </summary>
	public static bool RemovedColumn;

	/// <summary>
	/// Set by RemoveCross. While true, both CheckRow and CheckColumn return whole lines.
	/// </summary>
	public static bool RemovedCross;

	/// <summary>
	/// Set by BlowUp together with the centre cell and power. No tiles are changed when they are
	/// set.
	/// </summary>
	public static bool BlewUp;
	public static int BlewUpRow;
	public static int BlewUpColumn;
	public static int BlewUpPower;

	public static bool IsPlaying;

	/// <summary>
	/// Counted down in FixedUpdate except while a bonus is active. Lock icons show while it is
	/// positive and hide once it drops below -0.1. The five-letter countdown only ticks while it is
	/// negative.
	/// </summary>
	public static float finishTime = -0.2f;
	/// <summary>
	/// Counted down only while the fog is hidden. Start sets it to 5, and CheckPotentialCombs
	/// resets it to 5 each time it runs.
	/// </summary>
	public static float noStepsDelay = 0.7f;

	/// <summary>
	/// Counted down only while the fog is hidden. Start sets it back to 7.
	/// </summary>
	public static  float tipDelay =7f;
	/// <summary>
	/// Wait between two ticks of the end-of-level counter. It is set to 1/StepsLeft, so the whole
	/// count lasts about one second.
	/// </summary>
	public static float stepsCounterDelay =0.05f;
	/// <summary>
	/// In time mode, the time until the next one-second decrement of StepsLeft. It pauses while a
	/// bonus is active.
	/// </summary>
	public static float timer = 2f;
	/// <summary>
	/// Counted down every physics step. ReshaffleFeild sets it back to 0.7.
	/// </summary>
	public static float reshuffleTime = 0.7f;

	public static int TutorialStep = 1;

	/// <summary>
	/// Dimming overlay. Several timers stop while it is enabled, and bonus panels and the tutorial
	/// switch it on and off.
	/// </summary>
	public static UISprite fog;

	public static bool BonusActivated = false;

	/// <summary>
	/// Start sets this to 50 - (10 - param), so it ranges from 40 at param 0 up to 50 at param 10.
	/// </summary>
	public static float BonusStepsProgressMax = 50f;

	public GameObject StarLabel;
	public GameObject CoinLabel;
	public GameObject ProgressSprite;

	public static  int BonusCoinCount = 10;

	/// <summary>
	/// When true, BuyMoney reopens the fail panel after a coin purchase and then clears the flag.
	/// </summary>
	public static bool FailCompleteToOpen = false;

	/// <summary>
	/// Hint candidates from CheckPotentialCombs. Each inner list of TilesTips holds the tiles of
	/// one possible move, and TilesTip is the list currently being filled.
	/// </summary>
	public static List<Tile> TilesTip;
	public static List<List<Tile>> TilesTips;

	public static bool Tutorialing = false;

	/// <summary>
	/// Enabled by LvlCompleteFallen to start the end-of-level step and coin counters in
	/// FixedUpdate. stepsCounterDone stops the step count once its label reaches zero.
	/// </summary>
	public static bool StepsCounterEnabled = false;

	public static string About = string.Empty;

	public static int combo = 0;

	public static float BonusStepsProgress = 0f;

	public static bool SlideMenuOn = false;

	/// <summary>
	/// Each inspector reference here is copied into its static twin in Start, so static methods can
	/// use it.
	/// </summary>
	public GameObject _Smile;
	public static GameObject Smile;

	public GameObject _CrossPrefab;
	public static GameObject CrossPrefab;

	public GameObject _FirePrefab;
	public static GameObject FirePrefab;

	public GameObject _ArrowPrefab;
	public static GameObject ArrowPrefab;

	public GameObject _WordPrefab;
	public static GameObject WordPrefab;

	public static int x1 = -1;
	public static int x2 = -1;
	public static int y1 = -1;
	public static int y2 = -1;
	/// <summary>
	/// Tile indices that CreateField and CreateBonus pick from when a cell becomes a bonus. Start
	/// recreates both lists each round.
	/// </summary>
	public static List<int> BonusTiles;
	public static List<int> StartBonusTiles;

	//next group for bonus

	public static int bonusCrossFlag = 0;
	/// <summary>
	/// Pending bonus effects. RemoveBonusBottom does nothing while any of them is nonzero.
	/// </summary>
	public static int bonusRemoveDiagonalFlag = 0;
	public static int bonusRemoveDiagonalLeftFlag = 0;
	public static int bonusRemoveDiagonalRightFlag = 0;
	public static int bonusRemoveGivenFlag = 0;
	public static int bonusRowCount = 0;
	public static int bonusColumnCount = 0;
	public static int bonusBlowUpCount = 0;

	public static int dr1 = 0;
	public static int dr2 = 0;
	public static int dc1 = 0;
	public static int dc2 = 0;

	/// <summary>
	/// Makes the coin sound and the final coin-label refresh happen only once per end-of-level
	/// count. Start sets it back to true.
	/// </summary>
	public static bool coinsSound = true;

	/// <summary>
	/// -1 in normal play. Otherwise it is the block index of a finished word being replayed: basa
	/// uses it instead of the stored progress, and it removes the 10-coin completion bonus from the
	/// coin counter.
	/// </summary>
	public static int WordToReplay = -1;

	/// <summary>
	/// Difficulty from 0 to 10: progress through the category scaled to tenths. For example, word 5
	/// of 20 gives (int)(5 / 20f * 10) = 2. It feeds the step budget, the letter goals and
	/// BonusStepsProgressMax.
	/// </summary>
	public static int param = 0;
	public static float timer1;
	public static float timer2;
	public static bool RemovedDiagonal, RemovedBothDiagonals;

	public static bool stepsCounterDone = false;
	public Color redForScore;

	public GameObject[] _Objects;
	public static GameObject[] Objects;

	/// <summary>
	/// Records whether the lock icons are currently shown, because ShowHideLocks stores its
	/// argument here. This lets FixedUpdate toggle them only on a change.
	/// </summary>
	public static bool HideLocks = true;

	public GameObject[] _locks;
	/// <summary>
	/// Lock objects named "&lt;key&gt;Lock". ShowHideLocks shows each one only when the player pref
	/// "&lt;key&gt;" is above zero.
	/// </summary>
	public static GameObject[] locks;

	public static GameObject MainGame;
	public static List<GameObject> UsedTiles;

	public GameObject _FieldPanel;
	public static GameObject FieldPanel;

	/// <summary>
	/// Start requests an interstitial whenever this counter is even.
	/// </summary>
	public static int AdmobInterstitialCounter;
	public static AdMob admob;
	public static inApp iap;

	/// <summary>
	/// Looks up a scene object by name, first in the inspector array Objects and then with
	/// GameObject.Find, and activates whatever it finds, so every lookup also switches the object
	/// on. GameObject.Find only sees active objects, so objects that start inactive must be listed
	/// in Objects to be reachable. Returns null when neither search finds the name.
	/// </summary>
	public static GameObject GetGamObject(string name) {

		GameObject Result = null;
		if (Objects != null) {
			for (int i = 0; i < Objects.Length; i++) {		
				if (Objects[i] != null && Objects[i].name == name) {
					Result = Objects[i];
					Result.SetActive(true);
					break;
				}
			}
		}
		if (Result == null) {
			Result = GameObject.Find(name);
			if (Result) {
				Result.SetActive(true);
			}
		}
		return Result;
	}


	/// <summary>
	/// Sets up a round. Static fields keep their values when a scene is reloaded, so every flag,
	/// counter and list left from the previous round is reset here before anything reads it.
	/// </summary>
	void Start () {

		Game.HideLocks = true;
		// These static references must be set first: GetGamObject searches Objects, and later
		// steps use FieldPanel and the prefabs.
		FieldPanel = _FieldPanel;
		Objects = _Objects;
		locks = _locks;
		Game.MainGame = gameObject;

		x1 = -1;
		x2 = -1;
		y1 = -1;
		y2 = -1;
		
		Game.UsedTiles = new List<GameObject> ();
		
		Game.finishTime= -0.2f;
		RemovedRow = false;
		Game.coinsSound = true;
		RemovedColumn = false;
		Game.stepsCounterDone = false;
		RemovedCross = false;

		bonusRemoveDiagonalFlag =0;
		bonusRemoveGivenFlag = 0;

		bonusRemoveDiagonalLeftFlag =0;
		bonusRemoveDiagonalRightFlag = 0;
		bonusCrossFlag = 0;
		bonusBlowUpCount =0;
		bonusRowCount = 0;
		bonusColumnCount = 0;

		CrossPrefab = _CrossPrefab;

		Smile = _Smile;

		ArrowPrefab = _ArrowPrefab;

		FirePrefab = _FirePrefab;

		WordPrefab = _WordPrefab;

		SlideMenuOn = false;
		BonusActivated = false;
		combo = 0;

		Tile.arrowDown = false;

		IsPlaying = true;
		TilesCombinatedCount = 0;
		StepsCounterEnabled = false;
		BlewUp = false;

		Game.tipDelay = 7f;
		Game.noStepsDelay = 5f;

		Game.TutorialStep = 1;

		// With Field null, CheckRow and CheckColumn return empty results until CreateField builds
		// the new grid.
		Game.Field = null;
		GetGamObject("TimeLeftProgress").GetComponent<UISprite>().fillAmount = 0f;
		GetGamObject("BonusStepsProgress").GetComponent<UISprite>().fillAmount = 0f;
		Game.BonusStepsProgress = 0f;


		GetGamObject("StepsPanel").GetComponent<UIPanel>().depth = 0;

		// The sound button sprite follows the stored soundOn flag.
		GetGamObject("ButtonSound").GetComponent<UISprite>().spriteName = PlayerPrefs.GetInt("soundOn") == 1 ? "btn 5" : "btn 6";

		Game.BonusTiles = new List<int>() { 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 19, 20, 21 };
		Game.StartBonusTiles = new List<int>() { 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 19, 20, 21 };

		Game.TilesTip = new List<Tile>();
		Game.TilesTips = new List<List<Tile>>();

		Game.fog = GetGamObject("fog").GetComponent<UISprite>();

		UpdateTutButton();

		// Remembers the category being played and, on the first visit, creates its progress keys
		// with zero words done.
		PlayerPrefs.SetInt("LastPlayed", CatNumber);
		
		if (!PlayerPrefs.HasKey("CatNumber" + CatNumber)) {
			PlayerPrefs.SetInt("CatNumber" + CatNumber, CatNumber);
			PlayerPrefs.SetInt("CatNumber" + CatNumber + "Done", 0);
		}

		// In normal play, a category whose done count has reached its stored size is finished: the
		// next category number is set and scene 3 is loaded.
		if (Game.WordToReplay == -1 && PlayerPrefs.GetInt("CatNumber" + CatNumber + "Done") >= PlayerPrefs.GetInt("CatNumber" + CatNumber + "Size")) {
			Words.CatNumber = Game.CatNumber;
			Game.CatNumber++;
			Application.LoadLevel(3);
		}
		
		// Category number 54 sends the player to scene 0.
		if (CatNumber == 54) {
			Application.LoadLevel(0);
		}


		ProgressSprite.GetComponent<UISprite>().spriteName = CatNumber.ToString();
		ProgressSprite.GetComponent<UISprite>().MakePixelPerfect();
		ProgressSprite.transform.localScale = new Vector3(0.5f, 0.5f);

		StarLabel.GetComponent<UILabel>().text = PlayerPrefs.GetInt("Level").ToString();
		CoinLabel.GetComponent<UILabel>().text = PlayerPrefs.GetInt("Money").ToString();

		GetGamObject("CoinCountLabel").GetComponent<UILabel>().text = PlayerPrefs.GetInt("Money").ToString();
		GetGamObject("BuyBonusFailPriceLabel").GetComponent<UILabel>().text = StepsPrice.ToString();
		GetGamObject("BuyBonusPriceLabel").GetComponent<UILabel>().text = BonusPrice.ToString();
		
		pref = TileButtonPrefab;
		
		// These shared lists must exist before CreateWord and StartGame, whose match scans fill
		// them.
		TileToDestroy = new List<GameObject>();
		TilesToDeleteRow = new List<Tile>();
		TilesToDeleteColumn = new List<Tile>();
		TilesCombinated = new List<Tile>();
		TilesDownRate = new List<int>();

		// basa also sets CatSize and About, so it must run before the progress bar and the
		// word-about label below read them.
		Word = basa(Game.CatNumber, 0).ToUpper();
		GetGamObject("WordLabel").GetComponent<UILabel>().text = Word;
		GetGamObject("WordAboutLabel").GetComponent<UILabel>().text = Game.About;
		if (Main.SoundSource) {
			Main.SoundSource.SendMessage("PlayNewGame");
		}
		
		// Each bonus type starts with a stock of 1 when its key is absent.
		if (!PlayerPrefs.HasKey("RemoveGivenLetter")) {
			PlayerPrefs.SetInt("RemoveGivenLetter", 1);
		}
		
		if (!PlayerPrefs.HasKey("RemoveRow")) {
			PlayerPrefs.SetInt("RemoveRow", 1);
		}
		
		if (!PlayerPrefs.HasKey("RemoveColumn")) {
			PlayerPrefs.SetInt("RemoveColumn", 1);
		}
		
		if (!PlayerPrefs.HasKey("RemoveCross")) {
			PlayerPrefs.SetInt("RemoveCross", 1);
		}
		
		if (!PlayerPrefs.HasKey("BlowUp")) {
			PlayerPrefs.SetInt("BlowUp", 1);
		}

		UpdateBonus("RemoveGivenLetter");
		UpdateBonus("RemoveRow");
		UpdateBonus("RemoveColumn");
		UpdateBonus("RemoveCross");
		UpdateBonus("BlowUp");
		
		// Fraction of words done. For example, 5 of 20 fills 0.25 and the label shows "25%".
		GetGamObject("ProgressBack").GetComponent<UISprite>().fillAmount = (float)PlayerPrefs.GetInt("CatNumber" + CatNumber + "Done") / CatSize;
		GetGamObject("ProgressLabel").GetComponent<UILabel>().text = (int)((float)PlayerPrefs.GetInt("CatNumber" + CatNumber + "Done") / CatSize * 100f) + "%";
		
		// Board size comes from the word length. Five letters switch the round to time mode, which
		// shows the timer instead of the move counter.
		FieldSize = Word.Length;
		if (FieldSize == 5) {
			GetGamObject("Timer").transform.localScale   = new Vector3(0.4f, 0.4f, 0f);
			GetGamObject("StepsLeft").transform.localScale = new Vector3(0f, 0f, 0f);
		} else  {
			GetGamObject("Timer").transform.localScale = new Vector3(0f, 0f, 0f);
			GetGamObject("StepsLeft").transform.localScale = new Vector3(0.8f, 0.8f, 0f);
		}
		param = 0;
		// The word about to be played is done + 1 in normal play, or WordToReplay when replaying.
		if (Game.WordToReplay == -1) {
			param = (int)((float)(PlayerPrefs.GetInt("CatNumber" + CatNumber + "Done") + 1) / CatSize * 10);
				} else {
			param = (int)((float)Game.WordToReplay / CatSize * 10);
				}
		
		Game.BonusStepsProgressMax = 50 - (10 - param);


		// Budget: free_steps = (9 - size) * size + param, times size, divided by a size-dependent
		// divider. Size 8 with param 2 gives free_steps 10, divider 3.2 and 80 / 3.2 = 25 moves.
		// Size 5 with param 2 gives 22, divider 2.1 and (int)(110 / 2.1) = 52 seconds. CreateWord
		// recomputes the same value.
		int free_steps = (9 - FieldSize) * FieldSize + param;
		float devider = FieldSize == 5 ? 2f + param/20f : 3f + param / 10f;
		StepsLeft = (int)(free_steps * FieldSize / devider);
		StepsLeftStart = StepsLeft;
		GetGamObject("StepsLeftLabel").GetComponent<UILabel>().text = StepsLeft.ToString();
		GetGamObject("TimeLeftLabel").GetComponent<UILabel>().text = StepsLeft.ToString();

		CreateWord();

		StartGame();

		if (Game.AdmobInterstitialCounter % 2 == 0) {
			Game.admob.RequestInterstitial();
		}

	}

	/// <summary>
	/// Prepares the word scores for the tutorial on first launch or hides them otherwise, builds
	/// the field, and sets the fail-panel texts for time or move mode. It then re-rolls letters
	/// until no ready-made three-in-a-row remains.
	/// </summary>
	public void StartGame() {
		// A missing "Tutorial" key means the tutorial has not been finished. Score labels are
		// hidden and white until RunTutorial step 2 shows them.
		if (!PlayerPrefs.HasKey("Tutorial")) {
			GetGamObject("Combos").GetComponent<UISprite>().enabled = true;
			foreach (Tile t in WordLetters) {
				UILabel[] label = t.gameObject.GetComponentsInChildren<UILabel>();
				foreach (UILabel l in label) {
					if (l.name == "LabelScore") {
						l.transform.localScale = new Vector3(0f, 0f);
						l.color = Color.white;
					}
				}
			}
			RunTutorial();
		} else {
			foreach (Tile t in WordLetters) {
				UILabel[] label = t.gameObject.GetComponentsInChildren<UILabel>();
				foreach (UILabel l in label) {
					if (l.name == "LabelScore") {
						l.transform.localScale = new Vector3(0f, 0f);
						l.color = redForScore;
					}
				}
			}
			
			fog.enabled = false;
		}
		
		// CreateField relies on Word from basa and on WordLetters from CreateWord.
		CreateField();
		
		if (FieldSize == 5) {
			GetGamObject("BuyBonusFailImage").GetComponent<UISprite>().spriteName = "sekundi";
			GetGamObject("BonusAboutFailLabel").GetComponent<UILabel>().text = "Купи время и продолжи игру";
			GetGamObject("BonusNameFailLabel").GetComponent<UILabel>().text = "ДОПОЛНИТЕЛЬНОЕ ВРЕМЯ";
		} else {
			GetGamObject("BuyBonusFailImage").GetComponent<UISprite>().spriteName = "hodi 1";
			GetGamObject("BonusAboutFailLabel").GetComponent<UILabel>().text = "Купи ходы и продолжи игру";
			GetGamObject("BonusNameFailLabel").GetComponent<UILabel>().text = "ДОПОЛНИТЕЛЬНЫЕ ХОДЫ";
		}
		
		// Each pass re-rolls the first tile of the run found in each line. A re-roll can form a
		// new run, so passes repeat, stopping after 75 even if matches remain.
		for (int i = 0; i < 75; i++) {
			DeleteStartMatches();
			if (!HasStartMatches()) {
                break;
			}
		}
	}

	/// <summary>
	/// Runs the round's countdowns once per physics step.
	/// </summary>
	void FixedUpdate () {

		// Reacts only to a change: locks turn on when finishTime becomes positive and off when it
		// falls below -0.1, and HideLocks tracks which state was last applied.
		if ((!HideLocks && finishTime > 0f) || (HideLocks && finishTime < -0.1)) {
			ShowHideLocks(finishTime > 0f ? true : false);
		}

		// finishTime and timer pause while a bonus is active. The hint and no-moves delays pause
		// while the fog is up.
		if (!Game.BonusActivated) {
			Game.finishTime -= Time.deltaTime;
		}

		if (!fog.enabled) {
			Game.noStepsDelay -= Time.deltaTime;
			Game.tipDelay -= Time.deltaTime;
		}

		Game.stepsCounterDelay -= Time.deltaTime;

		if (!Game.BonusActivated) {
			Game.timer -= Time.deltaTime;
		}
		Game.reshuffleTime -= Time.deltaTime;

		// Time mode: every second StepsLeft drops by one, clamped at zero, and the bar fills as 1
		// - left/start. For example, 39 of 52 seconds left gives 0.25.
		if (FieldSize == 5 && Game.timer < 0f && !fog.enabled && Game.finishTime < 0) {
			
			Game.timer = 1f;
			
			Game.StepsLeft--;
			
			if (Game.StepsLeft < 0) {
				Game.StepsLeft = 0;
			}
			
			GetGamObject("TimeLeftProgress").GetComponent<UISprite>().fillAmount = 1f - (float)Game.StepsLeft / StepsLeftStart;
			GetGamObject("TimeLeftLabel").GetComponent<UILabel>().text = Game.StepsLeft.ToString();
		}
		
		// End-of-level counters: each tick, the visible step count drops by one while the coin
		// label rises by one. This continues until the steps reach zero and the coins reach
		// StepsLeft plus 10, or plus 0 when replaying.
		if (StepsCounterEnabled && Game.stepsCounterDelay < 0f && !stepsCounterDone) {
			
			// StepsLeft itself does not change during this count, so each tick waits 1/StepsLeft
			// and the whole count takes about one second. For example, 20 steps tick every 0.05 s.
			Game.stepsCounterDelay = Game.StepsLeft == 0 ? 0f : 1f / Game.StepsLeft;
			// Reads the label shown in the current mode, then writes the decremented value to both
			// labels. The colour turns red at 5 or fewer.
			string steps = GetGamObject(FieldSize == 5 ? "TimeLeftLabel" : "StepsLeftLabel").GetComponent<UILabel>().text;
			if (int.Parse(steps) > 0) {
				GetGamObject("TimeLeftLabel").GetComponent<UILabel>().text = (int.Parse(steps) - 1).ToString();
				GetGamObject("TimeLeftProgress").GetComponent<UISprite>().fillAmount = 1f - (float)(int.Parse(steps) - 1) / Game.StepsLeftStart;
				
				GetGamObject("StepsLeftLabel").GetComponent<UILabel>().text = (int.Parse(steps) - 1).ToString();
				GetGamObject("StepsLeftRed").GetComponent<UISprite>().color = int.Parse(steps) <= 5 ? new Color32(218, 0, 0, 255) : new Color32(87, 163, 3, 255);
			} else  {
				stepsCounterDone = true;
				GetGamObject("StepsLeftLabel").GetComponent<UILabel>().text = "0";
				GetGamObject("TimeLeftLabel").GetComponent<UILabel>().text = "0";
				GetGamObject("StepsPanel").GetComponent<UIPanel>().depth = 0;
			}
			
			// The coin label has the form "+N", so the plus sign is stripped before parsing.
			string temp = GetGamObject("CompleteCoinLabel").GetComponent<UILabel>().text.Replace("+", string.Empty);
			if (int.Parse(temp) != (Game.StepsLeft + (Game.WordToReplay == -1 ? 10 : 0))) {
				GetGamObject("CompleteCoinLabel").GetComponent<UILabel>().text = "+" + (int.Parse(temp) + 1).ToString();
			} else {
				GetGamObject("CompleteCoinLabel").GetComponent<UILabel>().text = "+" + (Game.StepsLeft + (Game.WordToReplay == -1 ? 10 : 0)).ToString();
				
				if (coinsSound) {
					GetGamObject("LabelCoin").GetComponent<UILabel>().text = PlayerPrefs.GetInt("Money").ToString();
					Game.coinsSound = false;
					if (Main.SoundSource) {
						Main.SoundSource.SendMessage("PlayCoin");
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Shows a bonus button's stock from the player pref name. With none left, the sprite uses
	/// suffix "0", the buy badge appears and the count hides. Otherwise the sprite uses suffix "1"
	/// and the count is shown. Children are recognised by the object names Sprite, SpriteBuy and
	/// LabelCount.
	/// </summary>
	public static void UpdateBonus(string name) {
		Component[] comps = GetGamObject(name + "Button").GetComponentsInChildren<Component>();
		foreach (Component comp in comps) {
			if (comp.name == "Sprite") {			
				if (PlayerPrefs.GetInt(name) <= 0) {
					comp.GetComponent<UISprite>().spriteName = name + "0";
				} else {
					comp.GetComponent<UISprite>().spriteName = name + "1";
				}
			} else if (comp.name == "SpriteBuy") {
				if (PlayerPrefs.GetInt(name) <= 0) {
					comp.GetComponent<UISprite>().transform.localScale = new Vector3(0.27f, 0.27f, 1f);
				} else {
					comp.GetComponent<UISprite>().transform.localScale = new Vector3(0f, 0f, 0f);
				}
			} else if (comp.name == "LabelCount") {
				if (PlayerPrefs.GetInt(name) <= 0) {
					comp.GetComponent<UILabel>().transform.localScale = new Vector3(0f, 0f, 0f);
				} else {
					comp.GetComponent<UILabel>().transform.localScale = new Vector3(1f, 1f, 1f);
					comp.GetComponent<UILabel>().text = PlayerPrefs.GetInt(name).ToString();
				}
			}
		}
	}
	
	
	/// <summary>
	/// Chance denominator for bonuses on the initial board. A cell becomes a bonus when
	/// Random.Range(0, rate) returns 0, so 1000 means 1 in 1000.
	/// </summary>
	int GetBonusStartRandomRate() {
		if (Game.FieldSize == 6) {
			return param >= 5 ? 1000 : 1000;
		} else if (Game.FieldSize == 7) {
			return param >= 5 ? 1000 : 1000;
		}
		
		return 1000;
	}

	/// <summary>
	/// Public bonus-chance denominator by board size: 25 for five letters, 15 for six to eight, and
	/// 1000 otherwise.
	/// </summary>
	public int GetBonusRandomRate() {
		if (Game.FieldSize == 5) {
			return param >= 5 ? 25 : 25;
		} else if (Game.FieldSize == 6) {
			return param >= 5 ? 15 : 15;
		} else if (Game.FieldSize == 7) {
			return param >= 5 ? 15 : 15;
		} else if (Game.FieldSize == 8) {
			return param >= 5 ? 15 : 15;
		}
		
		return 1000;
	}

	/// <summary>
	/// Builds the grid from the bottom row upward. Each cell gets a background tile and a letter
	/// tile at the same position, and the letter tile grows in after a delay. The delay rises by
	/// 0.1 s per row, so the bottom row appears first, at 0.6 s. An off-board extra tile carrying
	/// TileManager is added last.
	/// </summary>
	void CreateField() {
		
		float delay = 0.6f;
		Field = new GameObject[FieldSize, FieldSize];
		FieldPositions = new Vector3[FieldSize, FieldSize];
		
		offset = 0f;
		// Odd sizes centre on the middle cell, even sizes between the two middle cells. For
		// example, size 5 gives offset 2 * 50 = 100, so x runs from -100 to 100.
		if (FieldSize % 2 == 1) {
			offset = GetCofOdd(FieldSize) * step;
		} else {
			offset = GetCofEven(FieldSize) * step / 2;
		}
		
		for (int i = FieldSize - 1; i >= 0; --i) {
			for (int j = 0; j < FieldSize; j++) {
				GameObject tile = UnityEngine.Object.Instantiate(TilePrefab);
				tile.transform.parent = Game.FieldPanel.transform;
				// x grows with column j and y falls with row i, so row 0 is at the top.
				tile.transform.localPosition = new Vector3(j * Game.step - offset, i * Game.step * -1f + offset, 0f);
				tile.transform.localScale = new Vector3(1f, 1f, 1f);
				
				FieldPositions[i, j] = new Vector3(j * Game.step - offset, i * Game.step * -1f + offset, 0f);
				
				
				GameObject clone = UnityEngine.Object.Instantiate(TileButtonPrefab);
				clone.transform.parent = Game.FieldPanel.transform;
				clone.transform.localPosition = new Vector3(j * Game.step - offset, i * Game.step * -1f + offset, 0f);
				clone.transform.localScale = new Vector3(0f, 0f, 0f);
				// No bonus is placed in the bottom row at start. Every other cell has a
				// 1-in-GetBonusStartRandomRate chance of a bonus, and otherwise gets a random
				// letter index below Word.Length.
				clone.GetComponent<Tile>().TileIndex = ((UnityEngine.Random.Range(0, GetBonusStartRandomRate()) == 0) && i != FieldSize - 1) ? StartBonusTiles[UnityEngine.Random.Range(0, StartBonusTiles.Count)] : UnityEngine.Random.Range(0, Word.Length);
				clone.GetComponent<Tile>().FieldX = i;
				clone.GetComponent<Tile>().FieldY = j;
				Field[i, j] = clone;
				OnScale(Field[i, j], new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0.5f, delay);
				
				
			}
			delay += 0.1f;
		}
		
		// The extra tile sits at (-1000, -1000) with FieldX/FieldY set to -1 and is not stored in
		// Field, so grid scans never reach it.
		GameObject endTile = UnityEngine.Object.Instantiate(TileButtonPrefab);
		endTile.transform.parent = Game.FieldPanel.transform;
		endTile.transform.localPosition = new Vector3(-1000f, -1000);
		endTile.transform.localScale = new Vector3(0f, 0f, 0f);
		endTile.GetComponent<Tile>().TileIndex = 0;
		endTile.GetComponent<Tile>().FieldX = -1;
		endTile.GetComponent<Tile>().FieldY = -1;
		endTile.AddComponent<TileManager>();
	}

	/// <summary>
	/// Adds a TweenScale to g that grows it from zero to full size over time seconds, starting
	/// after delay seconds.
	/// </summary>
	void OnScale(GameObject g, Vector3 from, Vector3 to, float time, float delay) {
		TweenScale tween =  g.AddComponent<TweenScale>();
		tween.from = new Vector3(0f, 0f, 0f);
		tween.to = new Vector3(1f, 1f, 1f);
		tween.duration = time;
		tween.delay = delay;
	}

	/// <summary>
	/// Sizes the field panel, places one non-clickable letter tile per word letter with its score
	/// goal, then sets the move or second budget.
	/// </summary>
	void CreateWord() {
		
		WordLetters = new Tile[FieldSize];
		// Size 6 keeps the panel's current rect.
		switch (FieldSize) {
		case 5:
			FieldPanel.GetComponent<UIPanel>().SetRect(0f, 0f, 312f, 256f);
			break;
		case 7:
			FieldPanel.GetComponent<UIPanel>().SetRect(0f, 0f, 358f, 358f);
			break;
		case 8:
			FieldPanel.GetComponent<UIPanel>().SetRect(0f, 0f, 425f, 406f);
			break;
		}
		
		offset = 0f;
		if (FieldSize % 2 == 1) {
			offset = GetCofOdd(FieldSize) * step;
		} else {
			offset = GetCofEven(FieldSize) * step / 2;
		}
		
		param = (int)((float)(Game.WordToReplay != -1 ? Game.WordToReplay : PlayerPrefs.GetInt("CatNumber" + CatNumber + "Done") + 1) / CatSize * 10);
		
		int free_steps = (9 - FieldSize) * FieldSize + param;
		
		int prev = 0;
		int n = 0;
		for (int i = 0; i < FieldSize; ++i) {
			GameObject clone = UnityEngine.Object.Instantiate(TileButtonLabeledPrefab);
			clone.transform.parent = GetGamObject("WordPanel").transform;
			// Letters are spaced 40 units (step - 10) apart and shifted by the board offset.
			clone.transform.localPosition = new Vector3(i * (step - 10f) - offset, 0, 0);
			clone.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			
			Tile temp = clone.GetComponent<Tile>();
			
			temp.TileIndex = i;
			temp.FieldX = 0;
			temp.FieldY = i;
			
			temp.IsActive = false;
			// Random.Range with ints excludes the top, so n lies in [free_steps - 2 + prev,
			// free_steps + 1 + prev]. prev holds minus the last deviation, so a high goal pulls
			// the next one low. For example, with free_steps 10 a first n of 11 gives prev -1, so
			// the next n is 7 to 10.
			n = UnityEngine.Random.Range((free_steps - 2) + prev, (free_steps + 2) + prev);
			prev = free_steps - n;
			temp.ScoreGoal = n;
			temp.Score = clone.GetComponent<Tile>().ScoreGoal;
			
			temp.UpdateTile();
			clone.GetComponent<Collider>().enabled = false;
			WordLetters[i] = temp;
			
		}
		
		float devider = FieldSize == 5 ? 2f + param / 20f : 3f + param / 10f;
		
		StepsLeft = (int)(free_steps * FieldSize / devider);
		StepsLeftStart = StepsLeft;
		GetGamObject("StepsLeftLabel").GetComponent<UILabel>().text = StepsLeft.ToString();
		GetGamObject("TimeLeftLabel").GetComponent<UILabel>().text = StepsLeft.ToString();
		
	}
	
	/// <summary>
	/// Breaks up starting runs. For each row i, it re-rolls the tile in that row that is the first
	/// tile of column j's run, and once per row it re-rolls the first tile of that row's own run.
	/// CheckColumn(j) is rerun for every row, so later rows see earlier re-rolls.
	/// </summary>
	public static void DeleteStartMatches() {
		
		for (int i = 0; i < FieldSize; i++) {
			for (int j = 0; j < FieldSize; j++) {
				
				CheckColumn(j);
				if (TilesToDeleteColumn.Count > 0) {
					for (int k = 0; k < FieldSize; k++) {
						if (Field[i, k].GetComponent<Tile>() == TilesToDeleteColumn[0]) {
							Field[i, k].GetComponent<Tile>().TileIndex = UnityEngine.Random.Range(0, Game.Word.Length);
							Field[i, k].GetComponent<Tile>().UpdateTile();
						}
					}
				}
				
				TilesToDeleteColumn.Clear();
				if ( j == 0 ) {
					CheckRow(i);
					if (TilesToDeleteRow.Count > 0) {
						for (int k = 0; k < FieldSize; k++) {
							if (Field[i, k].GetComponent<Tile>() == TilesToDeleteRow[0]) {
								Field[i, k].GetComponent<Tile>().TileIndex = UnityEngine.Random.Range(0, Game.Word.Length);
								Field[i, k].GetComponent<Tile>().UpdateTile();
							}
						}
					}
					TilesToDeleteRow.Clear();
				}
			}
		}
	}

	/// <summary>
	/// Returns true as soon as any column or row holds a run of three, reading the shared lists
	/// rather than the return values. While RemovedRow, RemovedColumn or RemovedCross is set, every
	/// full line counts, so this returns true.
	/// </summary>
	public static bool HasStartMatches() {
		for (int i = 0; i < FieldSize; i++) {
			for (int j = 0; j < FieldSize; j++) {
				
				CheckColumn(j);
				if (TilesToDeleteColumn.Count > 0) {
					return true;
				}
				
				TilesToDeleteColumn.Clear();
				
				CheckRow(i);
				if (TilesToDeleteRow.Count > 0) {
					return true;
				}
				
				TilesToDeleteRow.Clear();
			}
		}
		return false;
	}

	/// <summary>
	/// Finds the first run of three or more matching tiles in row index, where AnyCombo tiles match
	/// anything, and returns it in the shared TilesToDeleteRow list. Shorter runs come back empty.
	/// A fresh empty list is returned when Field is null, a cell is null, or any tile in the row is
	/// still moving under an enabled TweenPosition.
	/// </summary>
	public static List<Tile> CheckRow(int index) {
		if (Field == null) {
			return new List<Tile>();
		}

        TilesToDeleteRow.Clear();
		
		for (int i = 0; i < FieldSize; i++) {	
            if (Field[index, i] == null) {
				return new List<Tile>();
			}
			// While a row or cross removal is pending, the whole row is returned without matching.
			if (RemovedRow || RemovedCross) {
				TilesToDeleteRow.Add(Field[index, i].GetComponent<Tile>());
				continue;
			}

			if (Field[index, i].GetComponent<TweenPosition>() != null && Field[index, i].GetComponent<TweenPosition>().enabled) {
				TilesToDeleteRow.Clear();
                return new List<Tile>();			
            }

            // Run rules: a letter-led run accepts the same letter or AnyCombo. An AnyCombo-led run
            // takes any second tile and then follows that second tile's letter, so AnyCombo, A,
            // AnyCombo, A is one run of four.
            if (TilesToDeleteRow.Count == 0) {
				TilesToDeleteRow.Add(Field[index, i].GetComponent<Tile>());
            } else if (TilesToDeleteRow[0].TileIndex != (int)BonusTile.AnyCombo && (TilesToDeleteRow[0].TileIndex == Field[index, i].GetComponent<Tile>().TileIndex || Field[index, i].GetComponent<Tile>().TileIndex == (int)BonusTile.AnyCombo)) {
				TilesToDeleteRow.Add(Field[index, i].GetComponent<Tile>());
            } else if (TilesToDeleteRow[0].TileIndex == (int)BonusTile.AnyCombo && TilesToDeleteRow.Count == 1) {
				TilesToDeleteRow.Add(Field[index, i].GetComponent<Tile>());
            } else if ((TilesToDeleteRow[0].TileIndex == (int)BonusTile.AnyCombo && TilesToDeleteRow.Count > 1) && (Field[index, i].GetComponent<Tile>().TileIndex == (int)BonusTile.AnyCombo || Field[index, i].GetComponent<Tile>().TileIndex == TilesToDeleteRow[1].TileIndex)) {
				TilesToDeleteRow.Add(Field[index, i].GetComponent<Tile>());
            } else if (TilesToDeleteRow.Count < 3) {
				i -= TilesToDeleteRow.Count;
                TilesToDeleteRow.Clear();            
            } else {
				// A finished run of three or more ends the scan, so only the first run in each row
				// is reported.
				break;
			}
		}
		
		if (TilesToDeleteRow.Count < 3) {
			TilesToDeleteRow.Clear();
		}

        return TilesToDeleteRow;
	}

	/// <summary>
	/// Column counterpart of CheckRow. It scans column index from row 0 down with the same run
	/// rules, but a null cell returns null rather than an empty list.
	/// </summary>
	public static List<Tile> CheckColumn(int index) {		
		if (Field == null) {
			return new List<Tile>();
		}
		
		TilesToDeleteColumn.Clear();
		
		for (int i = 0; i < FieldSize; i++) {
			if (Field[i, index] == null) {
				return null;
			}
			if (RemovedColumn || RemovedCross) {
				TilesToDeleteColumn.Add(Field[i, index].GetComponent<Tile>());
				continue;
			}
			
			if (Field[i, index].GetComponent<TweenPosition>() != null && Field[i, index].GetComponent<TweenPosition>().enabled) {
				TilesToDeleteColumn.Clear();
				return new List<Tile>();
			}
			
			if (TilesToDeleteColumn.Count == 0) {
				TilesToDeleteColumn.Add(Field[i, index].GetComponent<Tile>());
			} else if (TilesToDeleteColumn[0].TileIndex != (int)BonusTile.AnyCombo && (TilesToDeleteColumn[0].TileIndex == Field[i, index].GetComponent<Tile>().TileIndex || Field[i, index].GetComponent<Tile>().TileIndex == (int)BonusTile.AnyCombo)) {
				TilesToDeleteColumn.Add(Field[i, index].GetComponent<Tile>());
			} else if (TilesToDeleteColumn[0].TileIndex == (int)BonusTile.AnyCombo && TilesToDeleteColumn.Count == 1) {
				TilesToDeleteColumn.Add(Field[i, index].GetComponent<Tile>());
			} else if ((TilesToDeleteColumn[0].TileIndex == (int)BonusTile.AnyCombo && TilesToDeleteColumn.Count > 1) && (Field[i, index].GetComponent<Tile>().TileIndex == (int)BonusTile.AnyCombo || Field[i, index].GetComponent<Tile>().TileIndex == TilesToDeleteColumn[1].TileIndex)) {
				TilesToDeleteColumn.Add(Field[i, index].GetComponent<Tile>());
			} else if (TilesToDeleteColumn.Count < 3) {
				i -= TilesToDeleteColumn.Count;
				TilesToDeleteColumn.Clear();
			} else {
				break;
			}
		}
		
		if (TilesToDeleteColumn.Count < 3) {
			TilesToDeleteColumn.Clear();
		}
		
		// During a column removal, the tiles are returned bottom row first.
		if (RemovedColumn) {
			TilesToDeleteColumn.Reverse();
		}
		
		return TilesToDeleteColumn;
	}

	/// <summary>
	/// Only records the request. Afterwards, every CheckRow call returns the whole scanned row
	/// until RemovedRow is cleared.
	/// </summary>
	public static void RemoveRow(int row) {
		RemovedRow = true;
		RemovedRowIndex = row;
	}	

	/// <summary>
	/// Only records the request. Afterwards, every CheckColumn call returns the whole scanned
	/// column, bottom first, until RemovedColumn is cleared.
	/// </summary>
	public static void RemoveColumn(int column) {
		RemovedColumn = true;
		RemovedColumnIndex = column;
	}

	/// <summary>
	/// Sets RemovedCross so the following CheckRow and CheckColumn return the full row and column,
	/// then marks all of them for destruction. The crossing tile is in both lists. RemovedCross
	/// stays set after the call.
	/// </summary>
	public static void RemoveCross(int row, int column) {		
		RemovedCross = true;
		CheckRow(row);
		CheckColumn(column);

		Tile.bonusTileActivated = 2;
		for (int i = 0; i < TilesToDeleteRow.Count; i++) {
			TilesToDeleteRow[i].ToDestroy = true;
		}
		for (int i = 0; i < TilesToDeleteColumn.Count; i++) {
			TilesToDeleteColumn[i].ToDestroy = true;
		}
		
		RemovedRowIndex = row;
		RemovedColumnIndex = column;
	}

	/// <summary>
	/// Records the blast centre and power and raises BlewUp. No tiles change here.
	/// </summary>
	public static void BlowUp(int row, int column, int power) {
		BlewUp = true;
		BlewUpRow = row;
		BlewUpColumn = column;
		BlewUpPower = power;
	}

	/// <summary>
	/// Marks every tile with this index for destruction, empties its cell and shows a cross effect
	/// at its world position, which is destroyed after 0.4 s. Every cell must be filled on entry.
	/// </summary>
	public static void RemoveGivenLetter(int index) {
		for (int i = 0; i < FieldSize; i++) {
			for (int j = 0; j < FieldSize; j++) {
				if (Field[i, j].GetComponent<Tile>().TileIndex == index) {
					GameObject cross = (GameObject)UnityEngine.Object.Instantiate(CrossPrefab, new Vector3(0, 0), Quaternion.identity);
					cross.transform.parent = GetGamObject("MainPanel").transform;
					cross.transform.localScale = new Vector3(0.5f, 0.5f, 0f);
					cross.transform.position = Field[i, j].transform.position;
					Field[i, j].GetComponent<Tile>().ToDestroy = true;
					UnityEngine.Object.Destroy(cross, 0.4f);
					Field[i, j] = null;
				}
			}
		}
	}

	/// <summary>
	/// Walks up and to the right from (row, column) to the board edge, marking each tile and
	/// emptying its cell. Every cell on that path must still hold a tile.
	/// </summary>
	public static void RemoveDiagonal(int row, int column) {
		for (; row >= 0 && column < FieldSize; row--, column++) {
			Field[row, column].GetComponent<Tile>().ToDestroy = true;
			Field[row, column] = null;
		}
	}

	/// <summary>
	/// Walks up and to the left from (row, column), marking and emptying each filled cell. Starting
	/// from the lower end given by GetDiagonalLeftStartRow/Column clears the whole down-right
	/// diagonal.
	/// </summary>
	public static void RemoveDiagonalLeft(int row, int column) {
		for (; row >= 0 && column >= 0; row--, column--) {
			if (Field[row, column] != null) {
				Field[row, column].GetComponent<Tile>().ToDestroy = true;
				Field[row, column] = null;
			}
		}
	}

	/// <summary>
	/// Walks up and to the right, marking and emptying each filled cell. It pairs with the lower
	/// end from GetDiagonalRightStartRow/Column.
	/// </summary>
	public static void RemoveDiagonalRight(int row, int column) {
		for (; row >= 0 && column < FieldSize; row--, column++) {
			if (Field[row, column] != null) {
				Field[row, column].GetComponent<Tile>().ToDestroy = true;
				Field[row, column] = null;
			}
		}
	}

	/// <summary>
	/// Clears both diagonals. The caller passes each diagonal's lower end.
	/// </summary>
	public static void RemoveDiagonal(int row1, int column1, int row2, int column2) {
		RemoveDiagonalLeft(row1, column1);
		RemoveDiagonalRight(row2, column2);
	}

	/// <summary>
	/// Follows the down-right diagonal through (row, column) to its last cell on the board and
	/// returns that column. For example, on size 8 from (2, 4) the walk ends at (5, 7), giving 7,
	/// and GetDiagonalLeftStartRow gives 5.
	/// </summary>
	public static int GetDiagonalLeftStartColumn(int row, int column) {
		for (; row < FieldSize && column < FieldSize; row++, column++) {}
		
		return column - 1;
	}

	public static int GetDiagonalLeftStartRow(int row, int column) {
		for (; row < FieldSize && column < FieldSize; row++, column++) {}
		
		return row - 1;
	}

	/// <summary>
	/// Follows the down-left diagonal to its last cell on the board. On size 8 from (2, 4) it ends
	/// at (6, 0), so this returns 6 and GetDiagonalRightStartColumn returns 0.
	/// </summary>
	public static int GetDiagonalRightStartRow(int row, int column) {
		for (; row < FieldSize && column >= 0; row++, column--) {}
		
		return row - 1;
	}

	public static int GetDiagonalRightStartColumn(int row, int column) {
		for (; row < FieldSize && column >= 0; row++, column--) {}
		
		return column + 1;
	}

	/// <summary>
	/// Turns two random letter cells into bonus tiles on boards smaller than 6, three otherwise.
	/// Cells with index above 7 count as bonuses and are not picked. The attempt counter is shared
	/// by all placements, so after 20 random picks the method stops even if fewer bonuses were
	/// placed.
	/// </summary>
	public static void CreateBonus() {

		int timer = 0;
		int n = 0;
		while (n < (FieldSize < 6 ? 2 : 3)) {

            int row, column;
            do {
			    timer++;						
			    row = UnityEngine.Random.Range(0, FieldSize);
                column = UnityEngine.Random.Range(0, FieldSize);

                if (timer > 20) {
                    return;
                }
            } while (Field[row, column].GetComponent<Tile>().TileIndex > 7);
			
			Field[row, column].GetComponent<Tile>().TileIndex = Game.StartBonusTiles[UnityEngine.Random.Range(0, Game.StartBonusTiles.Count)];
			
			Field[row, column].GetComponent<Tile>().UpdateTile();
			n++;
		}

	}

	/// <summary>
	/// Removes at most one settled bonus tile (index above 7, except AnyCombo) from the bottom row,
	/// sets Tile.CanRemoveGivenLetter and TileManager.check, and returns true. It returns false if
	/// none qualifies, or while any bonus flag or count is nonzero, since every column is then
	/// skipped.
	/// </summary>
	public static bool RemoveBonusBottom() {		
		for (int i = 0; i < Game.FieldSize; i++) {
			if (Game.bonusRemoveDiagonalFlag != 0 || Game.bonusRemoveDiagonalLeftFlag != 0 || Game.bonusRemoveDiagonalRightFlag != 0 || Game.bonusRemoveGivenFlag != 0 || Game.bonusRowCount != 0 || Game.bonusColumnCount != 0 || Game.bonusBlowUpCount != 0) {
				continue;
			}
            // A tile counts as settled when one coordinate equals its rest position exactly and
            // the other is within 0.01 of it. Otherwise its column is skipped.
            if (Field[FieldSize - 1, i].transform.localPosition.x != FieldPositions[Field[FieldSize - 1, i].GetComponent<Tile>().FieldX, Field[FieldSize - 1, i].GetComponent<Tile>().FieldY].x || Mathf.Abs(Field[FieldSize - 1, i].transform.localPosition.y - FieldPositions[Field[FieldSize - 1, i].GetComponent<Tile>().FieldX, Field[FieldSize - 1, i].GetComponent<Tile>().FieldY].y) >= .01f) {
				if (Field[FieldSize - 1, i].transform.localPosition.y != FieldPositions[Field[FieldSize - 1, i].GetComponent<Tile>().FieldX, Field[FieldSize - 1, i].GetComponent<Tile>().FieldY].y) {
					continue;
				}
				
				if (Mathf.Abs(Field[FieldSize - 1, i].transform.localPosition.x - FieldPositions[Field[FieldSize - 1, i].GetComponent<Tile>().FieldX, Field[FieldSize - 1, i].GetComponent<Tile>().FieldY].x) >= .01f) {
					continue;
				}				
			}
			if (Field[FieldSize - 1, i].GetComponent<Tile>().TileIndex > 7 && Field[FieldSize - 1, i].GetComponent<Tile>().TileIndex != (int)BonusTile.AnyCombo) {							
				Field[FieldSize - 1, i].GetComponent<Tile>().ToDestroy = true;				
				Field[FieldSize - 1, i] = null;
				Tile.CanRemoveGivenLetter = true;
				TileManager.check = true;
				return true;
			}
			
		}
		return false;
	}

	/// <summary>
	/// Searches for moves that would complete a three-in-a-row and collects each as a three-tile
	/// hint in TilesTips, returning true when at least one is found. It also resets noStepsDelay to
	/// 5. Four passes run: adjacent pairs in rows and columns, then pairs with a one-cell gap. Each
	/// probe has its own try block so probes past the board edge are ignored, and any other
	/// exception ends the search with true.
	/// </summary>
	public static bool CheckPotentialCombs() {
		Game.noStepsDelay = 5f;
		Game.TilesTips.Clear();
		
		Game.TilesToDeleteRow.Clear();
		Game.TilesTip.Clear();
		bool result = false;
		
		try {
			// Pass 1, rows: finds the first pair of equal letters (index below 8) in row i. For a
			// pair at (r, c), (r, c+1), it probes (r, c-2), (r, c+3), (r±1, c-1) and (r±1, c+2).
			for (int i = 0; i < FieldSize; i++) {
				for (int j = 0; j < FieldSize; j++) {
					if (Game.TilesToDeleteRow.Count == 0 && Field[i, j] != null) {
						Game.TilesToDeleteRow.Add(Field[i, j].GetComponent<Tile>());
					} else if (Game.TilesToDeleteRow[0].TileIndex == Field[i, j].GetComponent<Tile>().TileIndex && Field[i, j].GetComponent<Tile>().TileIndex < 8) {
						Game.TilesToDeleteRow.Add(Field[i, j].GetComponent<Tile>());
					} else if (Game.TilesToDeleteRow.Count < 2) {
						Game.TilesToDeleteRow.Clear();
						// j-- rescans the mismatching cell as the start of a new run.
						j--;
					} else {
						break;
					}
				}
				
				// Only a run of exactly two produces hints. A run of three or more, or no pair at
				// all, adds nothing for this row.
				if (Game.TilesToDeleteRow.Count < 2) {
					Game.TilesToDeleteRow.Clear();
					continue;
				} else if (Game.TilesToDeleteRow.Count == 2) {					
					try {
                        if (Field[Game.TilesToDeleteRow[0].FieldX, Game.TilesToDeleteRow[0].FieldY - 2].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
                            Game.TilesTip.AddRange(Game.TilesToDeleteRow);
							Game.TilesTip.Add(Field[Game.TilesToDeleteRow[0].FieldX, Game.TilesToDeleteRow[0].FieldY - 2].GetComponent<Tile>());
							Game.TilesTips.Add(Game.TilesTip);
							Game.TilesTip = new List<Tile>();
                            result = true;
						}
					} catch (Exception) {} 


                    try {
                        if (Field[Game.TilesToDeleteRow[0].FieldX, Game.TilesToDeleteRow[1].FieldY + 2].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
                            Game.TilesTip.AddRange(Game.TilesToDeleteRow);                            
						Game.TilesTip.Add(Field[Game.TilesToDeleteRow[0].FieldX, Game.TilesToDeleteRow[1].FieldY + 2].GetComponent<Tile>());
						Game.TilesTips.Add(Game.TilesTip);
						Game.TilesTip = new List<Tile>();
                            result = true;
						}
					} catch (Exception) {} 
					
					try {
                        if (Field[Game.TilesToDeleteRow[0].FieldX + 1, Game.TilesToDeleteRow[0].FieldY - 1].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
                            Game.TilesTip.AddRange(Game.TilesToDeleteRow);                            
						Game.TilesTip.Add(Field[Game.TilesToDeleteRow[0].FieldX + 1, Game.TilesToDeleteRow[0].FieldY - 1].GetComponent<Tile>());
						Game.TilesTips.Add(Game.TilesTip);
						Game.TilesTip = new List<Tile>();
                            result = true;						
					}
					} catch (Exception) {}
					
					try {
						if (Field[Game.TilesToDeleteRow[0].FieldX - 1, Game.TilesToDeleteRow[0].FieldY - 1].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
                            Game.TilesTip.AddRange(Game.TilesToDeleteRow);                            
						Game.TilesTip.Add(Field[Game.TilesToDeleteRow[0].FieldX - 1, Game.TilesToDeleteRow[0].FieldY - 1].GetComponent<Tile>());
						Game.TilesTips.Add(Game.TilesTip);
						Game.TilesTip = new List<Tile>();
                            result = true;						
					}
					} catch (Exception) {} 
					
					try {
						if (Field[Game.TilesToDeleteRow[0].FieldX + 1, Game.TilesToDeleteRow[1].FieldY + 1].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
                            Game.TilesTip.AddRange(Game.TilesToDeleteRow);                            
						Game.TilesTip.Add(Field[Game.TilesToDeleteRow[0].FieldX + 1, Game.TilesToDeleteRow[1].FieldY + 1].GetComponent<Tile>());
						Game.TilesTips.Add(Game.TilesTip);
						Game.TilesTip = new List<Tile>();
                            result = true;
						}
					} catch (Exception) {}
					
					try {
						if (Field[Game.TilesToDeleteRow[0].FieldX - 1, Game.TilesToDeleteRow[1].FieldY + 1].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
                            Game.TilesTip.AddRange(Game.TilesToDeleteRow);
							Game.TilesTip.Add(Field[Game.TilesToDeleteRow[0].FieldX - 1, Game.TilesToDeleteRow[1].FieldY + 1].GetComponent<Tile>());
							Game.TilesTips.Add(Game.TilesTip);
							Game.TilesTip = new List<Tile>();
							result = true;
						}
					} catch (Exception) {}
				}
				
				Game.TilesToDeleteRow.Clear();
			}
			// Pass 2, columns: Field[j, i] walks down column i. For a pair at (r, c), (r+1, c), it
			// probes (r+3, c), (r-2, c), (r-1, c±1) and (r+2, c±1).
			for (int i = 0; i < FieldSize; i++) {
				for (int j = 0; j < FieldSize; j++) {
					if (Game.TilesToDeleteRow.Count == 0) {
						Game.TilesToDeleteRow.Add(Field[j, i].GetComponent<Tile>());
					} else if (Game.TilesToDeleteRow[0].TileIndex == Field[j, i].GetComponent<Tile>().TileIndex && Field[j, i].GetComponent<Tile>().TileIndex < 8) {
						Game.TilesToDeleteRow.Add(Field[j, i].GetComponent<Tile>());
					} else if (Game.TilesToDeleteRow.Count < 2) {
						Game.TilesToDeleteRow.Clear();
						j--;
					} else {
						break;
					}
				}
				
				if (Game.TilesToDeleteRow.Count < 2) {
					Game.TilesToDeleteRow.Clear();
				} else if (Game.TilesToDeleteRow.Count == 2) {
					try {
						if (Field[Game.TilesToDeleteRow[1].FieldX + 2, Game.TilesToDeleteRow[0].FieldY].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
                            Game.TilesTip.AddRange(Game.TilesToDeleteRow);                            
                            Game.TilesTip.Add(Field[Game.TilesToDeleteRow[1].FieldX + 2, Game.TilesToDeleteRow[0].FieldY].GetComponent<Tile>());
							Game.TilesTips.Add(Game.TilesTip);
							Game.TilesTip = new List<Tile>();
                            result = true;
						}
					} catch (Exception) {}
					try {
						if (Field[Game.TilesToDeleteRow[0].FieldX - 2, Game.TilesToDeleteRow[0].FieldY].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
                            Game.TilesTip.AddRange(Game.TilesToDeleteRow); 
							Game.TilesTip.Add(Field[Game.TilesToDeleteRow[0].FieldX - 2, Game.TilesToDeleteRow[0].FieldY].GetComponent<Tile>());
							Game.TilesTips.Add(Game.TilesTip);
							Game.TilesTip = new List<Tile>();
                            result = true;
						}
					} catch (Exception) {}
					try {
						if (Field[Game.TilesToDeleteRow[0].FieldX - 1, Game.TilesToDeleteRow[0].FieldY + 1].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
                            Game.TilesTip.AddRange(Game.TilesToDeleteRow);                            
						Game.TilesTip.Add(Field[Game.TilesToDeleteRow[0].FieldX - 1, Game.TilesToDeleteRow[0].FieldY + 1].GetComponent<Tile>());
						Game.TilesTips.Add(Game.TilesTip);
						Game.TilesTip = new List<Tile>();
                            result = true;						
					}
					} catch (Exception) {}
					try {
						if (Field[Game.TilesToDeleteRow[0].FieldX - 1, Game.TilesToDeleteRow[0].FieldY - 1].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
                            Game.TilesTip.AddRange(Game.TilesToDeleteRow);                            
						Game.TilesTip.Add(Field[Game.TilesToDeleteRow[0].FieldX - 1, Game.TilesToDeleteRow[0].FieldY - 1].GetComponent<Tile>());
						Game.TilesTips.Add(Game.TilesTip);
						Game.TilesTip = new List<Tile>();
                            result = true;						
					}
					} catch (Exception) {}
					try {
						if (Field[Game.TilesToDeleteRow[1].FieldX + 1, Game.TilesToDeleteRow[1].FieldY + 1].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
                            Game.TilesTip.AddRange(Game.TilesToDeleteRow);                            
						Game.TilesTip.Add(Field[Game.TilesToDeleteRow[1].FieldX + 1, Game.TilesToDeleteRow[1].FieldY + 1].GetComponent<Tile>());
						Game.TilesTips.Add(Game.TilesTip);
						Game.TilesTip = new List<Tile>();
                            result = true;
						}
					} catch (Exception) {}
					try {
						if (Field[Game.TilesToDeleteRow[1].FieldX + 1, Game.TilesToDeleteRow[1].FieldY - 1].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
                            Game.TilesTip.AddRange(Game.TilesToDeleteRow);                            
						Game.TilesTip.Add(Field[Game.TilesToDeleteRow[1].FieldX + 1, Game.TilesToDeleteRow[1].FieldY - 1].GetComponent<Tile>());
						Game.TilesTips.Add(Game.TilesTip);
						Game.TilesTip = new List<Tile>();
                            result = true;
						}
					} catch (Exception) {}
				}
				Game.TilesToDeleteRow.Clear();
			}
			// Pass 3, rows with a gap: the second tile is always accepted, so a run of exactly
			// three means tiles 0 and 2 share a letter. The cells above and below the middle cell,
			// (r±1, c+1), are probed. Each hint holds the two outer tiles plus the matching probe.
			for (int i = 0; i < FieldSize; i++) {
				for (int j = 0; j < FieldSize; j++) {
					if (Game.TilesToDeleteRow.Count == 0) {
						Game.TilesToDeleteRow.Add(Field[i, j].GetComponent<Tile>());
					} else if ((Game.TilesToDeleteRow[0].TileIndex == Field[i, j].GetComponent<Tile>().TileIndex && Field[i, j].GetComponent<Tile>().TileIndex < 8) || Game.TilesToDeleteRow.Count == 1) {
						Game.TilesToDeleteRow.Add(Field[i, j].GetComponent<Tile>());
					} else if (Game.TilesToDeleteRow.Count < 3) {
						Game.TilesToDeleteRow.Clear();
						// j -= 2 restarts the scan at the old second tile.
						j -= 2;
					} else {
						break;
					}
				}
				
				if (Game.TilesToDeleteRow.Count < 3) {
					Game.TilesToDeleteRow.Clear();
				} else if (Game.TilesToDeleteRow.Count == 3) {
					try {
						if (Field[Game.TilesToDeleteRow[0].FieldX + 1, Game.TilesToDeleteRow[0].FieldY + 1].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
							Game.TilesTip.Add(Game.TilesToDeleteRow[0]);
                            Game.TilesTip.Add(Game.TilesToDeleteRow[2]);
							Game.TilesTip.Add(Field[Game.TilesToDeleteRow[0].FieldX + 1, Game.TilesToDeleteRow[0].FieldY + 1].GetComponent<Tile>());
                            Game.TilesTips.Add(Game.TilesTip);
                            Game.TilesTip = new List<Tile>();
                            result = true;
						}
					} catch (Exception) {}
					try {
						if (Field[Game.TilesToDeleteRow[0].FieldX - 1, Game.TilesToDeleteRow[0].FieldY + 1].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
							Game.TilesTip.Add(Game.TilesToDeleteRow[0]);
							Game.TilesTip.Add(Game.TilesToDeleteRow[2]);
							Game.TilesTip.Add(Field[Game.TilesToDeleteRow[0].FieldX - 1, Game.TilesToDeleteRow[0].FieldY + 1].GetComponent<Tile>());
							Game.TilesTips.Add(Game.TilesTip);
							Game.TilesTip = new List<Tile>();
                            result = true;						
					}
					} catch (Exception) {} 
				}
				Game.TilesToDeleteRow.Clear();
			}
			// Pass 4, columns with a gap: rows r and r+2 of a column match, and the cells beside
			// the gap, (r+1, c±1), are probed.
			for (int i = 0; i < FieldSize; i++) {
				for (int j = 0; j < FieldSize; j++) {
					if (Game.TilesToDeleteRow.Count == 0) {
						Game.TilesToDeleteRow.Add(Field[j, i].GetComponent<Tile>());
					} else if ((Game.TilesToDeleteRow[0].TileIndex == Field[j, i].GetComponent<Tile>().TileIndex && Field[j, i].GetComponent<Tile>().TileIndex < 8) || Game.TilesToDeleteRow.Count == 1) {
						Game.TilesToDeleteRow.Add(Field[j, i].GetComponent<Tile>());
					} else if (Game.TilesToDeleteRow.Count < 3) {
						Game.TilesToDeleteRow.Clear();
						j -= 2;
					} else {
						break;
					}
				}
				
				if (Game.TilesToDeleteRow.Count < 3) {
					Game.TilesToDeleteRow.Clear();
				} else if (Game.TilesToDeleteRow.Count == 3) {
					try {
						if (Field[Game.TilesToDeleteRow[0].FieldX + 1, Game.TilesToDeleteRow[0].FieldY + 1].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
							Game.TilesTip.Add(Game.TilesToDeleteRow[0]);
                            Game.TilesTip.Add(Game.TilesToDeleteRow[2]);                            
						Game.TilesTip.Add(Field[Game.TilesToDeleteRow[0].FieldX + 1, Game.TilesToDeleteRow[0].FieldY + 1].GetComponent<Tile>());
						Game.TilesTips.Add(Game.TilesTip);
						Game.TilesTip = new List<Tile>();
                            result = true;
						}
					} catch (Exception) {}
					try {
						if (Field[Game.TilesToDeleteRow[0].FieldX + 1, Game.TilesToDeleteRow[0].FieldY - 1].GetComponent<Tile>().TileIndex == Game.TilesToDeleteRow[0].TileIndex) {
							Game.TilesTip.Add(Game.TilesToDeleteRow[0]);
							Game.TilesTip.Add(Game.TilesToDeleteRow[2]);
							Game.TilesTip.Add(Field[Game.TilesToDeleteRow[0].FieldX + 1, Game.TilesToDeleteRow[0].FieldY - 1].GetComponent<Tile>());
							Game.TilesTips.Add(Game.TilesTip);
							Game.TilesTip = new List<Tile>();
                            result = true;
						}
					} catch (Exception) {}
				}
				
				Game.TilesToDeleteRow.Clear();
			}
		} catch (Exception) {
			return true;
		}
		
		return result;
	}
	
	/// <summary>
	/// Shuffles tile contents without moving objects within Field. It snapshots every cell, then
	/// repeatedly restores the snapshot's letters and IDs and deals the contents back out at random
	/// without replacement, until HasStartMatches finds no run. Each object is then tweened from
	/// the old position of the content it now carries to its own cell, so letters appear to slide
	/// into place. InvokeReshuffle calls it by name.
	/// </summary>
	public void ReshaffleFeild() {
		Game.TileToDestroy.Clear();
		
		List<TileShort> templist = new List<TileShort>();
		
		TileShort[,] tempField = new TileShort[FieldSize, FieldSize];

		int index;

		
		for (int i = 0; i < FieldSize; i++) {
			for (int j = 0; j < FieldSize; j++) {
				tempField[i, j] = new TileShort(Field[i, j].GetComponent<Tile>().ID
				                                  , Field[i, j].GetComponent<Tile>().TileIndex
				                                  , i
				                                  , j
				                                  , Field[i, j].transform.localPosition
				                                  , Field[i, j].GetComponent<Tile>().Value
				                                  , Field[i, j].GetComponent<Tile>().Cost);
			}
		}
		
		// templist is refilled from the current cells and emptied by the dealing loop on every
		// attempt.
		do {
			for (int i = 0; i < FieldSize; i++) {
				for (int j = 0; j < FieldSize; j++) {
					Field[i, j].GetComponent<Tile>().TileIndex = tempField[i, j].Index;
					Field[i, j].GetComponent<Tile>().ID = tempField[i, j].Id;
					var temp = Field[i, j].GetComponent<Tile>();
					templist.Add(new TileShort(temp.ID, temp.TileIndex, temp.FieldX, temp.FieldY, Field[i, j].transform.localPosition, temp.Value, temp.Cost));
				}
			}
		
			for (int i = 0; i < FieldSize; i++) {
				for (int j = 0; j < FieldSize; j++) {
					index = UnityEngine.Random.Range(0, templist.Count);
					Field[i, j].GetComponent<Tile>().ID = templist[index].Id;
					Field[i, j].GetComponent<Tile>().TileIndex = templist[index].Index;
					Field[i, j].GetComponent<Tile>().Cost = templist[index].Cost;
					Field[i, j].GetComponent<Tile>().UpdateTile();
					Field[i, j].GetComponent<Tile>().wrongPosTimer = 0.5f;
					templist.RemoveAt(index);
				}
			}
		} while (HasStartMatches()); 

		Game.reshuffleTime = 0.7f;
		
		// Match by ID: the object now carrying a snapshot's content starts its tween at that
		// content's former position.
		foreach (var temp in tempField) {			
				foreach (GameObject g in Field) {
					if (temp.Id == g.GetComponent<Tile>().ID) {
						// The tween is started through the Tile of Field[0, 0] but animates g.
						Field[0, 0].GetComponent<Tile>().OnTween(g, temp.Pos, g.transform.localPosition, 0.5f, 0f, false, false);
						break;
					}
				} 		
		}
	}

	/// <summary>
	/// Raises Cost by one, capped at 8, for every tile of the given letter except those in
	/// TilesCombinated, then clears that list. A tile already at 8 stays at 8.
	/// </summary>
	public static void IncreaseLetterCost(int index) {
		for (int i = 0; i < FieldSize; i++) {
			for (int j = 0; j < FieldSize; j++) {
				if (Field[i, j].GetComponent<Tile>().TileIndex == index) {
					bool contains = false;
					foreach (Tile t in Game.TilesCombinated) {
						if (t == Field[i, j].GetComponent<Tile>()) {
							contains = true;
							break;
						}
					}
					if (!contains) {
						Field[i, j].GetComponent<Tile>().Cost++;
						if (Field[i, j].GetComponent<Tile>().Cost > 8) {
							Field[i, j].GetComponent<Tile>().Cost = 8;
						}
						Field[i, j].GetComponent<Tile>().UpdateTile();
					}
				}
			}
		}
		TilesCombinated.Clear();
	}

	/// <summary>
	/// Returns true once no word letter has a positive Score.
	/// </summary>
	public static bool GameOver() {
		foreach (Tile t in WordLetters) {
			if (t.Score > 0) {
				return false;
			}
		}
		return true;
	}


	/// <summary>
	/// For odd a of at least 3, returns (a - 1) / 2 by counting odd numbers from 3 up to a; for
	/// example, 7 gives 3. For any other a the loop never meets a and does not end.
	/// </summary>
	public static int GetCofOdd(int a) {

		int result = 0;

		int i = 1;
		do {
			i += 2;
			result++;
		} while (a != i);

		return result;
	}

	/// <summary>
	/// For even a of at least 4, returns a - 1 (4 gives 3, 8 gives 7), which callers halve and
	/// scale by step. For any other a the loop does not end.
	/// </summary>
	public static int GetCofEven(int a) {
		
		int result = 1;
		
		int i = 2;
		do {
			i += 2;
			result += 2;
		} while (a != i);
		
		return result;
	}

	/// <summary>
	/// Loads the text resource named by the category number and counts brace blocks holding at
	/// least five non-brace characters. The first block is the category header, so the word count
	/// is one less.
	/// </summary>
	public static int GetCatSize(int l) {
		TextAsset text = (TextAsset)Resources.Load(l.ToString(), typeof(TextAsset));
		Regex reg = new Regex(@"(?<={)([^}]{5,})(?=})");
		MatchCollection matches = reg.Matches(text.text);
		
		return matches.Count - 1;
	}

	/// <summary>
	/// The category name is the first quoted string of two or more characters in the header block.
	/// </summary>
	public static string GetCatName(int l) {
		TextAsset text = (TextAsset)Resources.Load(l.ToString(), typeof(TextAsset));
		Regex reg = new Regex(@"(?<={)([^}]{5,})(?=})");
		MatchCollection matches = reg.Matches(text.text);
		Regex regName = new Regex(@"(?<="")([^""]{2,})(?="")");
		
		return regName.Matches(matches[0].Value)[0].Value;
	}

	/// <summary>
	/// Reads category l and stores its size in CatSize. In normal play it also saves the size and
	/// name in player prefs and returns an empty string when every word is done. Otherwise it takes
	/// block WordToReplay, or done + 1 in normal play since block 0 is the header, sets About to
	/// that block's second quoted string and returns quoted string s. For example, 3 words done
	/// selects block 4, and s = 0 returns its word.
	/// </summary>
	public static string basa(int l, int s) {
		MatchCollection match = null;
		Regex regName = new Regex(@"(?<="")([^""]{2,})(?="")");
		TextAsset text = (TextAsset)Resources.Load(l.ToString(), typeof(TextAsset));
		string t = text.text;
		
		Regex reg = new Regex(@"(?<={)([^}]{5,})(?=})");
		MatchCollection matches = reg.Matches(t);
		CatSize = matches.Count - 1;
		if (Game.WordToReplay == -1) {
			PlayerPrefs.SetInt("CatNumber" + l + "Size", CatSize);
			PlayerPrefs.SetString("CatNumber" + l + "Name", regName.Matches(matches[0].Value)[0].Value);		
			if (PlayerPrefs.GetInt("CatNumber" + l + "Done") == Game.CatSize) {
				return string.Empty;
			}
		}
		
		match = regName.Matches(matches[Game.WordToReplay != -1 ? Game.WordToReplay : PlayerPrefs.GetInt("CatNumber" + l + "Done") + 1].ToString()); 
		Game.About = match[1].Value;
		return match[s].ToString(); 
	}

	/// <summary>
	/// Opens (activated) or closes the bonus purchase panel for name. Opening shows the fog and
	/// restarts the panel's slide tween; closing stops the tween and parks the panel at (460, 55).
	/// Texts, price and BonusActivatedName are updated either way. The button's panel depth goes to
	/// 5 above the fog when opening, and back to 1 for RemoveGivenLetter or 0 for the others when
	/// closing.
	/// </summary>
	public static void ShowBonus(string name, bool activated) {
		
		if (!activated) {
			TweenPosition tween = GetGamObject("Bonus").GetComponent<TweenPosition>();
			tween.enabled = false;
			tween.gameObject.transform.localPosition = new Vector3(460f, 55f, 0f);
			fog.enabled = false;
		} else {
			fog.enabled = true;
			TweenPosition tween = GetGamObject("Bonus").GetComponent<TweenPosition>();
			tween.ResetToBeginning();
			tween.enabled = true;
		}
		
		GetGamObject("BuyBonusImage").GetComponent<UISprite>().spriteName = name;
		GetGamObject("BonusNameLabel").GetComponent<UILabel>().text = GetBonusName(name);
		GetGamObject("BonusAboutLabel").GetComponent<UILabel>().text = GetBonusDescription(name);
		GetGamObject("BuyBonusPriceLabel").GetComponent<UILabel>().text = BonusPrice.ToString();
		
		
		Game.BonusActivatedName = name;
		
		if (name == "RemoveGivenLetter") {
			GetGamObject(name + "Button").transform.parent.GetComponent<UIPanel>().depth = activated ? 5 : 1;
		} else {
			GetGamObject(name + "Button").transform.parent.GetComponent<UIPanel>().depth = activated ? 5 : 0;
		}
	}
	
	/// <summary>
	/// Enters or leaves bonus targeting mode. The fog and BonusActivated follow activated, and the
	/// field panel rises to depth 5 above the fog, returning to -1 on exit. The Step6 hint
	/// describing the bonus is shown only while no "&lt;name&gt;Activated" key exists.
	/// BonusActivatedName is cleared when leaving, and FixedUpdate pauses finishTime and timer
	/// while the mode is on.
	/// </summary>
	public static void BonusActivate(string panelName, bool activated) {
		
		Game.BonusActivatedName = panelName;
		if (Game.BonusActivatedName != panelName) {

			if (Game.BonusActivatedName != string.Empty) {
				return;
			}
		}
		
		fog.enabled = activated;
		Game.BonusActivated = activated;
		
		if (!PlayerPrefs.HasKey(Game.BonusActivatedName + "Activated")) {
			GetGamObject("Step6").GetComponent<UILabel>().text = GetBonusDescription(Game.BonusActivatedName);
			GetGamObject("Step6").GetComponent<UILabel>().enabled = activated;
		} else {
			GetGamObject("Step6").GetComponent<UILabel>().enabled = false;
		}
		
		FieldPanel.GetComponent<UIPanel>().depth = activated ? 5 : -1;
		
		if (panelName == "RemoveGivenLetter") {
			GetGamObject(panelName + "Button").transform.parent.GetComponent<UIPanel>().depth = activated ? 5 : 1;
		} else {
			GetGamObject(panelName + "Button").transform.parent.GetComponent<UIPanel>().depth = activated ? 5 : 0;
		}
		
		if (!activated) {
			Game.BonusActivatedName = string.Empty;
		}
		
	}

	/// <summary>
	/// Shows the tutorial page for TutorialStep: each step hides the previous label, shows the next
	/// and lifts the panel it explains to depth 5 above the fog. Any step past 4 ends the tutorial,
	/// stores the "Tutorial" key so StartGame skips it later, and hides the score labels again.
	/// </summary>
	public void RunTutorial() {
		if (Game.TutorialStep == 1) {
			fog.enabled = true;
			Game.Tutorialing = true;
			GetGamObject("Step1").GetComponent<UILabel>().enabled = true;
			GetGamObject("WordPanel").GetComponent<UIPanel>().depth = 5;
		} else if (Game.TutorialStep == 2) {
			GetGamObject("Step1").GetComponent<UILabel>().enabled = false;
			GetGamObject("Step2").GetComponent<UILabel>().enabled = true;
			GetGamObject("WordPanel").GetComponent<UIPanel>().depth = 5;
			foreach (Tile t in WordLetters) {
				UILabel[] label = t.gameObject.GetComponentsInChildren<UILabel>();
				foreach (UILabel l in label) {
					if (l.name == "LabelScore") {
						l.transform.localScale = new Vector3(1f, 1f);
					}
				}
			}
		} else if (Game.TutorialStep == 3) {
			GetGamObject("Step2").GetComponent<UILabel>().enabled = false;		
			GetGamObject("WordPanel").GetComponent<UIPanel>().depth = 0;
			GetGamObject("Step3").GetComponent<UILabel>().enabled = true;
			GetGamObject("ProgressPanel").GetComponent<UIPanel>().depth = 5;
		} else if (Game.TutorialStep == 4) {
			GetGamObject("Step3").GetComponent<UILabel>().enabled = false;		
			GetGamObject("ProgressPanel").GetComponent<UIPanel>().depth = 3;
			GetGamObject("Step4").GetComponent<UILabel>().enabled = true;
			GetGamObject("StepsPanel").GetComponent<UIPanel>().depth = 5;
		} else {
			GetGamObject("Step4").GetComponent<UILabel>().enabled = false;
			GetGamObject("StepsPanel").GetComponent<UIPanel>().depth = 2;
			fog.enabled = false;
			Game.Tutorialing = false;
			PlayerPrefs.SetInt("Tutorial", 1);
			UpdateTutButton();
			GetGamObject("Combos").GetComponent<UISprite>().enabled = false;
			foreach (Tile t in WordLetters) {
				UILabel[] label = t.gameObject.GetComponentsInChildren<UILabel>();
				foreach (UILabel l in label) {
					if (l.name == "LabelScore") {
						l.transform.localScale = new Vector3(0f, 0f);
						l.color = redForScore;
					}
				}
			}
		}
	}

	/// <summary>
	/// Display title for a bonus panel. Unknown names fall back to the reshuffle title.
	/// </summary>
	static string GetBonusName(string name) {
		switch (name) {
			case "Reshuffle":
				return "СМЕШИВАНИЕ";
			case "RemoveGivenLetter":
				return "УДАЛЕНИЕ";
			case "RemoveCross":
				return "УДАЛЕНИЕ ПО ГОРИЗОНТАЛЕ И ВЕРТИКАЛИ";
			case "RemoveRow":
				return "УДАЛЕНИЕ ПО ГОРИЗОНТАЛИ";
			case "RemoveColumn":
				return "УДАЛЕНИЕ ПО ВЕРТИКАЛИ";
			case "BlowUp":
				return "ВЗРЫВ";
			default:
				return "СМЕШИВАНИЕ";
		}
	}

	/// <summary>
	/// Display description for a bonus panel. Unknown names fall back to the reshuffle text.
	/// </summary>
	static string GetBonusDescription(string name) {
		switch (name) {
			case "Reshuffle":
				return "Перемешай все буквы на поле";
			case "RemoveGivenLetter":
				return "Удаляет все буквы выбраного цвета на поле";
			case "RemoveCross":
				return "Удаляет ряд по горизонтали и вертикали";
			case "RemoveColumn":
				return "Удаляет ряд по вертикали";
			case "RemoveRow":
				return "Удаляет ряд по горизонтали";
			case "BlowUp":
				return "Удаляет выбранную букву и все буквы рядом с ней";
			default:
				return "Перемешай все буквы на поле";
		}
	}

	/// <summary>
	/// Level-complete reward: grants one unit each of up to two different random bonus types,
	/// skipping any whose stored count equals 9, and shows their icons in the two reward slots. If
	/// only one type can be granted, the second slot is hidden and the first moves to (-40,
	/// -363.9). If none can, both slots are hidden.
	/// </summary>
	public static void AddRandomBonus() {
		
		List<string> names = new List<string>() { "RemoveRow", "RemoveColumn", "RemoveGivenLetter", "BlowUp", "RemoveCross" };
		while (true) {
			// Random.Range(0, 0) returns 0, so picking before the empty check does not throw.
			int n = UnityEngine.Random.Range(0, names.Count);
			if (names.Count == 0) {
				GetGamObject("CompleteBonus1Label").transform.parent.GetComponent<UISprite>().enabled = false;
				GetGamObject("CompleteBonus1Label").GetComponent<UILabel>().enabled = false;
				
				GetGamObject("CompleteBonus2Label").transform.parent.GetComponent<UISprite>().enabled = false;
				GetGamObject("CompleteBonus2Label").GetComponent<UILabel>().enabled = false;
				
				return;
			}

			if (PlayerPrefs.GetInt(names[n]) == 9) {
				names.RemoveAt(n);
				continue;
			}
			
			GetGamObject("CompleteBonus1Label").transform.parent.GetComponent<UISprite>().spriteName = names[n] + "1";			
			PlayerPrefs.SetInt(names[n], PlayerPrefs.GetInt(names[n]) + 1);
			
			GetGamObject("CompleteBonus1Label").transform.parent.GetComponent<UISprite>().enabled = true;
			GetGamObject("CompleteBonus1Label").GetComponent<UILabel>().enabled = true;
			
			names.RemoveAt(n);
			
			break;
		}
		
		if (names.Count > 0) {
			while (true) {
				int n = UnityEngine.Random.Range(0, names.Count);
				if (names.Count == 0) {
					
					GetGamObject("CompleteBonus2Label").transform.parent.GetComponent<UISprite>().enabled = false;
					GetGamObject("CompleteBonus2Label").GetComponent<UILabel>().enabled = false;
					GetGamObject("CompleteBonus1Label").transform.parent.transform.localPosition = new Vector3(-40f, -363.9f, 0f);
					return;			
				}
				
				if (PlayerPrefs.GetInt(names[n])  == 9) {
					names.RemoveAt(n);
					continue;
				}
				
				GetGamObject("CompleteBonus2Label").transform.parent.GetComponent<UISprite>().spriteName = names[n] + "1";
				PlayerPrefs.SetInt(names[n], PlayerPrefs.GetInt(names[n]) + 1);		
				GetGamObject("CompleteBonus2Label").transform.parent.GetComponent<UISprite>().enabled = true;
				GetGamObject("CompleteBonus2Label").GetComponent<UILabel>().enabled = true;
				
				names.RemoveAt(n);
				break;
			}
		} else {
			GetGamObject("CompleteBonus1Label").transform.parent.transform.localPosition = new Vector3(-40f, -363.9f, 0f);
			GetGamObject("CompleteBonus2Label").transform.parent.GetComponent<UISprite>().enabled = false;
			GetGamObject("CompleteBonus2Label").GetComponent<UILabel>().enabled = false;
		}
	}
	
	/// <summary>
	/// Description of a bonus tile by index. Letters and unknown indices give an empty string.
	/// </summary>
	public static string GetTileBonusDescr(int index) {
		switch (index) {
			case (int)BonusTile.PlusStep:
				return "увеличивает количество ходов или секунд на 3";
			case (int)BonusTile.PlusCoins:
				return "вы получаете 10 монет";
			case (int)BonusTile.AnyCombo:
				return "заменяет любую букву при складывании комбинации";
			case (int)BonusTile.BonusRow:
				return "удаляет ряд по горизонтали";
			case (int)BonusTile.BonusColumn:
				return "удаляет ряд по вертикали";
			case (int)BonusTile.BonusBlowUp:
				return "удаляет область размером 5х5";
			case (int)BonusTile.BonusGivenLetter:
				return "удаляет все буквы выбраного цвета";
			case (int)BonusTile.BonusX2:
				return "увеличивает ценность всех букв случайного цвета на 1";
			case (int)BonusTile.BonusRemoveDiagonal:
				return "удаляет буквы по двум диагоналям";
			case (int)BonusTile.BonusReshuffle:
				return "перемешивает все буквы на поле";
			case (int)BonusTile.BonusRemoveDiagonalLeft:
				return "удаляет буквы по диагонали";
			case (int)BonusTile.BonusRemoveDiagonalRight:
				return "удаляет буквы по диагонали";
			case (int)BonusTile.BonusChupa:
				return "меняет несколько букв на бонусы";
			default:
				return string.Empty;
		}
	}

	/// <summary>
	/// Unlocks once: when the counter stored under valueName reaches value and achName is not yet
	/// set, it stores achName and reports 100 percent progress for id through Social. The result of
	/// the report is ignored.
	/// </summary>
	public static void CheckAchievement(string valueName, string achName, int value, string id) {
		if (PlayerPrefs.GetInt(valueName) >= value && !PlayerPrefs.HasKey(achName)) {
			
			PlayerPrefs.SetInt(achName, 1);
			
			Social.ReportProgress(id, 100.0, (bool success) => {});
		}
	}

	public static void UpdateTutButton() {
		GetGamObject("ButtonTutorial").GetComponent<UISprite>().spriteName = PlayerPrefs.HasKey("Tutorial") ? "btn info off" : "btn info on";
	}

	/// <summary>
	/// Delays the completion sequence by 0.6 s through Invoke, which finds the method by name.
	/// </summary>
	public void InvokeLvlCompleteFallen() {
		Invoke("LvlCompleteFallen", 0.6f);
	}
	
	/// <summary>
	/// Starts the end-of-level counters in FixedUpdate after a 0.5 s wait, raises the steps panel,
	/// adds one to "FirstLvl" and checks the first-level achievement. The fail panel is hidden if
	/// it sits below y 500.
	/// </summary>
	private void LvlCompleteFallen() {
		if (Main.SoundSource) {
			Main.SoundSource.SendMessage("PlaySuccess");
		}

		StepsCounterEnabled = true;
		stepsCounterDelay = 0.5f;
		GetGamObject("StepsPanel").GetComponent<UIPanel>().depth = 5;
		SetTotalCount("FirstLvl", 1);
		CheckAchievement("FirstLvl", "FirstLvlAch", 1, "ACHIEVEMENT_ID_FIRST_LEVEL");
		
		if (GetGamObject("FailComplete").transform.localPosition.y < 500f) {
			GetGamObject("FailComplete").transform.localScale = new Vector3(0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Closes the bonus panel if the fog is up, then reshuffles after 0.5 s. Invoke looks the
	/// method up by name, so the string must keep the spelling "ReshaffleFeild".
	/// </summary>
	public void InvokeReshuffle() {
		if (fog.enabled) {
			ShowBonus(BonusActivatedName, false);
		}
		Invoke("ReshaffleFeild", 0.5f);
	}

	/// <summary>
	/// Hides the top tip label 5 s later.
	/// </summary>
	public void InvokeTip1() {
		Invoke("HideTip", 5f);
	}
	
	/// <summary>
	/// Hides the bottom tip label 5 s later.
	/// </summary>
	public void InvokeTip2() {
		Invoke("HideTipBottom", 5f);
	}
	
	void HideTip () {
		GetGamObject("TipTop").GetComponent<UILabel>().enabled = false;
	}
	
	void HideTipBottom () {
		GetGamObject("TipBottom").GetComponent<UILabel>().enabled = false;
	}
	
	/// <summary>
	/// Adds value to the int stored under key, starting from value when the key is absent.
	/// </summary>
	public static void SetTotalCount(string key, int value) {
		if (PlayerPrefs.HasKey(key)) {
			PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + value);
		} else {
			PlayerPrefs.SetInt(key, value);
		}
	}
	
	
	/// <summary>
	/// Stores on in HideLocks and shows each lock only when on is true and the player pref named by
	/// the lock's name without "Lock" is above zero. For example, "RemoveRowLock" reads
	/// "RemoveRow".
	/// </summary>
	public static void ShowHideLocks(bool on) {
		HideLocks = on;
		foreach (GameObject l in locks) {
			l.SetActive(on && PlayerPrefs.GetInt(l.name.Replace("Lock", string.Empty)) > 0);
		}
	}
	
	/// <summary>
	/// Adds amount to the stored Money and refreshes the coin label. After a purchase (buy), it
	/// also parks the coin shop at y 600 and drops the fog. If FailCompleteToOpen is set, it slides
	/// the fail panel back in with the new balance and clears the flag.
	/// </summary>
	public static void BuyMoney(int amount, bool buy) {
		PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + amount);
		GetGamObject("LabelCoin").GetComponent<UILabel>().text = PlayerPrefs.GetInt("Money").ToString();
		
		
		
		if (buy) {
			GameObject BuyCoins = GetGamObject("BuyCoins");
			
			BuyCoins.transform.localPosition = new Vector3(0f, 600f, 0f);
			BuyCoins.GetComponent<TweenPosition>().ResetToBeginning();
			BuyCoins.GetComponent<TweenPosition>().enabled = false;
			fog.enabled = false;
			
			
			if (Game.FailCompleteToOpen && GetGamObject("FailComplete") != null) {
				TweenPosition tween = GetGamObject("FailComplete").GetComponent<TweenPosition>();
				tween.ResetToBeginning();
				GetGamObject("FailComplete").GetComponent<TweenPosition>().enabled = true;
				Game.FailCompleteToOpen = false;
				BuyCoins.transform.localPosition = new Vector3(0f, 600f, 0f);
				
				GetGamObject("CoinCountFailLabel").GetComponent<UILabel>().text = PlayerPrefs.GetInt("Money").ToString();
			}
		}
	}
}
