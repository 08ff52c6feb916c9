/*
 * Checks what longer lines do when a swap makes them. Four of a letter raise the cost of that
 * letter's remaining tiles, five also clear more, and a row-and-column shape clears a cross. Bonus
 * tiles that fall to the bottom row clear that row or add steps and coins. Clears are measured by
 * the most arrow clones seen at once and by the drop in total letters left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ComboTests : GameTest
{
	/// <summary>
	/// Sum of every letter's remaining score; the drop across a move counts the tiles collected.
	/// </summary>
	static int LettersLeft() => Game.WordLetters.Sum(t => t.Score);

	/// <summary>The most arrows seen at once over the seconds given.</summary>
	static int ArrowsWithin(float seconds)
	{
		int most = 0;
		// Samples every 0.1 s because arrows appear and vanish within the wait, and keeps the peak
		// count.
		for (float t = 0f; t < seconds; t += 0.1f)
		{
			Wait(0.1f);
			most = System.Math.Max(most, Engine.Objects.Count(g => g.name == "Arrow(Clone)"));
		}
		return most;
	}

	[Fact]
	public void FourInALineRaiseTheCostOfThatLettersOtherTiles()
	{
		StartGame();
		Arrange("012345", "234501", "450123", "012345", "230501", "001033");
		Tile other = TileAt(0, 0);
		int score = Game.WordLetters[0].Score;

		// Tile (5,2), a 1, moves up and swaps with the 0 at (4,2), so row 5 becomes 000033: four
		// 0s at columns 0 to 3.
		Swipe(5, 2, 0, 1);
		Wait(2f);

		Assert.Equal(score - 4, Game.WordLetters[0].Score);
		// Tile (0,0) is a 0 outside the line; its cost of 1 is shown on its label as "2".
		Assert.Equal(1, other.Cost);
		Assert.Equal("2", other._LabelCost.text);
		Assert.True(other._LabelCost.enabled);
		// Tile (0,1) belongs to letter 1, which is untouched by the 0 line.
		Assert.Equal(0, TileAt(0, 1).Cost);
	}

	[Fact]
	public void FiveInALineClearTheColumnTooAndALongComboSmiles()
	{
		StartGame();
		Arrange("012345", "234501", "450123", "012345", "230501", "001003");
		int letters = LettersLeft();

		// The same swap turns row 5 into 000003, five 0s, and two arrows are expected.
		Swipe(5, 2, 0, 1);
		Assert.Equal(2, ArrowsWithin(3.5f));

		// At least ten letters are gone, more than the five in the line alone.
		Assert.True(letters - LettersLeft() >= 10);
		Assert.Equal("super", Game.Smile.GetComponent<UISprite>().spriteName);
		Assert.True(Game.Smile.GetComponent<UISprite>().enabled);
		Assert.Contains("sound: smile1", Log.ToString());
	}

	[Fact]
	public void SixInARowAndColumnClearTheCross()
	{
		StartGame();
		Arrange("012345", "234501", "400123", "002345", "030045", "400123");

		// The 0 at (5,1) swaps up with the 3 at (4,1). Row 4 becomes 000045, and column 1 holds 0s
		// in rows 2 to 4, so six tiles form the cross.
		Swipe(5, 1, 0, 1);

		Assert.Equal(4, ArrowsWithin(3.5f));
	}

	[Fact]
	public void ARowBonusTileThatFallsToTheBottomClearsThatRow()
	{
		StartGame();
		// B is tile index 11. The swipe makes row 5 read 000323, and the columns above the cleared
		// 0s fall, bringing B down from (4,0) to the bottom row.
		Arrange("012345", "234501", "450123", "012345", "B10123", "003023");
		int letters = LettersLeft();

		Swipe(5, 3, -1, 0);
		Wait(5f);

		// Three matched tiles plus at least five more from the row the B tile clears.
		Assert.True(letters - LettersLeft() >= 3 + 5);
	}

	[Fact]
	public void BonusTilesThatFallToTheBottomAddStepsAndCoins()
	{
		StartGame();
		// Tiles 8 and 9 sit above the line and fall into row 5. The swipe costs one step and they
		// add three, so the label reads steps + 2 and the coins come to 10.
		Arrange("012345", "234501", "450123", "012345", "890123", "003023");
		int steps = Game.StepsLeft;

		Swipe(5, 3, -1, 0);
		Wait(4f);

		Assert.Equal(steps - 1 + 3, Game.StepsLeft);
		Assert.Equal((steps + 2).ToString(), Label("StepsLeftLabel").text);
		Assert.Equal(10, PlayerPrefs.GetInt("Money"));
		Assert.Equal("10", Label("LabelCoin").text);
	}
}
