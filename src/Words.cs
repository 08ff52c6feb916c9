/*
 * Builds the word list for one category. Start reads the category from Game, shows saved counters
 * and eases the footer open. GenerateWords then parses the category's text resource into
 * WordButtons, sets stars from saved scores, derives and saves the category medal, and schedules
 * an eased scroll to the top. OnDisable cancels both animations and that pending scroll.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections;

using System.Collections.Generic;


public class Words : MonoBehaviour {


	public GameObject StarLabel;
	public GameObject CoinLabel;
	public GameObject LabelMedal;
	public GameObject WordPrefab;
	public GameObject Field;
	public GameObject Footer;
	public GameObject ScrollPanel;
	public static int CatNumber=1;



	void Start () {

		CatNumber=Game.CatNumber;
		Game.WordToReplay=-1;
		StartCoroutine(ScrollFooter(1.5f, Field.GetComponent<UISprite>().fillAmount,ScrollPanel.GetComponent<UIPanel>().baseClipRegion.y,Footer.transform.localPosition.y));

		StarLabel.GetComponent<UILabel>().text=PlayerPrefs.GetInt("Level").ToString();
		CoinLabel.GetComponent<UILabel>().text=PlayerPrefs.GetInt("Money").ToString();
		LabelMedal.GetComponent<UILabel>().text=PlayerPrefs.GetInt("MedalCount").ToString();
		Game.fog=GameObject.Find("fog").GetComponent<UISprite>();


		GenerateWords();
	}

	public string GenerateWords(){
		// The resource is named by the number alone, e.g. category 3 loads "3"; if it is missing,
		// CatInfo is null and .text throws.
		TextAsset CatInfo = (TextAsset) Resources.Load(CatNumber.ToString(),typeof(TextAsset));
		string CatInfoTest=CatInfo.text;


		//поиск всех слов
		Regex pattern= new Regex(@"(?<={)([^}]{5,})(?=})");
		// Entries are brace-delimited runs of 5 or more non-brace characters, braces excluded.
		MatchCollection WordSearch=pattern.Matches(CatInfoTest);

		// Quoted runs of 2 or more characters; a gap of 2 or more characters between two quoted
		// fields also matches, shifting the field indexes.
		Regex pattern2= new Regex(@"(?<="")([^""]{2,})(?="")");
		MatchCollection MatchConVar=null;

		// Entry 0 holds the category name, so words start at index 1.
		GameObject.Find("CatName").GetComponent<UILabel>().text=pattern2.Match(WordSearch[0].Value).Value;

		GameObject grid=GameObject.Find("WordsGrid");
		int Medalcount=3;


		for(int i=1;i<WordSearch.Count;i++){
			GameObject Word= Instantiate(WordPrefab);
			Word.transform.parent=grid.transform;
			Word.transform.localScale = new Vector3 (0.5f, 0.5f);
			// The save key is the string stored under CatNumber{n}Name plus the word index, e.g.
			// "X" and word 4 give "X4".
			string HasInSave=PlayerPrefs.GetString("CatNumber"+CatNumber+"Name")+i;
			MatchConVar=pattern2.Matches(WordSearch[i].Value);


			foreach(Component child in Word.GetComponentsInChildren<Component>()){
				if(child.name=="WordLabel"){
					child.GetComponent<UILabel>().text=MatchConVar[0].Value;
				}else if(child.name=="Star"){
					// An unsaved word shows one star and sets the medal to 1; otherwise the medal
					// takes the lowest saved score, e.g. 3, 2, 3 give 2.
					if(!PlayerPrefs.HasKey(HasInSave)){
						child.GetComponent<UISprite>().spriteName="star 1";
						Medalcount=1;
					}else{

						if(Medalcount>PlayerPrefs.GetInt(HasInSave)){
							Medalcount=PlayerPrefs.GetInt(HasInSave);
						}

						child.GetComponent<UISprite>().spriteName="star "+PlayerPrefs.GetInt(HasInSave);
					}
				}
			}

			WordButton WordButt=Word.GetComponent<WordButton>();
			// An entry with fewer than two quoted fields throws here.
			WordButt.About=MatchConVar[1].Value;
			WordButt.WordNumber=i;
			WordButt.CatNumber=CatNumber;
			Word.AddComponent<UIDragScrollView>().scrollView=grid.transform.parent.GetComponent<UIScrollView>();

		}

		//save

		PlayerPrefs.SetInt("CatNumberMedal"+CatNumber,Medalcount);
		// Medals 2 and 3 pick their own sprites; 1 and any other value, such as 0, show bronza.
		switch (Medalcount) {
		case 1:
				GameObject.Find("medal").GetComponent<UISprite>().spriteName="bronza";
				break;
		case 2:
				GameObject.Find("medal").GetComponent<UISprite>().spriteName="serebro";
				break;
		case 3:
				GameObject.Find("medal").GetComponent<UISprite>().spriteName="medal_diplom";
				break;
		default:
			GameObject.Find("medal").GetComponent<UISprite>().spriteName="bronza";
			break;

		}


		ScrollPanel.GetComponent<UIScrollView>().ResetPosition();
		GameObject.Find("WordsGrid").GetComponent<UIGrid>().Reposition();

		Invoke("Scroll",1.5f);

		return string.Empty;
	}





	public void Scroll(){
		StartCoroutine (Scroll (0.8f, ScrollPanel.GetComponent<UIScrollView> ().verticalScrollBar.gameObject.GetComponent<UIScrollBar> ().value));
	}

	IEnumerator Scroll(float time, float value) {


		for (float t=0; t<time; t+=Time.deltaTime)
		{
			float nt = Mathf.Clamp01(t/time);
			// Sine ease-out: halfway through, sin(π/4) ≈ 0.71 of the distance is covered.
			nt=Mathf.Sin(nt*Mathf.PI*.5f);
			ScrollPanel.GetComponent<UIScrollView> ().verticalScrollBar.value=Mathf.Lerp (value, 0f, nt);
			yield return 0;
		}
		ScrollPanel.GetComponent<UIScrollView> ().verticalScrollBar.value=0f;
	}

	IEnumerator ScrollFooter(float time, float value, float value1, float value2) {


		for (float t=0; t<time; t+=Time.deltaTime)
		{
			float nt = Mathf.Clamp01(t/time);
			nt=Mathf.Sin(nt*Mathf.PI*.5f);
			Field.GetComponent<UISprite>().fillAmount=Mathf.Lerp (value, 1f, nt);
			ScrollPanel.GetComponent<UIPanel>().baseClipRegion=new Vector4(61f,Mathf.Lerp (value1, -220f, nt),552f,503f);
			Footer.transform.localPosition=new Vector3(4f,Mathf.Lerp (value2, -270f, nt),0f);
			yield return 0;
		}
		ScrollPanel.GetComponent<UIPanel>().baseClipRegion=new Vector4(61f,-220f,552f,503f);
		Field.GetComponent<UISprite>().fillAmount=1f;
		Footer.transform.localPosition=new Vector3(4f,-270f,0f);
	}

	private void OnDisable(){
		StopAllCoroutines ();
		CancelInvoke ();
	}
}
