/*
 * Drives one cell of a match-style letter grid and the letter slots of the target word, which
 * reuse the same component. Start and UpdateTile paint the cell from Game.Word and Game.Colors.
 * OnPress turns a drag into a swap with a neighbour, or fires an armed bonus at the pressed cell.
 * A tile flagged ToDestroy is queued once in Game.TileToDestroy and flown off by OnTweenDestroy;
 * OnDestroyNow then applies its effect, lowers the matching word letter's Score, resets the tile
 * and parks it in Game.UsedTiles for reuse. Every animation end is scheduled through Finished,
 * which also pushes Game.finishTime forward so that OnPress ignores input while animations run.
 */
using System;
using UnityEngine;

public class Tile : MonoBehaviour
{
	/// <summary>
	/// Taken from Game.id in Start, so each started tile gets a distinct increasing number;
	/// FixedUpdate uses it to find this tile in the destroy queue.
	/// </summary>
	public int ID;

	/// <summary>
	/// Indices 0 to 7 are positions of letters in Game.Word; values above 7 are bonus tiles
	/// (BonusTile values); -1 marks a tile that is parked in the pool.
	/// </summary>
	public int TileIndex;

	/// <summary>
	/// Row index in Game.Field; row numbers grow downward, since a downward drag looks for FieldX +
	/// 1.
	/// </summary>
	public int FieldX;

	/// <summary>
	/// Column index in Game.Field; a leftward drag looks for FieldY - 1.
	/// </summary>
	public int FieldY;

	public int Score;

	public int ScoreGoal;

	public int Cost;

	/// <summary>
	/// Mirrors the text of the main label after Start or UpdateTile.
	/// </summary>
	public string Value;

	public bool IsActive = true;

	/// <summary>
	/// Set from outside; while true, FixedUpdate queues the tile and starts its removal animation,
	/// and OnDestroyNow clears it.
	/// </summary>
	public bool ToDestroy;

	/// <summary>
	/// Base tween time: a swap lasts 0.2 s, a letter's flight to the word panel 3 × 0.2 = 0.6 s.
	/// </summary>
	public static float AnimTime = 0.2f;

	public float destroyTimer = 1.2f;

	public float wrongPosTimer = 0.5f;

	public AnimationCurve Anim;

	public AnimationCurve AnimWrong;

	public static Tile CommonTile;

	/// <summary>
	/// Written by Swap into the first tile only, holding that tile's coordinates before the
	/// exchange, which is the cell the other tile moves into.
	/// </summary>
	public bool SwapFinished;

	private Vector3 startPosition;

	private Vector3 endPosition;

	private Vector3 offSetPosition;

	private Camera cam;

	private int tempX;

	private int tempY;

	/// <summary>
	/// Axis of the last drag, shared by all tiles; true when the x distance exceeded the y
	/// distance.
	/// </summary>
	public static bool HorizontalMove;

	/// <summary>
	/// Neighbour picked by the last drag; a drag inside the field that finds no neighbour leaves
	/// the old value in place.
	/// </summary>
	public GameObject endTile;

	/// <summary>
	/// Cell of the last swap or bonus use, shared by all tiles; the bonus branch passes these to
	/// RemoveRow, RemoveColumn, RemoveCross and BlowUp.
	/// </summary>
	public static int startTileX;

	public static int startTileY;

	public static int bonusTileActivated;

	public static bool flag;

	public static bool CanRemoveGivenLetter;

	public static bool arrowDown;

	public UILabel _Label;

	public UILabel _LabelCost;

	public UISprite _Sprite;

	public UISprite _SpriteBonus;

	public UISprite _SpriteCost;

	private void Start()
	{
		// Cached for OnPress, which turns mouse positions into world points.
		cam = Camera.main;
		if (_Sprite)
		{
			// Inactive tiles are white; active letters take Colors[TileIndex] and bonus tiles take
			// Colors[8].
			_Sprite.color = ((!IsActive) ? new Color(1f, 1f, 1f) : ((TileIndex <= 7) ? Game.MainGame.GetComponent<Game>().Colors[TileIndex] : Game.MainGame.GetComponent<Game>().Colors[8]));
		}
		if (_Label)
		{
			_Label.enabled = TileIndex < 8;
		}
		try
		{
			if (_Label)
			{
				// Game.Word may be shorter than TileIndex; the empty catch then leaves the label
				// text as it was.
				_Label.text = ((TileIndex >= 8) ? string.Empty : Game.Word[TileIndex].ToString());
			}
		}
		catch (Exception)
		{
		}
		// Bonus tiles get a white sprite and a pale yellow label, overriding the colour chosen
		// above.
		if (TileIndex > 7)
		{
			if (_Label)
			{
				_Label.color = new Color32(255, 242, 130, 255);
			}
			if (_Sprite)
			{
				_Sprite.color = new Color(1f, 1f, 1f);
			}
		}
		// This runs last, so for any index below Colors.Length the sprite ends up as
		// Colors[TileIndex], bonus tiles included.
		if (_Sprite && TileIndex < Game.MainGame.GetComponent<Game>().Colors.Length)
		{
			_Sprite.color = Game.MainGame.GetComponent<Game>().Colors[TileIndex];
			_Sprite.enabled = true;
		}
		if (_SpriteBonus)
		{
			_SpriteBonus.enabled = TileIndex > 7;
			_SpriteBonus.spriteName = GetSpriteName(TileIndex);
		}
		if (_Label)
		{
			Value = _Label.text;
		}
		ID = Game.id++;
	}

