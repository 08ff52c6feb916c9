/*
 * Checks the match rules directly. The tile A joins a line only beside two of one letter. The
 * possible-line search that drives tips and reshuffles is tested. Category names, sizes, words and
 * descriptions are read, with progress and replay choosing the word.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{

	/// <summary>
	/// Sets row 5 over a line-free board and returns the tiles CheckRow(5) finds in it.
	/// </summary>
	static int RowLine(string row)
	{
		Arrange("012345", "234501", "450123", "012345", "234501", row);
		return Game.CheckRow(5).Count;
	}

	[Fact]
	public void TheAnyLetterTileCompletesALineOnlyBesideTwoOfOneLetter()
	{
		StartGame();
		Assert.Equal(3, RowLine("0A0123"));
		Assert.Equal(3, RowLine("A00123"));
		// Row 1A1135 gives four: A joins the 1s on both sides.
		Assert.Equal(4, RowLine("1A1135"));
		// Two A tiles with a single 1 make no line, and 0A1 mixes letters.
		Assert.Equal(0, RowLine("AA1023"));
		Assert.Equal(0, RowLine("0A1023"));
		Assert.Equal(0, RowLine("123450"));

		// One-character strings set only column 0 of rows 0 to 3, so A sits between two 0s
		// vertically.
		Arrange("0", "A", "0", "1");
		Assert.Equal(3, Game.CheckColumn(0).Count);
	}

	[Fact]
	public void ThePossibleLineSearchFindsAPairThatAThirdTileCanJoin()
	{
		StartGame();
		Arrange("012012", "345345", "120120", "453453", "201201", "534534");
		Assert.False(Game.CheckPotentialCombs());

		// Only row 0 changes, to 001012; the 0 at column 3 can swap left to join the pair.
		Arrange("001");
		Assert.True(Game.CheckPotentialCombs());
		Assert.Contains(Game.TilesTips, tip => tip.Contains(TileAt(0, 0)) && tip.Contains(TileAt(0, 3)));

		Arrange("012012", "345345", "120120", "453453", "201201", "534534");
		// Column 0 reads 0, 4, 0, 0 from the top. The 0 at row 0 can swap down with the 4, giving
		// three 0s in rows 1 to 3.
		Arrange("0", "4", "0", "0");
		Assert.True(Game.CheckPotentialCombs());
	}

	[Fact]
	public void TheWordListsAreReadByTheirBlocks()
	{
		Assert.Equal("Животные", Game.GetCatName(2));
		Assert.Equal(3, Game.GetCatSize(2));
		Assert.Equal("СОБАКА", Game.basa(2, 0));
		Assert.Equal("Верный друг человека", Game.About);
		Assert.Equal(3, PlayerPrefs.GetInt("CatNumber2Size"));
		Assert.Equal("Животные", PlayerPrefs.GetString("CatNumber2Name"));

		// With 2 of 3 done, basa returns the third word, and with all 3 done an empty string.
		// WordToReplay then overrides progress and also sets About.
		PlayerPrefs.SetInt("CatNumber2Done", 2);
		Assert.Equal("ЗЕБРА", Game.basa(2, 0));
		PlayerPrefs.SetInt("CatNumber2Done", 3);
		Assert.Equal(string.Empty, Game.basa(2, 0));

		Game.WordToReplay = 2;
		Assert.Equal("ВЕРБЛЮД", Game.basa(2, 0));
		Assert.Equal("Корабль пустыни", Game.About);
	}
}
