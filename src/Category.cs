/*
 * Builds the scrolling category map at scene start. It walks text resources named 1, 2, 3 and so
 * on, parses or reuses each category's name and word count from PlayerPrefs, and spawns a
 * CatButton per category in a two-column zigzag. Opened state, progress, medals and the single
 * purchasable category are set on each button as it is created, and that purchasable one is priced
 * through ToBuy. Afterwards it scrolls the panel toward the last played row, stores the count of
 * top medals and posts it with Quavetix.postScoreToLeaderBoard.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class Category : MonoBehaviour
{
    public GameObject CtgPrefab;
    List<GameObject> Cats;
    int MedalCount;
    public static GameObject catToOpen;
    public UIAtlas cat;
    public UIAtlas menu;
    public static int CatNumber = 1;
    public static bool payed;
    public static bool Open;
    public static int Price;//15=max

    void Start()
    {
        payed = false;
        Cats = new List<GameObject>();
        // Game.fog is looked up here so that CatButton and the other handlers can show or hide the
        // overlay.
        Game.fog = GameObject.Find("fog").GetComponent<UISprite>();
        GenerateCategories();
        Game.SlideMenuOn = false;
        Game.WordToReplay = -1;
    }

    void GenerateCategories()
    {
        int LP = PlayerPrefs.GetInt("LastPlayed");
        int LastPlayed = 1;
        int ctgCount = 1;
        int ctgH = 0;
        TweenScale img = null;
        int catNumb = 1;
        int CatSize;
        int CatDone;
        string CatName;
        GameObject CatButtonToOpen = null;
        GameObject ScrollPanel = GameObject.Find("ScrollPanel");
        GameObject Lock = GameObject.Find("Lock");
        // Only the first asset is loaded unconditionally. The loop stops when a load returns null.
        TextAsset textAssets = (TextAsset)Resources.Load(catNumb.ToString(), typeof(TextAsset));

        while (textAssets != null)
        {
            // The asset is parsed when the category has progress, has been opened, or has no
            // cached name. Otherwise the name and size come from the PlayerPrefs cache.
            if (PlayerPrefs.GetInt("CatNumber" + catNumb + "Done") > 0 || PlayerPrefs.HasKey("CatNumber" + catNumb + "Opened") || !PlayerPrefs.HasKey("CatNumber" + catNumb + "Name"))
            {
                // Each brace block of five or more characters is one entry. The first block holds
                // the category name as its first quoted string of two or more characters, and the
                // rest count as words, so a header plus 12 blocks gives CatSize 12.
                Regex regex = new Regex(@"(?<={)([^}]{5,})(?=})");
                MatchCollection matches = regex.Matches(textAssets.text);
                Regex regex2 = new Regex(@"(?<="")([^""]{2,})(?="")");
                CatName = regex2.Matches(matches[0].Value)[0].Value;
                CatSize = matches.Count - 1;
                PlayerPrefs.SetString("CatNumber" + catNumb + "Name", CatName);
                PlayerPrefs.SetInt("CatNumber" + catNumb + "Size", CatSize);
            }
            else
            {
                CatName = PlayerPrefs.GetString("CatNumber" + catNumb + "Name");
                CatSize = PlayerPrefs.GetInt("CatNumber" + catNumb + "Size");
            }

            if (!PlayerPrefs.HasKey("CatNumber" + catNumb + "Done"))
            {
                CatDone = 0;
                PlayerPrefs.SetInt("CatNumber" + catNumb + "Done", CatDone);
            }
            else
            {
                CatDone = PlayerPrefs.GetInt("CatNumber" + catNumb + "Done");
            }

            // ctgH counts tiles in the current row, and every third tile starts a new row.
            // Categories 1 and 2 sit on row 1, 3 and 4 on row 2, and 5 and 6 on row 3.
            if (ctgH == 2)
            {
                ctgCount++;
                ctgH = 0;
            }
            if (LP == catNumb)
            {
                // Turns the last played category's row into a scroll step. Category 7 is on row 4,
                // which gives 2.
                LastPlayed = ctgCount - 2;
            }
            ctgH++;

            GameObject newCtg = Instantiate(CtgPrefab);
            Cats.Add(newCtg);
            newCtg.name = "Cat" + catNumb;
            newCtg.transform.parent = ScrollPanel.transform;
            // x follows catNumb % 4: remainders 1 and 0 go left at 0, and 2 and 3 go right at 180,
            // so the path zigzags. y grows by 190 per row, with row 1 at 220 and row 2 at 410.
            newCtg.transform.localPosition = new Vector3(catNumb % 4 == 1 ? 0 : (catNumb % 4 == 2 ? 180 : (catNumb % 4 == 3 ? 180 : 0)), ctgCount * 190 + 30, 0.35f);
            newCtg.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
            // Lets drags on the tile scroll the panel.
            UIDragScrollView dragScrollView = newCtg.AddComponent<UIDragScrollView>();
            dragScrollView.scrollView = ScrollPanel.GetComponent<UIScrollView>();
            CatButton catButton = newCtg.GetComponent<CatButton>();
            catButton.CatNumber = catNumb;
            catButton.Lock = Lock;
            // Category 1 is always open. Among the rest, only the first one not marked Opened
            // becomes purchasable, and later unopened ones stay locked.
            if (PlayerPrefs.HasKey("CatNumber" + catNumb + "Opened") || catNumb == 1)
                catButton.Closed = false;
            else if (CatButtonToOpen == null)
            {
                CatButtonToOpen = newCtg;
                catToOpen = CatButtonToOpen;
                catButton.CanBuy = true;
                catButton.ToBuy(CatSize);
            }

            bool done = (float)CatDone / CatSize >= 1;
            // The connectors trace the zigzag. The horizontal one stays only on left tiles
            // (remainders 1 and 0), and the vertical one only on remainders 2 and 0.
            if (catNumb % 4 == 2 || catNumb % 4 == 3)
            {
                catButton.ConnHor.SetActive(false);
            }
            if (catNumb == 1)
            {
                catButton.ConnVer.SetActive(false);
            }
            else if (catNumb % 4 == 1 || catNumb % 4 == 3)
            {
                catButton.ConnVer.SetActive(false);
            }
            catButton.LabelName.text = CatName.ToLower();
            if (!catButton.CanBuy)
            {
                catButton.Image.spriteName = !catButton.Closed ? catNumb.ToString() : "zamok";
                catButton.Image.MakePixelPerfect();
                catButton.Image.transform.localScale = new Vector3(0.85f, 0.85f);

                // img remembers the first non-purchasable unfinished tile, so only that tile gets
                // its scale tween enabled.
                if (!done && img == null)
                {
                    img = catButton.Image.GetComponent<TweenScale>();
                    img.enabled = true;
                }
            }
            if (!catButton.Closed)
            {
                if (done)
                {
                    catButton.LabelDone.text = "ПРОЙДЕНО";
                }
                else
                {
                    // The percentage is truncated, so 7 of 12 shows 58%.
                    catButton.LabelDone.text = (int)(((float)CatDone / CatSize) * 100) + "%";
                }
                catButton.Lenta.spriteName = done ? "lenta kor" : "lenta_zel";

                if (done)
                {
                    catButton.Medal.enabled = done;

                    // Stored medal level 2 shows the silver sprite and level 3 the gold one. Other
                    // values keep the prefab's sprite, and only level 3 counts toward MedalCount.
                    if (PlayerPrefs.GetInt("CatNumberMedal" + catNumb) > 1)
                        catButton.Medal.spriteName = PlayerPrefs.GetInt("CatNumberMedal" + catNumb) == 2 ? "serebro" : "medal";

                    if (PlayerPrefs.GetInt("CatNumberMedal" + catNumb) == 3)
                        MedalCount++;
                }
                catButton.Progress.fillAmount = (float)CatDone / CatSize;
            }

            catNumb++;

            // Tests the next number the same way as above. When its values are cached, no load is
            // made and the previous asset keeps the loop running. The loop therefore ends only at
            // a number whose load is attempted and finds no resource.
            if (PlayerPrefs.GetInt("CatNumber" + catNumb + "Done") > 0 || PlayerPrefs.HasKey("CatNumber" + catNumb + "Opened") || !PlayerPrefs.HasKey("CatNumber" + catNumb + "Name"))
                textAssets = (TextAsset)Resources.Load(catNumb.ToString(), typeof(TextAsset));
        }

        if (LP > 4)
        {
            // Panel position and clip offset move by the same 194 per row in opposite directions,
            // which keeps the clip region over the content. LastPlayed 2 gives y -798 and offset
            // 1048.
            ScrollPanel.transform.localPosition = new Vector3(-88, -410 - (194 * LastPlayed), 0);
            ScrollPanel.GetComponent<UIPanel>().clipOffset = new Vector2(0, 660 + (194 * LastPlayed));
        }
        else if (!PlayerPrefs.HasKey("LastPlayed") || LP <= 4)
        {
            // With no last played category or one of the first four, the map opens at its top
            // position.
            ScrollPanel.transform.localPosition = new Vector3(-88, -410, 0);
            ScrollPanel.GetComponent<UIPanel>().clipOffset = new Vector2(0, 660);
        }
        /*убирание коннекторов у последней категории*/
        CatButton lastCat = Cats[Cats.Count - 1].GetComponent<CatButton>();
        // The last tile has nothing after it, so both of its connectors are hidden whatever its
        // column.
        lastCat.ConnHor.SetActive(false);
        lastCat.ConnVer.SetActive(false);
        PlayerPrefs.SetInt("MedalCount", MedalCount);
        Quavetix.postScoreToLeaderBoard(MedalCount, "YOUR_LEADERBOARD_ID");
    }
}