	/// <summary>
	/// Slides the "CatOpened" object up from y 31.48 to 566.36 over 0.3 s after a 3 s delay, then
	/// calls onCatClosed.
	/// </summary>
	public void onCatFallen()
	{
		TweenPosition tweenPosition = Game.GetGamObject("CatOpened").AddComponent<TweenPosition>();
		tweenPosition.from = new Vector3(0f, 31.48f, 0f);
		tweenPosition.to = new Vector3(0f, 566.36f, 0f);
		tweenPosition.duration = 0.3f;
		tweenPosition.delay = 3f;
		EventDelegate.Add(tweenPosition.onFinished, onCatClosed);
	}

	public void onCatClosed()
	{
		// Starts the level-complete panel's own position tween and tells Game the panel has
		// fallen.
		Game.GetGamObject("LvlComplete").GetComponent<TweenPosition>().enabled = true;
		Game.MainGame.GetComponent<Game>().InvokeLvlCompleteFallen();
	}

	private void comboFinished()
	{
		Game.Smile.GetComponent<TweenScale>().PlayReverse();
	}

	private void reshuffleSmileFinished()
	{
		// Reverses the reshuffle smile's scale tween and schedules PosFinished once the reverse
		// run (duration plus delay) is over.
		TweenScale smileTween = Game.GetGamObject("ReshuffleSmile").GetComponent<TweenScale>();
		smileTween.PlayReverse();
		GetComponent<Tile>().Finished("PosFinished", smileTween.duration + smileTween.delay);
	}

	private void FixedUpdate()
	{
		// Runs every physics step, but only a tile flagged for removal does any work.
		if (!ToDestroy)
		{
			return;
		}
		bool queued = false;
		// A tile stays flagged until OnDestroyNow runs, so the ID check keeps it from being queued
		// and animated again on later steps.
		foreach (GameObject item in Game.TileToDestroy)
		{
			if (item != null && item.GetComponent<Tile>().ID == ID)
			{
				queued = true;
				break;
			}
		}
		if (!queued)
		{
			Game.TileToDestroy.Add(gameObject);
			// If the matching word letter has no score left, the tile flies to the bonus steps
			// button instead of the word panel; with no matching letter it goes to the word panel.
			bool onTop = false;
			foreach (Tile wordLetter in Game.WordLetters)
			{
				if (wordLetter.TileIndex == GetComponent<Tile>().TileIndex)
				{
					onTop = wordLetter.Score <= 0;
					break;
				}
			}
			OnTweenDestroy(gameObject, AnimTime, 0f, onTop);
		}
	}

	/// <summary>
	/// Refreshes a word letter slot or a grid tile from TileIndex, Score, ScoreGoal and Cost; it
	/// needs a UISprite on this object and a UILabel child, otherwise it does nothing.
	/// </summary>
	public void UpdateTile()
	{
		if (GetComponent<UISprite>() == null || GetComponentInChildren<UILabel>() == null)
		{
			return;
		}
		UILabel[] labels = GetComponentsInChildren<UILabel>();
		// A zero goal means a plain tile, so its look is reset to the letter or bonus style.
		if (ScoreGoal == 0)
		{
			if (TileIndex > 7)
			{
				GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
				GetComponentInChildren<UILabel>().color = new Color32(255, 242, 130, 255);
			}
			else
			{
				GetComponent<UISprite>().spriteName = "plashka_pod_bukvu_2";
				GetComponent<UISprite>().color = Game.MainGame.GetComponent<Game>().Colors[TileIndex];
				GetComponentInChildren<UILabel>().color = Color.white;
			}
		}
		// Child labels are told apart by name: "Label" holds the letter, "LabelCost" the cost, and
		// any other label the remaining score.
		foreach (UILabel label in labels)
		{
			if (label.name == "Label")
			{
				if (TileIndex < 8)
				{
					label.text = Game.Word[TileIndex].ToString();
					label.enabled = true;
				}
				else
				{
					label.enabled = false;
				}
				Value = label.text;
			}
			else if (label.name == "LabelCost")
			{
				label.enabled = Cost > 0;
				// Shows one more than Cost, so Cost 1 is shown as 2; the label is hidden at Cost
				// 0.
				label.text = (Cost + 1).ToString();
			}
			else
			{
				if (Score <= 5)
				{
					label.transform.localScale = new Vector3(1f, 1f);
				}
				label.text = Score.ToString();
				if (Score == 0)
				{
					label.enabled = false;
				}
			}
		}
		foreach (UISprite sprite in GetComponentsInChildren<UISprite>())
		{
			if (sprite.name == "Sprite")
			{
				sprite.color = Game.MainGame.GetComponent<Game>().Colors[TileIndex];
				sprite.enabled = true;
				// Fill grows as Score drops: goal 4 with Score 1 fills (4 - 1) / 4 = 0.75 of the
				// sprite.
				sprite.fillAmount = (float)(ScoreGoal - Score) / ScoreGoal;
			}
			else if (sprite.name == "SpriteCost")
			{
				sprite.enabled = Cost > 0;
				sprite.GetComponent<TweenScale>().enabled = true;
			}
			if (sprite.name == "SpriteBonus")
			{
				sprite.enabled = TileIndex > 7;
				sprite.spriteName = GetSpriteName(TileIndex);
			}
		}
	}

