/*
 * Checks how a level is set up. The next word and its description appear, with one letter tile per
 * character and a goal for each, on a six-wide board with no ready line. A first game shows steps
 * and the tutorial under the fog. A replayed five-letter word gets a five-wide board and a timer
 * instead of steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelStartTests : GameTest
{
	[Fact]
	public void TheFirstGameShowsTheNextWordItsGoalsABoardWithNoLineAndTheTutorial()
	{
		StartGame(1, skipTutorial: false);

		Assert.Equal("ЯБЛОКО", Label("WordLabel").text);
		Assert.Equal("Круглый плод яблони", Label("WordAboutLabel").text);
		Assert.Equal(6, Game.FieldSize);
		Assert.Equal("ЯБЛОКО", string.Concat(Game.WordLetters.Select(t => t._Label.text)));
		// Each letter starts with its score equal to its goal; collected tiles count it down.
		Assert.All(Game.WordLetters, t => Assert.True(t.ScoreGoal > 0 && t.Score == t.ScoreGoal));
		Assert.False(Game.HasStartMatches());
		Assert.Equal(Game.StepsLeft.ToString(), Label("StepsLeftLabel").text);
		Assert.True(Game.StepsLeft > 0);
		Assert.Equal(Vector3.zero, GameObject.Find("Timer").transform.localScale);
		Assert.True(Game.Tutorialing);
		Assert.True(Label("Step1").enabled);
		Assert.True(Game.fog.enabled);
		// The first game shows a RemoveRow count of 1.
		Assert.Equal("1", GameObject.Find("RemoveRowButton").GetComponentsInChildren<UILabel>().Single(l => l.name == "LabelCount").text);
	}

	[Fact]
	public void AReplayedFiveLetterWordPlaysAgainstTheClock()
	{
		PlayerPrefs.SetInt("Tutorial", 1);
		OpenCategories();
		// WordToReplay 2 picks ЛИМОН, a five-letter word, and the board size follows its length.
		Game.WordToReplay = 2;
		Tap(GameObject.Find("Cat1"));
		Engine.Frame();

		Assert.Equal("ЛИМОН", Label("WordLabel").text);
		Assert.Equal("Кислый жёлтый плод", Label("WordAboutLabel").text);
		Assert.Equal(5, Game.FieldSize);
		Assert.Equal(Vector3.zero, GameObject.Find("StepsLeft").transform.localScale);
		Assert.NotEqual(Vector3.zero, GameObject.Find("Timer").transform.localScale);
		Assert.Equal("sekundi", Sprite("BuyBonusFailImage").spriteName);
		Assert.False(Game.fog.enabled);
		// In timed play StepsLeft holds seconds, so 3.5 seconds of waiting must lower it.
		int seconds = Game.StepsLeft;
		Wait(3.5f);
		Assert.True(Game.StepsLeft < seconds);
		Assert.Equal(Game.StepsLeft.ToString(), Label("TimeLeftLabel").text);
	}
}
