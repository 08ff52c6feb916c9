/*
 * Handles releases on this object by closing the topmost active layer in priority order. The slide
 * menu comes first, then a tutorial step, then an active bonus, then a bonus panel still on
 * screen. It works only through Game's static state and its GetGamObject lookups.
 */
using UnityEngine;

public class Fog : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        if (Game.Tutorialing)
        {
            gameObject.GetComponent<Collider>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<Collider>().enabled = true;
        }
    }

    void OnPress(bool isDown)
    {
        if (!isDown)
        {
            if (Game.SlideMenuOn)
            {
                TweenPosition twMenu = Game.GetGamObject("SlideMenu").GetComponent<TweenPosition>();
                Game.fog.GetComponent<UISprite>().enabled = false;
                // The panel depths are set to fixed values 1 to 4 as the menu slides back.
                Game.GetGamObject("SlideMenuPanel").GetComponent<UIPanel>().depth = 1;
                Game.GetGamObject("BackPanel").GetComponent<UIPanel>().depth = 2;
                Game.GetGamObject("CoinLevelPanel").GetComponent<UIPanel>().depth = 3;
                Game.GetGamObject("ProgressPanel").GetComponent<UIPanel>().depth = 4;
                twMenu.PlayReverse();
                Game.SlideMenuOn = false;
                // SlideMenuOn was just cleared, so this always picks the options sprite.
                Game.GetGamObject("ButtonSlideMenuSprite").GetComponent<UISprite>().spriteName = !Game.SlideMenuOn ? "opcii" : "btn 1";
            }
            else if (Game.Tutorialing)
            {
                Game.TutorialStep++;
                Game.GetGamObject("Game").GetComponent<Game>().RunTutorial();
            }
            else if (Game.BonusActivated)
            {
                // The stored name is a button's name. Removing "Button" from it gives the name
                // passed to BonusActivate.
                Game.BonusActivate(Game.BonusActivatedName.Replace("Button", string.Empty), false);
            }
            else if (Game.GetGamObject("Bonus") != null)
            {
                // Acts only while the Bonus panel's x is below 450.
                if (Game.GetGamObject("Bonus").transform.localPosition.x < 450)
                {
                    Game.ShowBonus(Game.BonusActivatedName, false);
                }
            }
        }
    }
}