	/// <summary>
	/// Handles a press and release on this tile, called by the UI input system.
	/// </summary>
	private void OnPress(bool isDown)
	{
		// Set before the early returns, so every press asks TileManager to recheck, even one that
		// is ignored.
		TileManager.check = true;
		// Input is ignored while a scheduled animation is pending (finishTime above zero) or when
		// no steps are left.
		if (Game.finishTime > 0f || Game.StepsLeft == 0)
		{
			return;
		}
		Game.TilesCombinatedCount = 0;
		if (isDown)
		{
			// The press position is kept so the release can work out the drag direction.
			startPosition = cam.ScreenToWorldPoint(Input.mousePosition);
			return;
		}
		// On release an armed bonus is fired; with no bonus armed this runs only when the fog
		// sprite is hidden.
		if (!isDown && Game.BonusActivated || (!Game.fog.GetComponent<UISprite>().enabled && !Game.BonusActivated))
		{
			for (int i = 0; i < Game.FieldSize; i++)
			{
				for (int j = 0; j < Game.FieldSize; j++)
				{
					// Stops all alpha blinking on the board and restores full opacity, keeping
					// each tile's colour.
					Game.Field[i, j].GetComponent<TweenAlpha>().enabled = false;
					Game.Field[i, j].GetComponent<UISprite>().color = new Color(Game.Field[i, j].GetComponent<UISprite>().color.r, Game.Field[i, j].GetComponent<UISprite>().color.g, Game.Field[i, j].GetComponent<UISprite>().color.b, 1f);
				}
			}
			if (Game.BonusActivated)
			{
				Game.SetTotalCount("TotalBonusWasted", 1);
				Game.CheckAchievement("TotalBonusWasted", "TotalWasted100", 100, "ACHIEVEMENT_ID_TOTAL_WASTED_100");
				Game.BonusActivated = false;
				PlayerPrefs.SetInt(Game.BonusActivatedName, PlayerPrefs.GetInt(Game.BonusActivatedName) - 1);
				startTileX = FieldX;
				startTileY = FieldY;
				PlayerPrefs.SetInt(Game.BonusActivatedName + "Activated", 1);
				Game.combo = -100;
				Transform transform = Game.GetGamObject("MainPanel").transform;
				switch (Game.BonusActivatedName)
				{
				case "RemoveGivenLetter":
					CanRemoveGivenLetter = true;
					bonusTileActivated = 1;
					Game.RemoveGivenLetter(TileIndex);
					break;
				case "RemoveRow":
					Game.RemoveRow(startTileX);
					// Each arrow starts on this cell and moves 400 units left or right, or 700
					// units up or down in the columns case, and is destroyed after 0.85 s.
					Arrow(transform, Game.Field[FieldX, FieldY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0f, 0f, 90f), 0.8f, -400f, 0f);
					Arrow(transform, Game.Field[FieldX, FieldY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0f, 0f, -90f), 0.8f, 400f, 0f);
					Game.TilesCombinatedCount = 0;
					break;
				case "RemoveColumn":
					Game.RemoveColumn(startTileY);
					Arrow(transform, Game.Field[FieldX, FieldY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0f, 0f, 0f), 0.8f, 0f, 700f);
					Arrow(transform, Game.Field[FieldX, FieldY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0f, 0f, 180f), 0.8f, 0f, -700f);
					Game.TilesCombinatedCount = 0;
					break;
				case "RemoveCross":
					Game.RemoveCross(startTileX, startTileY);
					Arrow(transform, Game.Field[FieldX, FieldY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0f, 0f, 90f), 0.8f, -400f, 0f);
					Arrow(transform, Game.Field[FieldX, FieldY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0f, 0f, -90f), 0.8f, 400f, 0f);
					Arrow(transform, Game.Field[FieldX, FieldY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0f, 0f, 0f), 0.8f, 0f, 700f);
					Arrow(transform, Game.Field[FieldX, FieldY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0f, 0f, 180f), 0.8f, 0f, -700f);
					Game.TilesCombinatedCount = 0;
					break;
				case "BlowUp":
					Game.BlowUp(startTileX, startTileY, 2);
					Game.TilesCombinatedCount = 0;
					break;
				}
				// The bonus use ends the press here; no swap is attempted.
				Game.UpdateBonus(Game.BonusActivatedName);
				Game.BonusActivate(Game.BonusActivatedName, false);
				return;
			}
			GameObject tipTop = Game.GetGamObject("TipTop");
			GameObject tipBottom = Game.GetGamObject("TipBottom");
			// A tapped bonus tile shows its description in the top tip, only when neither tip is
			// already shown; AnyCombo gets no bottom tip.
			if (TileIndex > 7 && !tipTop.GetComponent<UILabel>().enabled && !tipBottom.GetComponent<UILabel>().enabled)
			{
				tipTop.GetComponent<UILabel>().text = Game.GetTileBonusDescr(TileIndex);
				tipTop.GetComponent<UILabel>().enabled = true;
				Game.MainGame.GetComponent<Game>().InvokeTip1();
				if (TileIndex != (int)BonusTile.AnyCombo)
				{
					tipBottom.GetComponent<UILabel>().enabled = true;
					Game.MainGame.GetComponent<Game>().InvokeTip2();
				}
			}
			Game.combo = 0;
			endPosition = cam.ScreenToWorldPoint(Input.mousePosition);
			// A drag shorter than 0.03 world units on both axes counts as a tap and swaps nothing.
			if (Mathf.Abs(startPosition.x - endPosition.x) < 0.03f && Mathf.Abs(startPosition.y - endPosition.y) < 0.03f)
			{
				return;
			}
			// The larger axis decides the direction; a positive start-minus-end difference on x
			// means a leftward drag.
			if (Mathf.Abs(startPosition.x - endPosition.x) > Mathf.Abs(startPosition.y - endPosition.y))
			{
				if (startPosition.x - endPosition.x > 0f)
				{
					for (int i = 0; i < Game.Field.GetLength(0); i++)
					{
						for (int j = 0; j < Game.Field.GetLength(1); j++)
						{
							GameObject tile = Game.Field[i, j];
							if (tile.GetComponent<Tile>().FieldX == FieldX && tile.GetComponent<Tile>().FieldY - FieldY == -1)
							{
								endTile = tile;
								HorizontalMove = true;
								break;
							}
						}
					}
				}
				else if (startPosition.x - endPosition.x < 0f)
				{
					for (int i = 0; i < Game.Field.GetLength(0); i++)
					{
						for (int j = 0; j < Game.Field.GetLength(1); j++)
						{
							GameObject tile = Game.Field[i, j];
							if (tile.GetComponent<Tile>().FieldX == FieldX && tile.GetComponent<Tile>().FieldY - FieldY == 1)
							{
								endTile = tile;
								HorizontalMove = true;
								break;
							}
						}
					}
				}
				else
				{
					endTile = null;
				}
			}
			else if (startPosition.y - endPosition.y > 0f)
			{
				for (int i = 0; i < Game.Field.GetLength(0); i++)
				{
					for (int j = 0; j < Game.Field.GetLength(1); j++)
					{
						GameObject tile = Game.Field[i, j];
						if (tile.GetComponent<Tile>().FieldY == FieldY && tile.GetComponent<Tile>().FieldX - FieldX == 1)
						{
							endTile = tile;
							HorizontalMove = false;
							break;
						}
					}
				}
			}
			else if (startPosition.y - endPosition.y < 0f)
			{
				for (int i = 0; i < Game.Field.GetLength(0); i++)
				{
					for (int j = 0; j < Game.Field.GetLength(1); j++)
					{
						GameObject tile = Game.Field[i, j];
						if (tile.GetComponent<Tile>().FieldY == FieldY && tile.GetComponent<Tile>().FieldX - FieldX == -1)
						{
							endTile = tile;
							HorizontalMove = false;
							break;
						}
					}
				}
			}
			else
			{
				endTile = null;
			}
			if (endTile == null)
			{
				return;
			}
			if (HorizontalMove)
			{
				// Target positions are read before Swap, while FieldX and FieldY still name each
				// tile's current cell.
				Vector3 tilePosition = Game.FieldPositions[GetComponent<Tile>().FieldX, GetComponent<Tile>().FieldY];
				Vector3 endTilePosition = Game.FieldPositions[endTile.GetComponent<Tile>().FieldX, endTile.GetComponent<Tile>().FieldY];
				Swap(gameObject.GetComponent<Tile>(), endTile.GetComponent<Tile>());
				// After Swap, FieldX is the shared row, FieldY this tile's new column and tempY
				// its old column, now holding the other tile; if none of the three forms a match,
				// the swap is undone.
				if (Game.CheckRow(FieldX).Count == 0 && Game.CheckColumn(FieldY).Count == 0 && Game.CheckColumn(tempY).Count == 0)
				{
					Swap(gameObject.GetComponent<Tile>(), endTile.GetComponent<Tile>());
					// The undo animation plays with wrongMove set, so it uses AnimWrong.
					OnTween(gameObject, tilePosition, endTilePosition, AnimTime, 0f, true, false);
					OnTween(endTile, endTilePosition, tilePosition, AnimTime, 0f, true, false);
					return;
				}
				// A board of size 5 never uses up steps.
				if (Game.FieldSize != 5)
				{
					// Steps are kept at or above zero; 5 or fewer turn the counter red, more turn
					// it green.
					Game.StepsLeft--;
					if (Game.StepsLeft < 0)
					{
						Game.StepsLeft = 0;
					}
					if (Game.StepsLeft <= 5)
					{
						Game.GetGamObject("StepsLeftRed").GetComponent<UISprite>().color = new Color32(218, 0, 0, 255);
					}
					else
					{
						Game.GetGamObject("StepsLeftRed").GetComponent<UISprite>().color = new Color32(87, 163, 3, 255);
					}
					Game.GetGamObject("StepsLeftLabel").GetComponent<UILabel>().text = Game.StepsLeft.ToString();
				}
				startTileX = FieldX;
				startTileY = FieldY;
				// A horizontal swap marks the two columns in y1 and y2 and sets x1 and x2 to -1.
				Game.x1 = -1;
				Game.y1 = FieldY;
				Game.x2 = -1;
				Game.y2 = endTile.GetComponent<Tile>().FieldY;
				OnTween(gameObject, tilePosition, endTilePosition, AnimTime, 0f, false, false);
				OnTween(endTile, endTilePosition, tilePosition, AnimTime, 0f, false, false);
				return;
			}
			if (!HorizontalMove)
			{
				Vector3 tilePosition = Game.FieldPositions[GetComponent<Tile>().FieldX, GetComponent<Tile>().FieldY];
				Vector3 endTilePosition = Game.FieldPositions[endTile.GetComponent<Tile>().FieldX, endTile.GetComponent<Tile>().FieldY];
				Swap(gameObject.GetComponent<Tile>(), endTile.GetComponent<Tile>());
				startTileX = FieldX;
				startTileY = FieldY;
				// For a vertical swap the shared line is the column FieldY, and the rows are
				// FieldX (this tile's new row) and tempX (its old one).
				if (Game.CheckColumn(FieldY).Count == 0 && Game.CheckRow(FieldX).Count == 0 && Game.CheckRow(tempX).Count == 0)
				{
					Swap(gameObject.GetComponent<Tile>(), endTile.GetComponent<Tile>());
					OnTween(gameObject, tilePosition, endTilePosition, AnimTime, 0f, true, false);
					OnTween(endTile, endTilePosition, tilePosition, AnimTime, 0f, true, false);
					return;
				}
				if (Game.FieldSize != 5)
				{
					Game.StepsLeft--;
					if (Game.StepsLeft < 0)
					{
						Game.StepsLeft = 0;
					}
					if (Game.StepsLeft <= 5)
					{
						Game.GetGamObject("StepsLeftRed").GetComponent<UISprite>().color = new Color32(218, 0, 0, 255);
					}
					else
					{
						Game.GetGamObject("StepsLeftRed").GetComponent<UISprite>().color = new Color32(87, 163, 3, 255);
					}
					Game.GetGamObject("StepsLeftLabel").GetComponent<UILabel>().text = Game.StepsLeft.ToString();
				}
				startTileX = FieldX;
				startTileY = FieldY;
				// The two rows are stored in order, x1 the smaller and x2 the larger.
				Game.x1 = ((FieldX > endTile.GetComponent<Tile>().FieldX) ? endTile.GetComponent<Tile>().FieldX : FieldX);
				Game.x2 = ((FieldX > endTile.GetComponent<Tile>().FieldX) ? FieldX : endTile.GetComponent<Tile>().FieldX);
				Game.y1 = -1;
				Game.y2 = -1;
				OnTween(gameObject, tilePosition, endTilePosition, AnimTime, 0f, false, false);
				OnTween(endTile, endTilePosition, tilePosition, AnimTime, 0f, false, false);
			}
		}
	}

