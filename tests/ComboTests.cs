using System.Linq;
using UnityEngine;
using Xunit;

public class ComboTests : GameTest
{
	static int LettersLeft() => Game.WordLetters.Sum(t => t.Score);

	[Fact]
	public void FourInALineRaiseTheCostOfThatLettersOtherTiles()
	{
		StartGame();
		Arrange("012345", "234501", "450123", "012345", "230501", "001033");
		Tile other = TileAt(0, 0);
		int score = Game.WordLetters[0].Score;

		Swipe(5, 2, 0, 1);
		Wait(2f);

		Assert.Equal(score - 4, Game.WordLetters[0].Score);
		Assert.Equal(1, other.Cost);
		Assert.Equal("2", other._LabelCost.text);
		Assert.True(other._LabelCost.enabled);
		Assert.Equal(0, TileAt(0, 1).Cost);
	}

	[Fact]
	public void FiveInALineClearTheColumnTooAndALongComboSmiles()
	{
		StartGame();
		Arrange("012345", "234501", "450123", "012345", "230501", "001003");
		int letters = LettersLeft();

		Swipe(5, 2, 0, 1);
		Wait(1.5f);
		Assert.NotNull(GameObject.Find("Arrow(Clone)"));
		Wait(2f);

		Assert.True(letters - LettersLeft() >= 10);
		Assert.Equal("super", Game.Smile.GetComponent<UISprite>().spriteName);
		Assert.True(Game.Smile.GetComponent<UISprite>().enabled);
		Assert.Contains("sound: smile1", Log.ToString());
	}

	[Fact]
	public void BonusTilesThatFallToTheBottomAddStepsAndCoins()
	{
		StartGame();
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
