/*
 * Checks the tutorial, which taps on the fog step through. Each step shows its label and raises
 * the panel it describes to depth 5. The last tap ends the tutorial, saves it and lifts the fog. A
 * fog tap also closes an open slide menu and restores the panel depths.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	static int Depth(string panel) => GameObject.Find(panel).GetComponent<UIPanel>().depth;

	[Fact]
	public void TapsOnTheFogStepThroughTheTutorialAndSaveIt()
	{
		StartGame(1, skipTutorial: false);
		Assert.Equal(5, Depth("WordPanel"));

		// Taps at (100, 100) land on the fog and advance one step each.
		Tap(100f, 100f);
		Assert.True(Label("Step2").enabled);
		Assert.False(Label("Step1").enabled);
		// Step 2 brings each letter's score label to full scale.
		Assert.All(Game.WordLetters, t => Assert.Equal(new Vector3(1f, 1f, 0f), t.GetComponentsInChildren<UILabel>().Single(l => l.name == "LabelScore").transform.localScale));
		Tap(100f, 100f);
		Assert.True(Label("Step3").enabled);
		Assert.Equal(5, Depth("ProgressPanel"));
		Tap(100f, 100f);
		Assert.True(Label("Step4").enabled);
		Assert.Equal(5, Depth("StepsPanel"));
		Tap(100f, 100f);

		Assert.False(Game.Tutorialing);
		Assert.False(Game.fog.enabled);
		Assert.False(Label("Step4").enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Assert.Equal("btn info off", Sprite("ButtonTutorial").spriteName);
		Assert.False(Sprite("Combos").enabled);
	}

	[Fact]
	public void ATapOnTheFogClosesTheSlideMenu()
	{
		StartGame();
		// The slide menu is opened by hand, setting the flag, the fog and the tween, so the tap
		// has something to close.
		Game.SlideMenuOn = true;
		Game.fog.enabled = true;
		GameObject.Find("SlideMenu").GetComponent<TweenPosition>().PlayForward();
		Wait(0.5f);

		Tap(320f, 480f);
		Wait(0.5f);

		Assert.False(Game.SlideMenuOn);
		Assert.False(Game.fog.enabled);
		Assert.Equal(new Vector3(-500f, -440f, 0f), GameObject.Find("SlideMenu").transform.localPosition);
		Assert.Equal("opcii", Sprite("ButtonSlideMenuSprite").spriteName);
		// Once the menu is closed, the four panels are back at depths 1 to 4.
		Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { "SlideMenuPanel", "BackPanel", "CoinLevelPanel", "ProgressPanel" }.Select(Depth));
	}
}