	/// <summary>
	/// Exchanges two tiles' coordinates and then their cells in Game.Field, so each object sits at
	/// the index its coordinates name. Example: t1 at (2,3) and t2 at (2,4) become (2,4) and (2,3),
	/// and Field[2,4] then holds t1.
	/// </summary>
	private void Swap(Tile t1, Tile t2)
	{
		t1.tempX = t1.FieldX;
		t1.tempY = t1.FieldY;
		t1.FieldX = t2.FieldX;
		t1.FieldY = t2.FieldY;
		t2.FieldX = t1.tempX;
		t2.FieldY = t1.tempY;
		GameObject swapped = Game.Field[t1.FieldX, t1.FieldY];
		Game.Field[t1.FieldX, t1.FieldY] = Game.Field[t2.FieldX, t2.FieldY];
		Game.Field[t2.FieldX, t2.FieldY] = swapped;
	}

	/// <summary>
	/// Moves an object from one position to another with a fresh position tween and schedules
	/// PosFinished; it does nothing while the game is not playing.
	/// </summary>
	public void OnTween(GameObject tile, Vector3 from, Vector3 to, float time, float delay, bool wrongMove, bool curve)
	{
		if (!Game.IsPlaying)
		{
			return;
		}
		// Any movement postpones the no-steps check and the hint timer.
		Game.noStepsDelay = 2f;
		Game.tipDelay = 3f;
		// Old tweens are removed so the new tween does not run alongside a leftover one.
		if (tile.GetComponent<TweenPosition>())
		{
			Destroy(tile.GetComponent<TweenPosition>());
		}
		if (tile.GetComponent<TweenScale>())
		{
			Destroy(tile.GetComponent<TweenScale>());
		}
		TweenPosition tweenPosition = tile.AddComponent<TweenPosition>();
		tweenPosition.from = from;
		tweenPosition.to = to;
		tweenPosition.duration = time;
		if (wrongMove)
		{
			// A wrong move waits twice the given delay.
			tweenPosition.delay = delay * 2f;
			tweenPosition.animationCurve = AnimWrong;
		}
		else
		{
			tweenPosition.delay = delay;
			tweenPosition.animationCurve = ((!curve) ? GameObject.Find("Game").GetComponent<Game>().Anim2 : GameObject.Find("Game").GetComponent<Game>().Anim);
		}
		// Tiles get PosFinished through Finished; other objects, such as arrows, call this tile's
		// PosFinished when their tween ends.
		if (tile.GetComponent<Tile>())
		{
			tile.GetComponent<Tile>().Finished("PosFinished", tweenPosition.delay + tweenPosition.duration);
			return;
		}
		Debug.Log(delay + "  " + time + " " + tweenPosition.name);
		EventDelegate.Add(tweenPosition.onFinished, PosFinished);
	}

