/*
 * Checks what finishing or failing a level does. A finished word saves stars from the steps left
 * and advances category progress. Leftover steps are counted up into coins, a score is posted, and
 * an interstitial shows on one finish but not on the next. The last word of a category opens the
 * next one with two random bonuses. Running out of steps opens the fail panel, which buying coins
 * updates and reopens.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class LevelEndTests : GameTest
{
	/// <summary>Leaves three of the first letter to collect, with the steps given, and lines them up.</summary>
	static void FinishWord(int steps)
	{
		// Every letter but the first is set to 0 left, and the first to 3. The swipe turns row 5
		// into 000323, and those three 0s complete the word.
		Game.StepsLeft = steps;
		foreach (Tile t in Game.WordLetters) t.Score = t.TileIndex == 0 ? 3 : 0;
		Arrange("012345", "234501", "450123", "012345", "234501", "003023");
		Swipe(5, 3, -1, 0);
		Wait(3f);
	}

	[Fact]
	public void AFinishedWordSavesItsStarsAdvancesAndCountsTheCoinsUp()
	{
		StartGame();
		// The swipe uses one of the 40 steps, leaving 39. Those 39 plus 10 give the 49 coins
		// asserted below.
		FinishWord(40);

		Assert.Equal("zvezdi 3", Sprite("Stars").spriteName);
		Assert.Equal(3, PlayerPrefs.GetInt("Фрукты1"));
		Assert.Equal(1, PlayerPrefs.GetInt("CatNumber1Done"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal(39 + 10, PlayerPrefs.GetInt("Money"));
		Assert.Equal(new long[] { 1 }, PlayGamesPlatform.Instance.Scores["LEADERBOARD_ID_LEVEL"]);
		Assert.Contains("Ads: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shows", Log.ToString());
		Assert.Equal(1, Game.AdmobInterstitialCounter);
		Assert.Equal(Vector3.zero, GameObject.Find("LvlComplete").transform.localPosition);
		Wait(3f);
		Assert.Equal("+49", Label("CompleteCoinLabel").text);
		Assert.Equal("49", Label("LabelCoin").text);
		Assert.Equal("0", Label("StepsLeftLabel").text);
		Assert.Contains("sound: success", Log.ToString());
	}

	[Fact]
	public void StarsFollowTheStepsLeftAndOnlyEverySecondLevelShowsAnAd()
	{
		StartGame();
		// 10 steps earn 2 stars here; further down, 7 steps earn 1.
		FinishWord(10);
		Assert.Equal("zvezdi 2", Sprite("Stars").spriteName);
		Assert.Equal(2, PlayerPrefs.GetInt("Фрукты1"));

		Log.GetStringBuilder().Clear();
		Load(1);
		// Replaying word 1 with a lower rating keeps the stored 2 stars, leaves progress at 1 and
		// adds no stars.
		Game.WordToReplay = 1;
		Tap(GameObject.Find("Cat1"));
		Wait(1.5f);
		Assert.Equal("ЯБЛОКО", Label("WordLabel").text);
		FinishWord(7);
		Assert.Equal("zvezdi 1", Sprite("Stars").spriteName);
		Assert.Equal(2, PlayerPrefs.GetInt("Фрукты1"));
		Assert.Equal(1, PlayerPrefs.GetInt("CatNumber1Done"));
		Assert.Equal("+0", Label("CompleteStarLabel").text);
		// The log was cleared after the first finish, so this checks that the second finish shows
		// no interstitial.
		Assert.DoesNotContain("interstitial", Log.ToString());
	}

	[Fact]
	public void FinishingACategoryOpensTheNextWithTwoRandomBonuses()
	{
		// Two words of category 1 are already done, so АПЕЛЬСИН is next, and finishing it
		// completes the category.
		PlayerPrefs.SetInt("CatNumber1", 1);
		PlayerPrefs.SetInt("CatNumber1Done", 2);
		StartGame();
		Assert.Equal("АПЕЛЬСИН", Label("WordLabel").text);
		FinishWord(40);

		Assert.Equal(1, PlayerPrefs.GetInt("CatNumber2Opened"));
		Assert.Equal("Животные", Label("CatOpenedNameLabel").text);
		// Which two bonuses are added varies, so they are checked by the sum of all five stored
		// counts.
		Assert.Equal(7, new[] { "RemoveRow", "RemoveColumn", "RemoveGivenLetter", "BlowUp", "RemoveCross" }.Sum(PlayerPrefs.GetInt));
		Assert.True(Label("CompleteBonus2Label").enabled);
		Wait(5f);
		Assert.Equal(Vector3.zero, GameObject.Find("LvlComplete").transform.localPosition);
		Assert.Equal(566.36f, GameObject.Find("CatOpened").transform.localPosition.y, 2);
	}

	[Fact]
	public void OutOfStepsTheFailPanelOpensAndBoughtCoinsReopenIt()
	{
		PlayerPrefs.SetInt("Money", 5);
		StartGame();
		// Setting steps to zero directly makes the game detect the failure within the next second.
		Game.StepsLeft = 0;
		Wait(1f);

		Assert.Equal(Vector3.zero, GameObject.Find("FailComplete").transform.localPosition);
		Assert.Equal("5", Label("CoinCountFailLabel").text);
		Assert.True(Game.fog.enabled);
		Assert.Contains("sound: fail", Log.ToString());

		// With the flag set, buying 100 coins adds to the 5 already held, making 105. It updates
		// both coin labels, clears the flag and starts the fail panel's tween.
		Game.FailCompleteToOpen = true;
		Game.BuyMoney(100, true);
		Assert.Equal(105, PlayerPrefs.GetInt("Money"));
		Assert.Equal("105", Label("LabelCoin").text);
		Assert.Equal("105", Label("CoinCountFailLabel").text);
		Assert.False(Game.FailCompleteToOpen);
		Assert.True(GameObject.Find("FailComplete").GetComponent<TweenPosition>().enabled);
	}
}
