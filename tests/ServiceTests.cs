/*
 * Checks the platform services behind the game. These are named sound effects and muting,
 * leaderboards posted and opened by index, posting only after sign-in, an interstitial limited by
 * a service timer, an interstitial kept until shown, the screenshot and save-wipe hotkeys, and a
 * viewport camera fitted between two anchors. Effects are observed through lines written to the
 * console, which the base class captures in Log.
 */
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	[Fact]
	public void EffectsPlayByNameUnlessTheSoundIsOff()
	{
		Load(0);
		// Two routes to a sound, a message to the sound source and the service call, each log
		// their effect.
		Main.SoundSource.SendMessage("PlayCoins");
		Quavetix.onMusic("onCoin");
		Assert.Contains("sound: coins", Log.ToString());
		Assert.Contains("sound: Coin", Log.ToString());

		// The sound-off setting is applied through UpdateSoundButton, after which PlayBomb logs
		// nothing.
		PlayerPrefs.SetInt("soundOn", 0);
		Main.UpdateSoundButton();
		Main.SoundSource.SendMessage("PlayBomb");
		Assert.Equal("sound off", Sprite("SoundBtn").spriteName);
		Assert.False(Main.soundOn);
		Assert.DoesNotContain("sound: bomb", Log.ToString());
	}
}

public class PlayServiceTests : GameTest
{
	[Fact]
	public void TheLeaderboardsOpenByNumber()
	{
		Load(0);
		Quavetix.postScoreToLeaderBoard(7, "YOUR_LEADERBOARD_ID_2");
		// Index 0 opens the first board with no score, and index 1 the board just posted with 7.
		Quavetix.onLeaderBoard(0);
		Quavetix.onLeaderBoard(1);
		Quavetix.onLeaderBoards();

		string log = Log.ToString();
		// Carriage returns are stripped so the empty score line matches whatever the line ending
		// is.
		Assert.Contains("Play Games: leaderboard YOUR_LEADERBOARD_ID_1: \n", log.Replace("\r", ""));
		Assert.Contains("Play Games: leaderboard YOUR_LEADERBOARD_ID_2: 7", log);
		Assert.Contains("Play Games: leaderboards ", log);
	}

	[Fact]
	public void ScoresArePostedOnlyWhenSignedIn()
	{
		// No scene is loaded; a GameCenter object and the platform are set up by hand, and the
		// first post, made before sign-in, is dropped.
		new GameObject("GameCenter").AddComponent<GameCenter>();
		PlayGamesPlatform.InitializeInstance(null);
		PlayGamesPlatform.Activate();
		Quavetix.postScoreToLeaderBoard(5, "board");
		Assert.False(PlayGamesPlatform.Instance.Scores.ContainsKey("board"));

		Social.localUser.Authenticate(ok => { });
		Quavetix.postScoreToLeaderBoard(5, "board");
		Assert.Equal(new long[] { 5 }, PlayGamesPlatform.Instance.Scores["board"]);
	}

	[Fact]
	public void OneInterstitialPassesEveryThreeHundredSecondsOfTheServiceTimer()
	{
		Load(0);
		// Straight after loading, the timer is below 300 seconds, so nothing shows. After 301
		// seconds only one of the two calls shows, and the timer restarts near zero.
		Quavetix.onShow();
		Assert.DoesNotContain("onShowInterstitial", Log.ToString());
		Wait(301f);
		Quavetix.onShow();
		Quavetix.onShow();
		Assert.Single(Log.ToString().Split('\n'), l => l.StartsWith("onShowInterstitial"));
		Assert.True(Quavetix.timer < 1f);
	}

	[Fact]
	public void ALoadedInterstitialIsKeptUntilItIsShown()
	{
		Load(0);
		// A second request while one ad is loaded keeps the same ad; only after it is shown does a
		// request replace it.
		Game.admob.RequestInterstitial();
		GoogleMobileAds.Api.InterstitialAd first = AdMob.interstitial;
		Game.admob.RequestInterstitial();
		Assert.Same(first, AdMob.interstitial);

		Game.admob.ShowInterstitial();
		Game.admob.RequestInterstitial();
		Assert.NotSame(first, AdMob.interstitial);
		Assert.Contains("Ads: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shows", Log.ToString());
	}
}

public class HotKeyTests : GameTest
{
	/// <summary>
	/// Screenshots are PNG files in the data folder, named with their size before the first
	/// underscore.
	/// </summary>
	static string[] Shots() => Directory.GetFiles(Application.dataPath, "*.png");

	[Fact]
	public void SWritesThePresetScreenshotsOrTheOneSizeSetAndDWipesTheSave()
	{
		// Old shots are deleted first so the names checked come only from this key press.
		foreach (string f in Shots()) File.Delete(f);
		Load(0);
		Key("s");
		Assert.Equal(new[] { "640x1136", "640x960", "748x1024", "768x1280" }, Shots().Select(f => Path.GetFileName(f).Split('_')[0]).OrderBy(n => n));
		byte[] png = File.ReadAllBytes(Shots()[0]);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));

		foreach (string f in Shots()) File.Delete(f);
		HotKeys keys = GameObject.Find("Camera").GetComponent<HotKeys>();
		// Setting Width and Height makes s write a single shot of that size instead of the preset
		// sizes.
		keys.Width = 100;
		keys.Height = 50;
		Key("s");
		Assert.Equal("100x50", Path.GetFileName(Shots().Single()).Split('_')[0]);
		foreach (string f in Shots()) File.Delete(f);

		Key("d");
		Assert.False(PlayerPrefs.HasKey("Money"));
	}
}

public class ViewportTests : GameTest
{
	[Fact]
	public void TheViewportFollowsItsTwoAnchors()
	{
		OpenCategories();
		UIViewport viewport = GameObject.Find("ViewportCamera").GetComponent<UIViewport>();
		// The anchors at (-220, 220) and (180, -180), offset by (320, 480), span screen x from 100
		// to 500 and y from 300 to 700. On 640 by 960 that gives the rect below, and
		// orthographicSize is fullSize times 400/960.
		viewport.topLeft.localPosition = new Vector3(-220f, 220f, 0f);
		viewport.bottomRight.localPosition = new Vector3(180f, -180f, 0f);
		viewport.fullSize = 2f;
		Engine.Frame();

		Camera camera = viewport.GetComponent<Camera>();
		Assert.Equal(new Rect(100f / 640f, 300f / 960f, 400f / 640f, 400f / 960f), camera.rect);
		Assert.Equal(2f * 400f / 960f, camera.orthographicSize, 4);
	}
}