	/// <summary>
	/// Starts a removed tile's exit animation, chosen by its kind, and schedules OnScaleFinished
	/// for the moment the animation ends.
	/// </summary>
	public void OnTweenDestroy(GameObject tile, float time, float delay, bool justScale)
	{
		if (tile.GetComponent<TweenPosition>())
		{
			Destroy(tile.GetComponent<TweenPosition>());
		}
		if (tile.GetComponent<TweenScale>())
		{
			Destroy(tile.GetComponent<TweenScale>());
		}
		Game.noStepsDelay = 2f;
		Game.tipDelay = 3f;
		// Indices 8 and 9: PlusStep shrinks to 0.8 over 2 × time and flies to the steps counter;
		// the other index keeps double its size over 3 × time and flies to the coin label.
		if (tile.GetComponent<Tile>().TileIndex > 7 && tile.GetComponent<Tile>().TileIndex < 10)
		{
			TweenScale tweenScale = tile.AddComponent<TweenScale>();
			tweenScale.from = ((tile.GetComponent<Tile>().TileIndex != (int)BonusTile.PlusStep) ? new Vector3(tile.transform.localScale.x * 2f, tile.transform.localScale.y * 2f) : tile.transform.localScale);
			tweenScale.to = ((tile.GetComponent<Tile>().TileIndex != (int)BonusTile.PlusStep) ? new Vector3(tile.transform.localScale.x * 2f, tile.transform.localScale.y * 2f) : new Vector3(0.8f, 0.8f, 0f));
			tweenScale.duration = ((tile.GetComponent<Tile>().TileIndex != (int)BonusTile.PlusStep) ? (time * 3f) : (time * 2f));
			tweenScale.delay = delay;
			tweenScale.animationCurve = Anim;
			tile.GetComponent<UISprite>().enabled = false;
			TweenPosition tweenPosition = tile.AddComponent<TweenPosition>();
			// The start point is read after reparenting so that both ends of the tween are local
			// positions in the new parent.
			tile.transform.parent = ((tile.GetComponent<Tile>().TileIndex == (int)BonusTile.PlusStep) ? Game.GetGamObject("StepsPanel").transform : Game.GetGamObject("CoinTop").transform);
			tweenPosition.from = tile.transform.localPosition;
			// The widgets are told that their parent changed so they are drawn under the new
			// panel.
			tile.GetComponent<UISprite>().ParentHasChanged();
			foreach (UISprite sprite in tile.GetComponentsInChildren<UISprite>())
			{
				sprite.GetComponent<UIWidget>().depth = 0;
				sprite.ParentHasChanged();
			}
			tweenPosition.to = ((tile.GetComponent<Tile>().TileIndex == (int)BonusTile.PlusStep) ? Game.GetGamObject("StepsLeft").transform.localPosition : Game.GetGamObject("LabelCoin").transform.localPosition);
			tweenPosition.duration = ((tile.GetComponent<Tile>().TileIndex != (int)BonusTile.PlusStep) ? (time * 3f) : (time * 2f));
			tweenPosition.animationCurve = Anim;
			tweenPosition.delay = delay;
			tile.GetComponent<Tile>().Finished("OnScaleFinished", tweenPosition.delay + tweenPosition.duration);
		}
		else if (tile.GetComponent<Tile>().TileIndex >= 10)
		{
			TweenScale tweenScale = tile.AddComponent<TweenScale>();
			tweenScale.from = tile.transform.localScale;
			tweenScale.to = new Vector3(0f, 0f, 0f);
			tweenScale.duration = time;
			tweenScale.delay = delay;
			tweenScale.animationCurve = Anim;
			tile.GetComponent<Tile>().Finished("OnScaleFinished", tweenScale.delay + tweenScale.duration);
		}
		else if (justScale)
		{
			// A letter whose word slot is already complete shrinks to 0.8 and flies to the bonus
			// steps button.
			TweenScale tweenScale = tile.AddComponent<TweenScale>();
			tweenScale.from = tile.transform.localScale;
			tweenScale.to = new Vector3(0.8f, 0.8f, 0f);
			tweenScale.duration = time;
			tweenScale.delay = delay;
			tweenScale.animationCurve = Anim;
			TweenPosition tweenPosition = tile.AddComponent<TweenPosition>();
			tile.transform.parent = Game.GetGamObject("BonusStepsPanel").transform;
			tweenPosition.from = tile.transform.localPosition;
			tile.GetComponent<UISprite>().ParentHasChanged();
			tile.GetComponentInChildren<UILabel>().ParentHasChanged();
			tweenPosition.to = Game.GetGamObject("BonusStepsButton").transform.localPosition;
			tweenPosition.duration = time * 3f;
			tweenPosition.animationCurve = Anim;
			tweenPosition.delay = delay;
			tile.GetComponent<Tile>().Finished("OnScaleFinished", tweenPosition.delay + tweenPosition.duration);
		}
		else
		{
			// A regular letter shrinks to 0.7 and flies onto the matching letter in the word
			// panel; depths 1 and 2 keep the label drawn above the sprite.
			TweenScale tweenScale = tile.AddComponent<TweenScale>();
			tweenScale.from = tile.transform.localScale;
			tweenScale.to = new Vector3(0.7f, 0.7f, 0f);
			tweenScale.duration = time;
			tweenScale.delay = delay;
			tweenScale.animationCurve = Anim;
			TweenPosition tweenPosition = tile.AddComponent<TweenPosition>();
			tile.transform.parent = Game.GetGamObject("WordPanel").transform;
			tile.GetComponent<UIWidget>().depth = 1;
			tile.GetComponentInChildren<UILabel>().GetComponent<UIWidget>().depth = 2;
			tweenPosition.from = tile.transform.localPosition;
			tile.GetComponent<UISprite>().ParentHasChanged();
			tile.GetComponentInChildren<UILabel>().ParentHasChanged();
			foreach (Tile wordLetter in Game.WordLetters)
			{
				if (wordLetter.TileIndex == tile.GetComponent<Tile>().TileIndex)
				{
					tweenPosition.to = wordLetter.gameObject.transform.localPosition;
					break;
				}
			}
			tweenPosition.duration = time * 3f;
			tweenPosition.animationCurve = Anim;
			tweenPosition.delay = delay;
			tile.GetComponent<Tile>().Finished("OnScaleFinished", tweenPosition.delay + tweenPosition.duration);
		}
	}

