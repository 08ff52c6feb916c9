/*
 * Sets up the menu scene and its saved progress. Awake activates the Google Play Games platform,
 * and Start, which Unity runs after it, signs the local user in. Start also gives missing "Money"
 * and "Level" prefs a value of 0, shows them on labels and syncs the sound button. Ad and inApp
 * objects are created from prefabs only in scene 0 and kept in Game's static fields.
 * UpdateSoundButton mirrors the "soundOn" pref in the button sprite and in the mute flag of the
 * shared SoundSource that Sound registers.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
 
public class Main : MonoBehaviour
{
	public GameObject StarLabel, CoinLabel;
	public GameObject LabelMedal;
	public static GameObject SoundButton;
	public static AudioSource SoundSource;
	public static bool soundOn;
	public GameObject AdmobPrefab, IAPPrefab;
	void Start ()
    {
        Game.fog = GameObject.Find("fog").GetComponent<UISprite>();
        SoundButton = GameObject.Find("SoundBtn");
		if(!PlayerPrefs.HasKey("Money"))
        {
			PlayerPrefs.SetInt("Money",0);
        }
		if(!PlayerPrefs.HasKey("Level"))
        {
			PlayerPrefs.SetInt("Level",0);
        }
		StarLabel.GetComponent<UILabel>().text = PlayerPrefs.GetInt("Level").ToString();
		CoinLabel.GetComponent<UILabel>().text = PlayerPrefs.GetInt("Money").ToString();
        // "MedalCount" is not seeded here, so this shows Unity's default of 0 until the key
        // exists.
        LabelMedal.GetComponent<UILabel>().text = PlayerPrefs.GetInt("MedalCount").ToString();

		UpdateSoundButton ();

		if(!PlayerPrefs.HasKey("LastPlayed"))
        {
			PlayerPrefs.SetInt("LastPlayed",1);
        }
			if(PlayerPrefs.HasKey("soundOn"))
		{
			soundOn = (PlayerPrefs.GetInt("soundOn") == 1);
		}


		// The static reference blocks a second banner object while the first one still exists.
		if(Game.admob == null && Application.loadedLevel == 0)
		{
			Game.admob = Instantiate(AdmobPrefab).GetComponent<AdMob>();
			Game.admob.RequestBanner();
		}


		if(Game.iap == null && Application.loadedLevel == 0)
		{
			Game.iap = Instantiate(IAPPrefab).GetComponent<inApp>();
		}

        // The sign-in result is ignored.
        Social.localUser.Authenticate((bool success) => {
        });


    }

	public void Awake()
	{
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;

		// Enable Play Games App SDK 
		PlayGamesPlatform.Activate();
	}
	

	public static void UpdateSoundButton(){


		if(!PlayerPrefs.HasKey("soundOn"))
		{
			PlayerPrefs.SetInt("soundOn",1);
		}

		// The pref default is still written when there is no button, so later reads of "soundOn"
		// find a value.
		if(SoundButton == null)
			return;

		SoundButton.GetComponent<UISprite>().spriteName =  PlayerPrefs.GetInt("soundOn") == 1 ? "sound on" : "sound off";
		soundOn = PlayerPrefs.GetInt("soundOn") == 1;
		SoundSource.GetComponent<AudioSource>().mute = !soundOn;
	}
		
	public static void SetAchievement(string id){
		
		Debug.Log("Achievement " + id);
		
	}

}
