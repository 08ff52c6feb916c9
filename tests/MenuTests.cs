/*
 * Checks the first start of the menu scene. Default save values are written while an existing
 * MedalCount is kept and shown. Sound is on, Play Games is activated and signed in, a banner
 * shows, and the ad and purchase helpers exist afterwards.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void FirstRunSeedsTheSaveShowsItAndSignsInWithABanner()
	{
		PlayerPrefs.SetInt("MedalCount", 2);
		Load(0);

		Assert.Equal(0, PlayerPrefs.GetInt("Money"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level"));
		Assert.Equal(1, PlayerPrefs.GetInt("LastPlayed"));
		Assert.Equal(1, PlayerPrefs.GetInt("soundOn"));
		Assert.Equal("0", Label("StarLabel").text);
		Assert.Equal("0", Label("CoinLabel").text);
		Assert.Equal("2", Label("LabelMedal").text);
		Assert.Equal("sound on", Sprite("SoundBtn").spriteName);
		Assert.False(Main.SoundSource.mute);
		Assert.Same(PlayGamesPlatform.Instance, Social.Active);
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("Ads: banner YOUR_BANNER_AD_UNIT_ID shows", Log.ToString());
		Assert.NotNull(Game.admob);
		Assert.NotNull(Game.iap);
	}
}