	private void PosFinished()
	{
		TileManager.check = true;
	}

	/// <summary>
	/// Runs the named method after time + 0.05 s and raises Game.finishTime to at least time +
	/// 0.01, so a 0.6 s flight gives finishTime 0.61 and a call at 0.65 s.
	/// </summary>
	public void Finished(string name, float time)
	{
		Invoke(name, time + 0.05f);
		if (Game.finishTime < time + 0.01f)
		{
			Game.finishTime = time + 0.01f;
		}
	}

	/// <summary>
	/// Takes this tile out of the destroy queue (first match only), applies its effect and asks
	/// TileManager to recheck the board.
	/// </summary>
	private void OnScaleFinished()
	{
		for (int i = 0; i < Game.TileToDestroy.Count; i++)
		{
			if (gameObject == Game.TileToDestroy[i])
			{
				Game.TileToDestroy.RemoveAt(i);
				break;
			}
		}
		OnDestroyNow();
		TileManager.check = true;
	}

	private void OnDestroyNow()
	{
		// Every removed tile adds one to the combo counter.
		Game.combo++;
		if (TileIndex == (int)BonusTile.PlusStep && Game.GetGamObject("StepsLeftLabel") != null && Game.GetGamObject("TimeLeftLabel") != null)
		{
			// PlusStep adds 3 steps; the time bar fill is 1 minus the remaining fraction, so 6 of
			// 20 steps gives 0.7.
			Game.StepsLeft += 3;
			Game.GetGamObject("StepsLeftLabel").GetComponent<UILabel>().text = Game.StepsLeft.ToString();
			Game.GetGamObject("TimeLeftLabel").GetComponent<UILabel>().text = Game.StepsLeft.ToString();
			Game.GetGamObject("TimeLeftProgress").GetComponent<UISprite>().fillAmount = 1f - (float)Game.StepsLeft / Game.StepsLeftStart;
			if (Game.StepsLeft <= 5)
			{
				Game.GetGamObject("StepsLeftRed").GetComponent<UISprite>().color = new Color32(218, 0, 0, 255);
			}
			else
			{
				Game.GetGamObject("StepsLeftRed").GetComponent<UISprite>().color = new Color32(87, 163, 3, 255);
			}
		}
		if (TileIndex == (int)BonusTile.PlusCoins && Game.GetGamObject("LabelCoin") != null)
		{
			// PlusCoins adds Game.BonusCoinCount to the "Money" stored in PlayerPrefs and shows
			// the new total.
			PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + Game.BonusCoinCount);
			Game.GetGamObject("LabelCoin").GetComponent<UILabel>().text = PlayerPrefs.GetInt("Money").ToString();
		}
		if (TileIndex == (int)BonusTile.BonusRow)
		{
			// Each bonus counter grows by 1 + Cost; the tile's row or column is stored in dr1 or
			// dc1.
			Game.bonusRowCount++;
			Game.bonusRowCount += Cost;
			Game.dr1 = FieldX;
		}
		else if (TileIndex == (int)BonusTile.BonusColumn)
		{
			Game.bonusColumnCount++;
			Game.bonusColumnCount += Cost;
			Game.dc1 = FieldY;
		}
		else if (TileIndex == (int)BonusTile.BonusBlowUp)
		{
			Game.bonusBlowUpCount++;
			Game.bonusBlowUpCount += Cost;
			Game.dr1 = FieldX;
			Game.dc1 = FieldY;
		}
		else if (TileIndex == (int)BonusTile.BonusCross)
		{
			Game.bonusCrossFlag++;
			Game.bonusCrossFlag += Cost;
			Game.dr1 = FieldX;
			Game.dc1 = FieldY;
		}
		else if (TileIndex == (int)BonusTile.BonusGivenLetter)
		{
			bonusTileActivated = 1;
			Game.bonusRemoveGivenFlag++;
			Game.bonusRemoveGivenFlag += Cost;
		}
		else if (TileIndex == (int)BonusTile.BonusX2)
		{
			// Picks the word letter with the highest Score; ties keep the first, and if no score
			// is above zero index 0 is used.
			int maxScore = 0;
			int tileIndex = 0;
			foreach (Tile wordLetter in Game.WordLetters)
			{
				if (wordLetter.Score > maxScore)
				{
					maxScore = wordLetter.Score;
					tileIndex = wordLetter.TileIndex;
				}
			}
			Game.TilesCombinated.Add(GetComponent<Tile>());
			Game.IncreaseLetterCost(tileIndex);
		}
		else if (TileIndex == (int)BonusTile.BonusChupa)
		{
			Game.CreateBonus();
		}
		else if (TileIndex == (int)BonusTile.BonusRemoveDiagonalRight)
		{
			bonusTileActivated = 1;
			Game.bonusRemoveDiagonalRightFlag++;
			Game.bonusRemoveDiagonalRightFlag += Cost;
		}
		else if (TileIndex == (int)BonusTile.BonusRemoveDiagonalLeft)
		{
			bonusTileActivated = 1;
			Game.bonusRemoveDiagonalLeftFlag++;
			Game.bonusRemoveDiagonalLeftFlag += Cost;
		}
		else if (TileIndex == (int)BonusTile.BonusRemoveDiagonal)
		{
			bonusTileActivated = 1;
			Game.bonusRemoveDiagonalFlag++;
			Game.bonusRemoveDiagonalFlag += Cost;
		}
		// Only the first word letter with the same index is updated; its Score drops by 1 + Cost,
		// so Score 3 with Cost 1 becomes 1.
		foreach (Tile wordLetter in Game.WordLetters)
		{
			if (wordLetter.TileIndex != GetComponent<Tile>().TileIndex)
			{
				continue;
			}
			wordLetter.IsActive = true;
			wordLetter.Score--;
			wordLetter.Score -= Cost;
			foreach (UILabel label in wordLetter.gameObject.GetComponentsInChildren<UILabel>())
			{
				if (label.name == "LabelScore")
				{
					// Scores above 5 replay the label's pulse; otherwise the pulse is stopped at
					// normal size.
					if (wordLetter.Score > 5)
					{
						label.transform.localScale = new Vector3(1f, 1f);
						label.GetComponent<TweenScale>().ResetToBeginning();
						label.GetComponent<TweenScale>().PlayForward();
					}
					else
					{
						label.GetComponent<TweenScale>().enabled = false;
						label.transform.localScale = new Vector3(1f, 1f);
					}
				}
			}
			if (wordLetter.Score <= 0)
			{
				try
				{
					// A completed letter adds 1 + Cost to the bonus steps bar; on reaching the
					// maximum the maximum is taken off and 3 steps are granted. Any exception here
					// is swallowed.
					Game.BonusStepsProgress += Cost + 1;
					Game.GetGamObject("BonusStepsProgress").GetComponent<UISprite>().fillAmount = Game.BonusStepsProgress / Game.BonusStepsProgressMax;
					if (Game.BonusStepsProgress >= Game.BonusStepsProgressMax)
					{
						Game.BonusStepsProgress -= Game.BonusStepsProgressMax;
						Game.StepsLeft += 3;
					}
					if (Game.StepsLeft <= 5)
					{
						Game.GetGamObject("StepsLeftRed").GetComponent<UISprite>().color = new Color32(218, 0, 0, 255);
					}
					else
					{
						Game.GetGamObject("StepsLeftRed").GetComponent<UISprite>().color = new Color32(87, 163, 3, 255);
					}
					Game.GetGamObject("StepsLeftLabel").GetComponent<UILabel>().text = Game.StepsLeft.ToString();
				}
				catch (Exception)
				{
				}
			}
			// Overshoot is clamped, so a score never shows below zero.
			if (wordLetter.Score < 0)
			{
				wordLetter.Score = 0;
			}
			wordLetter.UpdateTile();
			break;
		}
		if (GetComponent<TweenPosition>())
		{
			Destroy(GetComponent<TweenPosition>());
		}
		if (GetComponent<TweenScale>())
		{
			Destroy(GetComponent<TweenScale>());
		}
		// The tile is reset to an empty state and parked in Game.UsedTiles, then deactivated, so
		// it can be taken again as a new tile.
		ToDestroy = false;
		FieldX = 0;
		FieldY = 0;
		TileIndex = -1;
		Score = 0;
		ScoreGoal = 0;
		Cost = 0;
		wrongPosTimer = 0.5f;
		destroyTimer = 1.2f;
		Game.UsedTiles.Add(gameObject);
		TileManager.check = true;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Counts one more removed letter toward three achievement thresholds (200, 1000, 3000), then
	/// removes the first queued tile and runs its OnDestroyNow; an empty queue does nothing else.
	/// </summary>
	private void ChechToDestroy()
	{
		Debug.Log("ChechToDestroy");
		Game.SetTotalCount("TotalLetters", 1);
		Game.CheckAchievement("TotalLetters", "TotalLetters200", 200, "ACHIEVEMENT_ID_TOTAL_LETTERS_200");
		Game.CheckAchievement("TotalLetters", "TotalLetters1000", 1000, "ACHIEVEMENT_ID_TOTAL_LETTERS_1000");
		Game.CheckAchievement("TotalLetters", "TotalLetters3000", 3000, "ACHIEVEMENT_ID_TOTAL_LETTERS_3000");
		foreach (GameObject item in Game.TileToDestroy)
		{
			for (int i = 0; i < Game.TileToDestroy.Count; i++)
			{
				if (item == Game.TileToDestroy[i])
				{
					Game.TileToDestroy.RemoveAt(i);
					break;
				}
			}
			item.SendMessage("OnDestroyNow");
			// The loop stops after the first item, so the list is never enumerated again after it
			// changes.
			break;
		}
	}

