/*
 * Checks a swap. A swap that makes a line costs a step, takes the line's tiles off the board
 * toward their letter, and lets the tiles above fall while new ones fill from the top. A swap that
 * makes no line puts both tiles back and costs nothing.
 */
using UnityEngine;
using Xunit;

public class SwipeTests : GameTest
{
	static readonly string[] Board = { "012345", "234501", "450123", "012345", "234501", "003023" };

	[Fact]
	public void ALineFliesToItsLetterAndTheColumnsFallAndRefill()
	{
		StartGame();
		Arrange(Board);
		int steps = Game.StepsLeft, score = Game.WordLetters[0].Score;
		// Captured before the swipe: the tile at (4,0) should end in row 5, and the one at (5,0)
		// should fly off and be deactivated.
		GameObject above = Game.Field[4, 0], flying = Game.Field[5, 0];

		// Moving (5,3) left turns row 5 into 000323, three 0s at columns 0 to 2.
		Swipe(5, 3, -1, 0);
		Wait(2f);

		Assert.Equal(steps - 1, Game.StepsLeft);
		Assert.Equal((steps - 1).ToString(), Label("StepsLeftLabel").text);
		Assert.Equal(score - 3, Game.WordLetters[0].Score);
		Assert.Same(above, Game.Field[5, 0]);
		Assert.Equal(Game.FieldPositions[5, 0], above.transform.localPosition);
		Assert.False(flying.activeSelf);
		Assert.True(Game.Field[0, 0].activeSelf);
		Assert.Equal(Game.FieldPositions[0, 0], Game.Field[0, 0].transform.localPosition);
	}

	[Fact]
	public void ASwapThatMakesNoLinePutsTheTilesBack()
	{
		StartGame();
		Arrange(Board);
		int steps = Game.StepsLeft;
		GameObject first = Game.Field[0, 0], second = Game.Field[0, 1];

		// Moving (0,0) right swaps it with the 1, and row 0 reads 102345, which forms no line in
		// any row or column.
		Swipe(0, 0, 1, 0);
		Wait(1f);

		Assert.Equal(steps, Game.StepsLeft);
		Assert.Same(first, Game.Field[0, 0]);
		Assert.Same(second, Game.Field[0, 1]);
		Assert.Equal(Game.FieldPositions[0, 0], first.transform.localPosition);
		Assert.Equal(Game.FieldPositions[0, 1], second.transform.localPosition);
	}
}
