/*
 * Checks that the board looks after itself. A layout where no swap can make a line is found and
 * reshuffled into the same tiles in a new order, with no ready-made line. An idle board flashes
 * one possible line.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests : GameTest
{
	static readonly string[] Stuck = { "012012", "345345", "120120", "453453", "201201", "534534" };

	static int[] Indices() => Enumerable.Range(0, 36).Select(n => TileAt(n / 6, n % 6).TileIndex).ToArray();

	[Fact]
	public void ABoardWithNoPossibleLineIsReshuffled()
	{
		StartGame();
		Arrange(Stuck);
		int[] before = Indices();
		Assert.False(Game.CheckPotentialCombs());

		Wait(5.2f);
		Assert.NotEqual(Vector3.zero, GameObject.Find("ReshuffleSmile").transform.localScale);
		Wait(1.5f);

		int[] after = Indices();
		Assert.NotEqual(before, after);
		// The sorted indices match, so the reshuffle only reorders the tiles already on the board
		// and deals no new ones.
		Assert.Equal(before.OrderBy(i => i), after.OrderBy(i => i));
		Assert.False(Game.HasStartMatches());
	}

	[Fact]
	public void LeftIdleAPossibleLineFlashes()
	{
		StartGame();
		Arrange("012345", "234501", "450123", "012345", "234501", "003023");
		Wait(5.8f);
		Assert.Equal(new[] { TileAt(5, 0), TileAt(5, 1), TileAt(5, 3) }, Game.TilesTips.Single());
		Assert.All(Game.TilesTips.Single(), t => Assert.True(t.GetComponent<TweenAlpha>().enabled && t.GetComponent<UISprite>().alpha < 1f));
	}
}