	/// <summary>
	/// Creates an arrow under the given parent, turns, scales and places it, slides it by (x, y) in
	/// local units, and destroys it 0.05 s after destroyTime.
	/// </summary>
	public void Arrow(Transform trans, Vector3 position, Vector3 scale, Vector3 rotate, float destroyTime, float x, float y)
	{
		GameObject arrow = (GameObject)Instantiate(Game.ArrowPrefab, new Vector3(0f, 0f), Quaternion.identity);
		arrow.transform.parent = trans;
		arrow.transform.Rotate(rotate);
		arrow.transform.localScale = scale;
		arrow.transform.position = position;
		OnTween(arrow, arrow.transform.localPosition, new Vector3(arrow.transform.localPosition.x + x, arrow.transform.localPosition.y + y), destroyTime, 0f, false, false);
		Destroy(arrow, destroyTime + 0.05f);
	}

	/// <summary>
	/// Maps a bonus index to its sprite name; any index without a case gets "bonus4", the same as
	/// BonusCross.
	/// </summary>
	public string GetSpriteName(int index)
	{
		switch (index)
		{
		case (int)BonusTile.PlusStep:
			return "bonus9";
		case (int)BonusTile.PlusCoins:
			return "bonus10";
		case (int)BonusTile.AnyCombo:
			return "bonus6";
		case (int)BonusTile.BonusRow:
			return "bonus1";
		case (int)BonusTile.BonusColumn:
			return "bonus2";
		case (int)BonusTile.BonusCross:
			return "bonus4";
		case (int)BonusTile.BonusBlowUp:
			return "bonus3";
		case (int)BonusTile.BonusGivenLetter:
			return "bonus5";
		case (int)BonusTile.BonusX2:
			return "bonus11";
		case (int)BonusTile.BonusRemoveDiagonal:
			return "bonus13";
		case (int)BonusTile.BonusReshuffle:
			return "bonus12";
		case (int)BonusTile.BonusRemoveDiagonalLeft:
			return "bonus15";
		case (int)BonusTile.BonusRemoveDiagonalRight:
			return "bonus14";
		case (int)BonusTile.BonusChupa:
			return "bonus21";
		default:
			return "bonus4";
		}
	}
}
