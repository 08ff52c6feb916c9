/*
 * Drives the bonus tools on a fixed board that holds no line. It covers opening the bonus panel,
 * cancelling by a tap away from the board, and the row, colour and area bonuses removing their
 * tiles. The stored bonus counts in PlayerPrefs drop as bonuses are spent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BonusTests : GameTest
{
	/// <summary>
	/// Each row shifts the letters of the one above by two, so no three equal tiles adjoin in a row
	/// or column, and only a bonus removes tiles.
	/// </summary>
	static readonly string[] Board = { "012345", "234501", "450123", "012345", "234501", "450123" };

	/// <summary>
	/// Collects the GameObjects in Field whose row and column satisfy the predicate. The tests
	/// capture them before a tap so they can still be checked after they are deactivated.
	/// </summary>
	static List<GameObject> Tiles(System.Func<int, int, bool> where)
	{
		var found = new List<GameObject>();
		for (int i = 0; i < Game.FieldSize; i++)
			for (int j = 0; j < Game.FieldSize; j++)
				if (where(i, j)) found.Add(Game.Field[i, j]);
		return found;
	}

	static T Part<T>(string button, string name) where T : Component =>
		GameObject.Find(button).GetComponentsInChildren<T>().Single(c => c.name == name);

	[Fact]
	public void TheBonusPanelOpensAndATapOnATileRemovesItsRowOrTheFogCancels()
	{
		StartGame();
		Arrange(Board);
		Game.ShowBonus("RemoveRow", true);
		Assert.Equal("УДАЛЕНИЕ ПО ГОРИЗОНТАЛИ", Label("BonusNameLabel").text);
		Assert.Equal("Удаляет ряд по горизонтали", Label("BonusAboutLabel").text);
		Assert.Equal("RemoveRow", Sprite("BuyBonusImage").spriteName);
		Assert.Equal(5, GameObject.Find("RemoveRowPanel").GetComponent<UIPanel>().depth);
		Wait(1f);
		Tap(320f, 900f);
		Assert.False(Game.fog.enabled);
		Assert.Equal(460f, GameObject.Find("Bonus").transform.localPosition.x);

		Game.BonusActivate("RemoveColumn", true);
		// With RemoveColumn armed, the same tap away from the board cancels it, and its stored
		// count stays at 1, unspent.
		Tap(320f, 900f);
		Assert.False(Game.BonusActivated);
		Assert.Equal(1, PlayerPrefs.GetInt("RemoveColumn"));

		Game.BonusActivate("RemoveRow", true);
		Assert.True(Label("Step6").enabled);
		// The row is captured before the tap, since Field is repointed as the tiles above fall in.
		List<GameObject> row = Tiles((i, j) => i == 2);
		Tap(Game.Field[2, 3]);
		Wait(2f);

		Assert.All(row, t => Assert.False(t.activeSelf));
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveRow"));
		Assert.Equal("RemoveRow0", Part<UISprite>("RemoveRowButton", "Sprite").spriteName);
		Assert.Equal(Vector3.zero, Part<UILabel>("RemoveRowButton", "LabelCount").transform.localScale);
		Assert.False(Game.BonusActivated);
		Assert.False(Game.fog.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("RemoveRowActivated"));
	}

	[Fact]
	public void TheColourAndAreaBonusesRemoveTheirTiles()
	{
		StartGame();
		Arrange(Board);
		List<GameObject> colour = Tiles((i, j) => TileAt(i, j).TileIndex == 4);
		int score = Game.WordLetters[4].Score;
		Game.BonusActivate("RemoveGivenLetter", true);
		Tap(Game.Field[0, 4]);
		Wait(2f);
		Assert.All(colour, t => Assert.False(t.activeSelf));
		// Each removed tile of letter 4 lowers that letter's score by one.
		Assert.Equal(score - colour.Count, Game.WordLetters[4].Score);

		Arrange(Board);
		// A tap at (2, 2) is expected to clear rows and columns 0 to 4, two cells each way from
		// the centre.
		List<GameObject> area = Tiles((i, j) => i < 5 && j < 5);
		Game.BonusActivate("BlowUp", true);
		Tap(Game.Field[2, 2]);
		Wait(3f);
		Assert.All(area, t => Assert.False(t.activeSelf));
		Assert.Equal(0, PlayerPrefs.GetInt("BlowUp"));
	}
}
