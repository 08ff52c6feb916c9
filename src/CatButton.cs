/*
 * Drives one category tile on the category map. Category fills its fields and, for the single
 * purchasable tile, calls ToBuy, which prices the tile and moves the shared Lock sprite onto it.
 * On release, a press that barely moved acts by the tile's state. A finished category loads scene
 * 3. The purchasable one fills and slides in the OpenCat dialog with the price that ToBuy stored
 * in the static Category.Price. An opened but unfinished one loads scene 2. Progress comes from
 * PlayerPrefs keys built from the category number.
 */
using UnityEngine;

public class CatButton : MonoBehaviour
{
    public GameObject ConnHor;
    public GameObject ConnVer;
    public UILabel LabelName;
    public UILabel LabelDone;
    public UISprite Image;
    public UISprite Medal;
    public UISprite Lenta;
    public UISprite Progress;
    public bool CanBuy;
    public int CatNumber;
    /// <summary>
    /// Stays true unless Category marks the tile as opened. A closed tile that is not purchasable
    /// ignores taps.
    /// </summary>
    public bool Closed = true;
    Camera cam;
    Vector3 startPos;
    Vector3 endPos;
    public GameObject Lock;

	void Start () 
	{
        cam = Camera.main;
	}

    /// <summary>
    /// The price scales with how much of the previous category is left. CatSize 20 with 5 of 10
    /// previous words done gives 20 * 15 * 0.5 = 150, and a fully finished previous category gives
    /// 0. Because it reads CatNumber - 1, CatNumber must be set before this call.
    /// </summary>
    public void ToBuy(int CatSize)
    {
        Category.Price = (int)(CatSize * (15f * (1f - (float)PlayerPrefs.GetInt("CatNumber" + (CatNumber - 1) + "Done") / PlayerPrefs.GetInt("CatNumber" + (CatNumber - 1) + "Size"))));
        Image.enabled = false;
        // The single Lock object is reparented onto this tile, so it ends up on whichever tile
        // called ToBuy last.
        Lock.transform.parent = this.transform;
        Lock.transform.localScale = new Vector3(1, 1, 1);
        Lock.transform.localPosition = new Vector3(-5, 5, 1);
        Lock.GetComponent<UISprite>().enabled = true;
        Lock.GetComponentInChildren<UILabel>().enabled = true;
        Lock.GetComponentInChildren<UILabel>().text = Category.Price.ToString();
    }

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            // The world-space start point is compared on release to tell a tap from a scroll drag.
            startPos = cam.ScreenToWorldPoint(Input.mousePosition);
        }
        else
        {
            endPos = cam.ScreenToWorldPoint(Input.mousePosition);
            // Set on every release, drags included.
            Game.CatNumber = CatNumber;

            /*тап без перетаскивания*/
            if (Mathf.Abs(startPos.x - endPos.x) < 0.03f && Mathf.Abs(startPos.y - endPos.y) < 0.03f)
            {
                // Reached only when both axes moved less than 0.03 world units. Larger moves are
                // left to the scroll view.
                if (Main.SoundSource)
                    Main.SoundSource.SendMessage("PlayButton");
                /*открытая и пройденная категория*/
                if (PlayerPrefs.GetInt("CatNumber" + CatNumber + "Done") >= PlayerPrefs.GetInt("CatNumber" + CatNumber + "Size"))
                {
                    // Done at or above Size means the category is finished. Scene 3 then loads,
                    // with the number passed on through the Game and Words statics.
                    Debug.Log("Words CatNumber:" + CatNumber);
                    Game.CatNumber = CatNumber;
                    Words.CatNumber = CatNumber;
                    Application.LoadLevel(3);                    
                } 
                /*категория, доступная для покупки*/
                else if (CanBuy)
                {
                    // Only one tile per map build gets CanBuy, so the static Category.Price set by
                    // its ToBuy matches the price shown here.
                    GameObject.Find("CoinCountLabel").GetComponent<UILabel>().text = PlayerPrefs.GetInt("Money").ToString();
                    Category.Open = true;
                    GameObject.Find("OpenCatPriceLabel").GetComponent<UILabel>().text = Category.Price.ToString();
                    UISprite img = GameObject.Find("OpenCatImage").GetComponent<UISprite>();
                    img.atlas = GameObject.Find("Category").GetComponent<Category>().cat;
                    img.spriteName = "zamok";
                    img.type = UIBasicSprite.Type.Sliced;
                    img.MakePixelPerfect();
                    GameObject.Find("OpenCatImage").transform.localScale = new Vector3(0.9f, 0.9f);
                    GameObject.Find("OpenCatHeaderLabel").GetComponent<UILabel>().text = "Открыть категорию";
                    GameObject.Find("OpenCatLabel").GetComponent<UILabel>().text = "ОТКРЫТЬ ЗА";
                    GameObject.Find("OpenCatButton").GetComponent<UIButtonScale>().enabled = true;
                    GameObject.Find("OpenCatButton").transform.localScale = new Vector3(1*0.54f, 1*0.54f);
                    // Resetting before PlayForward replays the slide-in on every tap, even when
                    // the dialog was shown before.
                    GameObject.Find("OpenCat").GetComponent<TweenPosition>().ResetToBeginning();
                    GameObject.Find("OpenCat").GetComponent<TweenPosition>().PlayForward();
                    Game.fog.GetComponent<UISprite>().enabled = true;

                    // Records which category the dialog is for, alongside Category.Open.
                    Category.CatNumber = CatNumber;
                } 
                /*открытая и непройденная категория*/
                else if (!Closed)
                {
                    Application.LoadLevel(2);
                }
            }
        }
    }
}
