/*
 * Checks the category screen. Each button shows its name and progress and whether it is locked,
 * and a single locked category is offered for sale at a price that follows progress. The medal
 * count comes from finished categories. A tap, unlike a drag, leads to the words list, the
 * purchase panel or a game, depending on the category's state.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class CategoryTests : GameTest
{
	static CatButton Cat(int n) => GameObject.Find("Cat" + n).GetComponent<CatButton>();

	[Fact]
	public void ListsEachCategoryWithItsProgressTheOfferedOneAndTheLockedRest()
	{
		OpenCategories();

		Assert.Equal("фрукты", Cat(1).LabelName.text);
		Assert.Equal("0%", Cat(1).LabelDone.text);
		Assert.Equal("животные", Cat(2).LabelName.text);
		Assert.True(Cat(2).CanBuy);
		// With no progress the offer costs 45. The lock label shows that price, and the lock
		// object is reparented under the offered button.
		Assert.Equal("45", Label("LockLabel").text);
		Assert.Same(Cat(2).transform, GameObject.Find("Lock").transform.parent);
		Assert.Equal(45, Category.Price);
		Assert.Equal("zamok", Cat(3).Image.spriteName);
		Assert.True(Cat(3).Closed);
		Assert.False(Cat(3).CanBuy);
		Assert.Equal(0, PlayerPrefs.GetInt("MedalCount"));
		Assert.Equal(new long[] { 0 }, PlayGamesPlatform.Instance.Scores["YOUR_LEADERBOARD_ID"]);
	}

	[Fact]
	public void AFinishedCategoryShowsItsMedalAndTheNextPriceFollowsItsProgress()
	{
		// Category 1 is finished with medal 3, and category 2 is opened with one of its three
		// words done and a medal value of 2. So 1 of 3 reads 33%, and the price drops from 45 to
		// 29.
		PlayerPrefs.SetInt("CatNumber1Done", 3);
		PlayerPrefs.SetInt("CatNumberMedal1", 3);
		PlayerPrefs.SetInt("CatNumber2Opened", 1);
		PlayerPrefs.SetInt("CatNumber2Done", 1);
		PlayerPrefs.SetInt("CatNumberMedal2", 2);
		OpenCategories();

		Assert.Equal("ПРОЙДЕНО", Cat(1).LabelDone.text);
		Assert.True(Cat(1).Medal.enabled);
		Assert.Equal("medal", Cat(1).Medal.spriteName);
		Assert.Equal("lenta kor", Cat(1).Lenta.spriteName);
		Assert.Equal("33%", Cat(2).LabelDone.text);
		Assert.False(Cat(2).Medal.enabled);
		Assert.True(Cat(3).CanBuy);
		Assert.Equal(29, Category.Price);
		// Only one medal is counted: category 2 has a stored medal value but is not finished.
		Assert.Equal(1, PlayerPrefs.GetInt("MedalCount"));
	}
}

public class CategoryTapTests : GameTest
{
	[Fact]
	public void ATapOpensTheWordsTheOfferOrTheGameAndADragOpensNothing()
	{
		PlayerPrefs.SetInt("Money", 70);
		PlayerPrefs.SetInt("CatNumber1Done", 3);
		OpenCategories();
		GameObject first = GameObject.Find("Cat1");
		Vector3 p = first.transform.position;
		// A 100-unit vertical drag over Cat1 must not count as a tap, so the scene stays at 1.
		Player.Drag(p.x + 320f, p.y + 480f, p.x + 320f, p.y + 380f);
		Assert.Equal(1, Application.loadedLevel);

		// A tap on a finished category opens scene 3, the words list, for that category.
		Tap(first);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, Words.CatNumber);

		Load(1);
		// Category 2 is still locked, so the tap stays on scene 1 and opens the purchase panel
		// under the fog.
		Tap(GameObject.Find("Cat2"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Category.Open);
		Assert.Equal("0", Label("OpenCatPriceLabel").text);
		Assert.Equal("70", Label("CoinCountLabel").text);
		Assert.Equal("Открыть категорию", Label("OpenCatHeaderLabel").text);
		Assert.True(Game.fog.enabled);
		Wait(1f);
		Assert.Equal(Vector3.zero, GameObject.Find("OpenCat").transform.localPosition);

		// Once category 2 is opened in PlayerPrefs, the same tap loads game scene 2 for it.
		PlayerPrefs.SetInt("CatNumber2Opened", 1);
		Load(1);
		Tap(GameObject.Find("Cat2"));
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(2, Game.CatNumber);
	}
}
