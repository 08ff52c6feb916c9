/*
 * Checks a category's words screen. It lists the words with their stars and works out the medal
 * from the lowest rating. A tap on a word shows its description and picks it for replay, while a
 * drag does nothing. Escape steps back a scene and, from the menu, asks the engine to quit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WordsTests : GameTest
{
	/// <summary>Category 1 finished with the stars given (0 for none saved), then opened from the categories.</summary>
	static void OpenWords(params int[] stars)
	{
		PlayerPrefs.SetInt("CatNumber1Done", 3);
		PlayerPrefs.SetInt("CatNumberMedal1", 3);
		for (int i = 0; i < stars.Length; i++)
			if (stars[i] > 0) PlayerPrefs.SetInt("Фрукты" + (i + 1), stars[i]);
		OpenCategories();
		Tap(GameObject.Find("Cat1"));
		Engine.Frame();
	}

	/// <summary>
	/// Joins the star sprite names in the grid's order.
	/// </summary>
	static string Stars() => string.Join(" ", GameObject.Find("WordsGrid").GetComponentsInChildren<UISprite>().Select(s => s.spriteName));

	[Fact]
	public void ListsEachWordWithItsStarsAndWorksOutTheMedal()
	{
		OpenWords(3, 2, 3);

		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal("Фрукты", Label("CatName").text);
		Assert.Equal(new[] { "ЯБЛОКО", "ЛИМОН", "АПЕЛЬСИН" }, GameObject.Find("WordsGrid").GetComponentsInChildren<UILabel>().Select(l => l.text));
		Assert.Equal("star 3 star 2 star 3", Stars());
		// The lowest rating, 2, replaces the preset medal 3 and shows as serebro; one medal is
		// counted.
		Assert.Equal(2, PlayerPrefs.GetInt("CatNumberMedal1"));
		Assert.Equal("serebro", Sprite("medal").spriteName);
		Assert.Equal("1", Label("LabelMedal").text);
		Wait(2.5f);
		Assert.Equal(1f, GameObject.Find("Field").GetComponent<UISprite>().fillAmount);
		Assert.Equal(-270f, GameObject.Find("Footer").transform.localPosition.y);
	}

	[Fact]
	public void TheMedalIsTheLowestRatingAndAWordWithoutOneMakesItBronze()
	{
		OpenWords(3, 3, 3);
		Assert.Equal("medal_diplom", Sprite("medal").spriteName);
		Assert.Equal(3, PlayerPrefs.GetInt("CatNumberMedal1"));

		// Fresh resets the statics, the engine and PlayerPrefs within the test, so the second case
		// starts clean.
		Fresh();
		OpenWords(3, 0, 3);
		// A word with no saved stars shows as star 1, and the medal drops to 1.
		Assert.Equal("star 3 star 1 star 3", Stars());
		Assert.Equal("bronza", Sprite("medal").spriteName);
		Assert.Equal(1, PlayerPrefs.GetInt("CatNumberMedal1"));
	}

	[Fact]
	public void ATapOnAWordShowsItsDescriptionAndSetsItToReplayAndADragDoesNothing()
	{
		OpenWords(3, 2, 3);
		Wait(2.5f);
		GameObject lemon = GameObject.Find("WordsGrid").GetComponentsInChildren<WordButton>()[1].gameObject;
		Vector3 p = lemon.transform.position;
		// A 60-unit drag over the second word leaves WordToReplay at -1.
		Player.Drag(p.x + 320f, p.y + 480f, p.x + 320f, p.y + 420f);
		Assert.Equal(-1, Game.WordToReplay);

		Tap(lemon);
		Wait(0.5f);

		Assert.Equal("ЛИМОН", Label("WordLabel").text);
		Assert.Equal("Кислый жёлтый плод", Label("WordAboutLabel").text);
		Assert.Equal(Vector3.zero, GameObject.Find("WordAbout").transform.localPosition);
		// The tapped word's place in the list, counting from 1, becomes WordToReplay.
		Assert.Equal(2, Game.WordToReplay);
		Assert.Equal(1, Game.CatNumber);
		Assert.True(Game.fog.enabled);
	}
}

public class BackKeyTests : GameTest
{
	[Fact]
	public void EscapeGoesBackAScreenAndQuitsFromTheMenu()
	{
		OpenCategories();
		Key("Escape");
		Assert.Equal(0, Application.loadedLevel);
		// One more frame after leaving the categories shows the first Escape did not request a
		// quit.
		Engine.Frame();
		Assert.False(Engine.QuitRequested);

		Key("Escape");
		Assert.True(Engine.QuitRequested);
	}
}
