/*
 * Runs the automatic board logic for a tile-matching grid on every physics step. All shared state
 * lives in static fields of Game and Tile. FixedUpdate counts down a local timer and refills gaps
 * when removal flags are set. It also triggers combo feedback, and while Game.finishTime is
 * negative it runs match deletion, the level-end and fail checks, reshuffling and hints, in that
 * order. Deletion marks tiles in Game.TileToDestroy and starts their destroy tweens. DownRow,
 * DownColumn or DownAllColumns then shift the survivors down in Game.Field and drop new tiles,
 * taken from a pool by GetTile, in from above. Setting Game.finishTime to a positive value pauses
 * the deletion and level-end branch until it is negative again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Field indexing is Game.Field[row, column], with row 0 at the top. A tile's FieldX is its row and
/// FieldY its column, and Game.FieldPositions holds each cell's resting local position.
/// </summary>
public class TileManager : Tile
{
    /// <summary>
    /// Extra destroy-tween delay added for each successive tile in one match, so a three-tile match
    /// starts its destroy tweens at 0, 0.1 and 0.2 seconds.
    /// </summary>
    public static float startDelay = 0.1f;
    /// <summary>
    /// Gate for the deletion scan in DeleteMatches. DeleteMatches clears it once no automatic match
    /// is found, FixedUpdate re-arms it, and GameOwer only runs its completion branch while it is
    /// false.
    /// </summary>
    public static bool check = true;
    /// <summary>
    /// Countdown for re-arming check. It is shared by all instances because it is static.
    /// </summary>
    private static float timer = 1;

    private void FixedUpdate()
    {
        // Decremented before the null and tutorial guards, so the countdown keeps running while
        // there is no field or a tutorial is active.
        timer -= Time.deltaTime;
        if (Game.Field == null)
        {
            return;
        }
        if (Game.Tutorialing)
        {
            return;
        }
        // Re-arms the scan only while finishTime lies strictly between -1 and 0. Resetting to 0.5
        // limits re-arming to at most once per half second: with timer at -0.02 and finishTime at
        // -0.4, check becomes true and the next re-arm needs another 0.5 seconds to elapse.
        if (timer < 0 && Game.finishTime < 0 && Game.finishTime > -1)
        {
            check = true;
            timer = 0.5f;
        }

        // DownAllColumns clears both of these flags first, so one set flag causes exactly one
        // refill.
        if (Tile.CanRemoveGivenLetter || Game.RemovedCross)
        {
            DownAllColumns();
        }
        // Called on every step because Combo checks finishTime < -0.1 itself.
        Combo();

        // DeleteMatches must come before GameOwer, because GameOwer needs check to be false, and
        // only DeleteMatches clears it once the board has no automatic match.
        if (Game.finishTime < 0)
        {
            DeleteMatches();
            GameOwer();
            Reshuffle();
            Tips();
        }
    }

    /// <summary>
    /// Rebuilds the board when no move can make a match. Game.noStepsDelay must be negative and
    /// Game.CheckPotentialCombs must report no potential combination.
    /// </summary>
    private void Reshuffle()
    {
        if (Game.noStepsDelay < 0 && !Game.CheckPotentialCombs())
        {
            // finishTime = 2.6 blocks the deletion branch of FixedUpdate while the reshuffle
            // plays. noStepsDelay = 5 stops this from firing again straight away, and pending
            // destroys are discarded so no old tile is removed from the new layout.
            Game.timer += 4.6f;
            Game.ShowHideLocks(true);
            Game.finishTime = 2.6f;
            Game.MainGame.GetComponent<Game>().InvokeReshuffle();
            Game.noStepsDelay = 5;
            Game.GetGamObject("ReshuffleSmile").GetComponent<TweenScale>().PlayForward();
            Invoke("reshuffleSmileFinished", 1);
            Game.TileToDestroy.Clear();
            // Only boards of size 5 grant two extra steps, and the label is refreshed to the new
            // count.
            if (Game.FieldSize == 5)
            {
                Game.StepsLeft += 2;
                Game.GetGamObject("StepsLeftLabel").GetComponent<UILabel>().text = Game.StepsLeft.ToString();
            }
        }
    }


    /// <summary>
    /// Shows a hint only when the fog overlay is hidden and Game.tipDelay is negative. It picks one
    /// random group from Game.TilesTips (Random.Range with ints excludes the upper bound) and
    /// restarts the alpha tween on each tile of that group, then waits 3 more before the next hint.
    /// </summary>
    private void Tips()
    {
        if (!Game.fog.GetComponent<UISprite>().enabled && Game.tipDelay < 0)
        {
            foreach (Tile t in Game.TilesTips[UnityEngine.Random.Range(0, Game.TilesTips.Count)])
            {
                t.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                t.gameObject.GetComponent<TweenAlpha>().enabled = true;
            }
            Game.tipDelay = 3;
        }
    }

    /// <summary>
    /// Shows one of three feedback tiers for a combo of at least 10, but only when finishTime &lt;
    /// -0.1, so it cannot fire while a pause is already running. For example, a combo of 17 falls
    /// in the 15 to 19 tier and plays the second sound.
    /// </summary>
    private void Combo()
    {
        if (Game.combo >= 10 && Game.finishTime < -0.1f)
        {
            Game.Smile.GetComponent<UISprite>().enabled = true;
            if (Game.combo >= 10 && Game.combo < 15)
            {
                Game.Smile.GetComponent<UISprite>().spriteName = "super";
                Game.Smile.transform.localPosition = new Vector3(16.87f, 30, 0);
                if (Main.SoundSource)
                {
                    Main.SoundSource.SendMessage("PlaySmile1");
                }
            }
            else if (Game.combo >= 15 && Game.combo < 20)
            {
                Game.Smile.GetComponent<UISprite>().spriteName = "kruto";
                Game.Smile.transform.localPosition = new Vector3(0.5f, 30, 0);
                if (Main.SoundSource)
                {
                    Main.SoundSource.SendMessage("PlaySmile2");
                }
            }
            else if (Game.combo >= 20)
            {
                Game.Smile.transform.localPosition = new Vector3(0.5f, 30, 0);
                Game.Smile.GetComponent<UISprite>().spriteName = "megakruto";
                if (Main.SoundSource)
                {
                    Main.SoundSource.SendMessage("PlaySmile3");
                }
            }
            // MakePixelPerfect resizes the sprite to the newly chosen sprite name before the scale
            // tween plays.
            Game.Smile.GetComponent<UISprite>().MakePixelPerfect();
            Game.Smile.GetComponent<TweenScale>().PlayForward();
            // Resetting combo to 0 makes the feedback fire once per threshold crossing. finishTime
            // = 0.8 pauses deletion while the feedback shows, and Game.timer gets the same 0.8
            // added.
            Game.combo = 0;
            Invoke("comboFinished", 1);
            Game.finishTime = 0.8f;
            Game.timer += 0.8f;
        }
    }

    /// <summary>
    /// Runs only when finishTime is negative and check is set. It first lets DeleteAutoMatches
    /// remove one automatic match; because of short-circuiting that call happens only when the
    /// first two conditions hold. If nothing was removed, the method continues with bottom bonuses,
    /// pending bonus effects and the 5, 6 and 7 tile combination rewards.
    /// </summary>
    private void DeleteMatches()
    {
        if (Game.finishTime < 0 && check && !DeleteAutoMatches())
        {
            // A true result from RemoveBonusBottom returns before check is cleared, so the scan
            // runs again on the next step.
            if (Game.RemoveBonusBottom())
            {
                return;
            }
            // Cleared before the settle test, so an early return from the loop below still leaves
            // check false. Another scan then waits for FixedUpdate to re-arm it.
            check = false;
            for (int i = 0; i < Game.FieldSize; i++)
            {
                for (int j = 0; j < Game.FieldSize; j++)
                {
                    // A tile counts as still moving when one coordinate exactly equals its target
                    // and the other is more than 0.01 away from it. Any such tile postpones the
                    // bonus and reward handling.
                    if ((Game.Field[i, j].transform.localPosition.x == Game.FieldPositions[Game.Field[i, j].GetComponent<Tile>().FieldX, Game.Field[i, j].GetComponent<Tile>().FieldY].x && Mathf.Abs(Game.Field[i, j].transform.localPosition.y - Game.FieldPositions[Game.Field[i, j].GetComponent<Tile>().FieldX, Game.Field[i, j].GetComponent<Tile>().FieldY].y) > 0.01f) ||
                        (Game.Field[i, j].transform.localPosition.y == Game.FieldPositions[Game.Field[i, j].GetComponent<Tile>().FieldX, Game.Field[i, j].GetComponent<Tile>().FieldY].y && Mathf.Abs(Game.Field[i, j].transform.localPosition.x - Game.FieldPositions[Game.Field[i, j].GetComponent<Tile>().FieldX, Game.Field[i, j].GetComponent<Tile>().FieldY].x) > 0.01f))
                    {
                        return;
                    }
                }
            }

            // At most one queued bonus is applied per call, in this priority order, and each
            // application uses up one unit of its counter. The rest stay queued for later calls.
            if (Game.bonusRemoveGivenFlag > 0 && Game.finishTime < 0)
            {
                // Chooses the word letter with the highest Score, keeping the first one on ties.
                // For scores 2, 5, 5 the first letter scoring 5 is chosen. If no score is above 0,
                // maxIndex stays 0.
                int maxScore = 0;
                int maxIndex = 0;
                foreach (Tile t in Game.WordLetters)
                {
                    if (t.Score > maxScore)
                    {
                        maxScore = t.Score;
                        maxIndex = t.TileIndex;
                    }
                }
                Game.RemoveGivenLetter(maxIndex);
                DownAllColumns();
                Game.bonusRemoveGivenFlag--;
            }
            else if (Game.bonusRowCount > 0 && Game.finishTime < 0)
            {
                Game.RemoveRow(Game.dr1);
                Game.bonusRowCount--;
            }
            else if (Game.bonusCrossFlag > 0 && Game.finishTime < 0)
            {
                Game.RemoveCross(Game.dr1, Game.dc1);
                Game.bonusCrossFlag--;
            }
            else if (Game.bonusColumnCount > 0 && Game.finishTime < 0)
            {
                Game.RemoveColumn(Game.dc1);
                Game.bonusColumnCount--;
            }
            else if (Game.bonusRemoveDiagonalRightFlag > 0 && Game.finishTime < 0)
            {
                // The removal flag is set before the removal call, and the board is refilled at
                // once with DownAllColumns. The row, column, cross and blow-up branches do not
                // call it here.
                Game.RemovedDiagonal = true;
                Game.RemoveDiagonalRight(Game.FieldSize - 1, 0);
                DownAllColumns();
                Game.bonusRemoveDiagonalRightFlag--;
            }
            else if (Game.bonusRemoveDiagonalLeftFlag > 0 && Game.finishTime < 0)
            {
                Game.RemovedDiagonal = true;
                Game.RemoveDiagonalLeft(Game.FieldSize - 1, Game.FieldSize - 1);
                DownAllColumns();
                Game.bonusRemoveDiagonalLeftFlag--;
            }
            else if (Game.bonusRemoveDiagonalFlag > 0 && Game.finishTime < 0)
            {
                Game.RemovedBothDiagonals = true;
                Game.RemoveDiagonal(Game.FieldSize - 1, Game.FieldSize - 1, Game.FieldSize - 1, 0);
                DownAllColumns();
                Game.bonusRemoveDiagonalFlag--;
            }
            else if (Game.bonusBlowUpCount > 0 && Game.finishTime < 0)
            {
                Game.BlowUp(Game.dr1, Game.dc1, 2);
                Game.bonusBlowUpCount--;
            }
            // Game.TilesCombinatedCount is incremented once per removed tile in combinations of
            // five or more. A count of 5 clears the start tile's row or column, 6 clears a cross
            // through it, and 7 queues one given-letter removal.
            Transform mainPanel = Game.GetGamObject("MainPanel").transform;
            if (Game.TilesCombinatedCount == 5)
            {
                // For a horizontal move, the row is removed and two arrows are rotated ±90 degrees
                // with horizontal offsets of ±400. For a vertical move, the column is removed and
                // the arrows are rotated 0 and 180 degrees with vertical offsets of ±700.
                if (Tile.HorizontalMove)
                {
                    Game.RemoveRow(Tile.startTileX);
                    Arrow(mainPanel, Game.Field[Tile.startTileX, Tile.startTileY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0, 0, 90), 0.8f, -400, 0);
                    Arrow(mainPanel, Game.Field[Tile.startTileX, Tile.startTileY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0, 0, -90), 0.8f, 400, 0);
                    Game.TilesCombinatedCount = 0;
                }
                else
                {
                    Game.RemoveColumn(Tile.startTileY);
                    Arrow(mainPanel, Game.Field[Tile.startTileX, Tile.startTileY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0, 0, 0), 0.8f, 0, 700);
                    Arrow(mainPanel, Game.Field[Tile.startTileX, Tile.startTileY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0, 0, 180), 0.8f, 0, -700);
                }
                Game.TilesCombinatedCount = 0;
                Game.TilesCombinated.Clear();
            }
            else if (Game.TilesCombinatedCount == 6 && Game.finishTime < 0)
            {
                Game.RemoveCross(Tile.startTileX, Tile.startTileY);
                Arrow(mainPanel, Game.Field[Tile.startTileX, Tile.startTileY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0, 0, 90), 0.8f, -400, 0);
                Arrow(mainPanel, Game.Field[Tile.startTileX, Tile.startTileY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0, 0, -90), 0.8f, 400, 0);
                Arrow(mainPanel, Game.Field[Tile.startTileX, Tile.startTileY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0, 0, 0), 0.8f, 0, 700);
                Arrow(mainPanel, Game.Field[Tile.startTileX, Tile.startTileY].transform.position, new Vector3(0.4f, 0.4f, 0f), new Vector3(0, 0, 180), 0.8f, 0, -700);
                Game.TilesCombinatedCount = 0;
            }
            else if (Game.TilesCombinatedCount == 7 && Game.finishTime < 0)
            {
                Game.bonusRemoveGivenFlag++;
                Game.TilesCombinatedCount = 0;
            }
        }
    }

    /// <summary>
    /// Handles the end of a level in two separate checks. The first check needs finishTime in (-1,
    /// -0.3), check cleared, Game.GameOver() true and IsPlaying set. It then awards stars, saves
    /// progress and money, unlocks the next category or shows the completion panel, and may show an
    /// ad. The second check shows the fail panel once the steps run out.
    /// </summary>
    private void GameOwer()
    {
        if (Game.finishTime > -1 && Game.finishTime < -0.3f && !check && Game.GameOver() && Game.IsPlaying)
        {

            // Because && binds tighter than ||, this reads as: fog hidden, or fog shown while the
            // FailComplete panel sits below y = 500.
            if (!Game.fog.GetComponent<UISprite>().enabled || Game.fog.GetComponent<UISprite>().enabled && Game.GetGamObject("FailComplete").transform.localPosition.y < 500)
            {
                // Clearing IsPlaying makes this completion branch run only once per level.
                Game.IsPlaying = false;
                // With 15 or more steps left, 3 stars are written unconditionally. With 8 to 14
                // steps, 2 stars are written only if the stored rating is below 3 or missing, so a
                // better earlier result is kept. Fewer than 8 steps writes no rating and hides the
                // three hand objects.
                if (Game.StepsLeft >= 15)
                {
                    Game.GetGamObject("Stars").GetComponent<UISprite>().spriteName = "zvezdi 3";
                    // The per-level rating key is the string stored under "CatNumber{n}Name"
                    // followed by a level number. That number is Done + 1 on a fresh play or
                    // WordToReplay on a replay. For example, with CatNumber 2, Done 4 and
                    // WordToReplay -1, the string stored under "CatNumber2Name" gets "5" appended.
                    PlayerPrefs.SetInt(PlayerPrefs.GetString("CatNumber" + Game.CatNumber + "Name") + (Game.WordToReplay == -1 ? PlayerPrefs.GetInt("CatNumber" + Game.CatNumber + "Done") + 1 : Game.WordToReplay).ToString(), 3);
                    Game.GetGamObject("RightHandKruto").transform.localScale = new Vector3(0, 0);
                    Game.GetGamObject("LeftHandSuper").transform.localScale = new Vector3(0, 0);
                }
                else if (Game.StepsLeft >= 8 && Game.StepsLeft < 15)
                {
                    Game.GetGamObject("Stars").GetComponent<UISprite>().spriteName = "zvezdi 2";
                    if (PlayerPrefs.GetInt(PlayerPrefs.GetString("CatNumber" + Game.CatNumber + "Name") + (Game.WordToReplay == -1 ? PlayerPrefs.GetInt("CatNumber" + Game.CatNumber + "Done") + 1 : Game.WordToReplay).ToString()) < 3 ||
                        !PlayerPrefs.HasKey(PlayerPrefs.GetString("CatNumber" + Game.CatNumber + "Name") + (Game.WordToReplay == -1 ? PlayerPrefs.GetInt("CatNumber" + Game.CatNumber + "Done") + 1 : Game.WordToReplay).ToString()))
                    {
                        PlayerPrefs.SetInt(PlayerPrefs.GetString("CatNumber" + Game.CatNumber + "Name") + (Game.WordToReplay == -1 ? PlayerPrefs.GetInt("CatNumber" + Game.CatNumber + "Done") + 1 : Game.WordToReplay).ToString(), 2);
                    }
                    Game.GetGamObject("RightHandSuper").transform.localScale = new Vector3(0, 0);
                    Game.GetGamObject("LeftHandMega").transform.localScale = new Vector3(0, 0);
                }
                else
                {
                    Game.GetGamObject("RightHandKruto").transform.localScale = new Vector3(0, 0);
                    Game.GetGamObject("LeftHandSuper").transform.localScale = new Vector3(0, 0);
                    Game.GetGamObject("LeftHandMega").transform.localScale = new Vector3(0, 0);
                }
                if (Game.WordLetters.Length > 0)
                {
                    // Only the first word letter's Score is reset to 1, and only when the word has
                    // letters.
                    Game.WordLetters[0].GetComponent<Tile>().Score = 1;
                }

                // A fresh play (WordToReplay == -1) advances progress. Done grows by one but never
                // above the category Size, and Level always grows by one.
                if (Game.WordToReplay == -1)
                {
                    if (PlayerPrefs.GetInt("CatNumber" + Game.CatNumber + "Done") < PlayerPrefs.GetInt("CatNumber" + Game.CatNumber + "Size"))
                    {
                        PlayerPrefs.SetInt("CatNumber" + Game.CatNumber + "Done", PlayerPrefs.GetInt("CatNumber" + Game.CatNumber + "Done") + 1);
                    }

                    PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);

                    // This runs whenever Done has reached Size after the step above. It adds 1 to
                    // the stored completed-category total and checks the achievements at 1, 10 and
                    // 50.
                    if (PlayerPrefs.GetInt("CatNumber" + Game.CatNumber + "Done") >= PlayerPrefs.GetInt("CatNumber" + Game.CatNumber + "Size"))
                    {
                        Game.SetTotalCount("TotalCat100", 1);
                        Game.CheckAchievement("TotalCat100", "TotalCat100_1", 1, "ACHIEVEMENT_ID_TOTALCAT100_1");
                        Game.CheckAchievement("TotalCat100", "TotalCat100_10", 10, "ACHIEVEMENT_ID_TOTALCAT100_10");
                        Game.CheckAchievement("TotalCat100", "TotalCat100_50", 50, "ACHIEVEMENT_ID_TOTALCAT100_50");
                    }
                }
                else
                {
                    Game.GetGamObject("CompleteStarLabel").GetComponent<UILabel>().text = "+0";
                }

                // Money grows by the remaining steps, plus 10 on a fresh play. The coin label
                // shows only the 10 or 0 part.
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + Game.StepsLeft + (Game.WordToReplay == -1 ? 10 : 0));
                Quavetix.postScoreToLeaderBoard(PlayerPrefs.GetInt("Level"), "LEADERBOARD_ID_LEVEL");
                Game.GetGamObject("CompleteCoinLabel").GetComponent<UILabel>().text = "+" + (Game.WordToReplay == -1 ? 10 : 0).ToString();
                Game.fog.GetComponent<UISprite>().enabled = true;

                // Unlocks the next category once. The current category must be full, the next
                // category's Done key must exist, and its Opened key must be absent. Writing
                // Opened below makes later completions take the else branch.
                if (PlayerPrefs.GetInt("CatNumber" + Game.CatNumber + "Done") >= PlayerPrefs.GetInt("CatNumber" + Game.CatNumber + "Size") &&
                    PlayerPrefs.HasKey("CatNumber" + (Game.CatNumber + 1) + "Done") && !PlayerPrefs.HasKey("CatNumber" + (Game.CatNumber + 1) + "Opened")
                    )
                {
                    Game.SetTotalCount("TotalCat", 1);
                    Game.CheckAchievement("TotalCat", "TotalCat_1", 1, "ACHIEVEMENT_ID_TOTALCAT_1");
                    Game.CheckAchievement("TotalCat", "TotalCat_10", 10, "ACHIEVEMENT_ID_TOTALCAT_10");
                    Game.CheckAchievement("TotalCat", "TotalCat_50", 50, "ACHIEVEMENT_ID_TOTALCAT_50");
                    Game.AddRandomBonus();
                    Game.GetGamObject("CatOpened").GetComponent<TweenPosition>().enabled = true;
                    // EventDelegate.Add registers onCatFallen to run when the CatOpened position
                    // tween finishes.
                    EventDelegate.Add(Game.GetGamObject("CatOpened").GetComponent<TweenPosition>().onFinished, onCatFallen);
                    Game.GetGamObject("CatOpenedNameLabel").GetComponent<UILabel>().text = PlayerPrefs.GetString("CatNumber" + (Game.CatNumber + 1) + "Name");
                    Game.GetGamObject("CatOpenedImage").GetComponent<UISprite>().spriteName = (Game.CatNumber + 1).ToString();
                    PlayerPrefs.SetInt("CatNumber" + (Game.CatNumber + 1) + "Opened", 1);
                }
                else
                {
                    Game.GetGamObject("LvlComplete").GetComponent<TweenPosition>().enabled = true;
                    Game.MainGame.GetComponent<Game>().InvokeLvlCompleteFallen();
                }

                // Shows an interstitial on every other completion: counter values 0, 2, 4 show it
                // and 1, 3 skip it.
                if ((Game.AdmobInterstitialCounter % 2) == 0)
                {
                    Game.admob.ShowInterstitial();
                }
                Game.AdmobInterstitialCounter++;
                return;
            }
        }
        // The fail path is separate from the completion block and is also reached when that
        // block's conditions do not hold. Enabling the fog makes it fire only once, because the
        // condition requires the fog to be hidden.
        if (Game.StepsLeft == 0 && Game.finishTime < -0.8f && !Game.fog.GetComponent<UISprite>().enabled)
        {
            if (Main.SoundSource)
            {
                Main.SoundSource.SendMessage("PlayFail");
            }
            Game.fog.GetComponent<UISprite>().enabled = true;
            TweenPosition t = Game.GetGamObject("FailComplete").GetComponent<TweenPosition>();
            // ResetToBeginning rewinds the panel tween so it plays from its start position again.
            t.ResetToBeginning();
            Game.GetGamObject("CoinCountFailLabel").GetComponent<UILabel>().text = PlayerPrefs.GetInt("Money").ToString();
            Game.GetGamObject("FailComplete").GetComponent<TweenPosition>().enabled = true;
        }
    }

    /// <summary>
    /// Destroys a square of side 2 × BlewUpPower + 1 centred on (BlewUpRow, BlewUpColumn), clipped
    /// to the board. Each column is handled bottom-up and then refilled with DownColumn.
    /// </summary>
    private void BlowUp()
    {
        int skippedColumnTiles = 0;
        for (int i = Game.BlewUpColumn - Game.BlewUpPower; i <= Game.BlewUpColumn + Game.BlewUpPower; i++)
        {
            // Reset for each column because clipping is counted per column.
            skippedColumnTiles = 0;
            if (i < 0 || i > Game.FieldSize - 1)
            {
                continue;
            }
            for (int j = Game.BlewUpRow + Game.BlewUpPower; j >= Game.BlewUpRow - Game.BlewUpPower; j--)
            {
                // Rows outside the board are counted so the DownColumn call below receives only
                // the rows that were actually destroyed.
                if (j < 0 || j > Game.FieldSize - 1)
                {
                    skippedColumnTiles++;
                    continue;
                }
                Game.TileToDestroy.Add(Game.Field[j, i].gameObject);
                // A fire effect is placed over the tile and destroyed after 0.2 seconds.
                GameObject fire = (GameObject)Instantiate(Game.FirePrefab, new Vector3(0, 0), Quaternion.identity);
                fire.transform.parent = Game.GetGamObject("MainPanel").transform;
                fire.transform.localScale = new Vector3(0.9f, 0.9f, 0f);
                fire.transform.position = Game.Field[j, i].transform.position;
                Destroy(fire, 0.2f);
                bool onTop = false;
                // onTop is true when the matching word letter's Score is 0 or less, and false when
                // no word letter matches.
                foreach (Tile t in Game.WordLetters)
                {
                    if (t.TileIndex == Game.Field[j, i].gameObject.GetComponent<Tile>().TileIndex)
                    {
                        onTop = t.Score <= 0;
                        break;
                    }
                }
                OnTweenDestroy(Game.Field[j, i], AnimTime, 0.4f, onTop);
            }
            // Example on a 5-row board with power 1 and row 4: row 5 is skipped once and rows 4
            // and 3 are destroyed, so DownColumn gets startRow 4 + 1 − 1 = 4 and height 3 − 1 = 2.
            DownColumn(Game.BlewUpRow + Game.BlewUpPower - skippedColumnTiles, i, (Game.BlewUpPower * 2) + 1 - skippedColumnTiles);
        }
        Game.BlewUp = false;
    }

    /// <summary>
    /// startRow is the lowest (largest-index) row of a removed block of height rows in one column.
    /// Tiles above the block drop by height, and height new tiles fill rows height − 1 down to 0.
    /// </summary>
    private void DownColumn(int startRow, int columnNumber, int height)
    {
        // Walking upwards means each tile is moved before the cell it came from is reused. Example
        // with startRow 4 and height 2: row 2 moves to 4, row 1 to 3 and row 0 to 2.
        for (int r = startRow - height; r >= 0; r--)
        {
            Game.Field[r, columnNumber].GetComponent<Tile>().FieldX = r + height;
            Game.Field[r, columnNumber].GetComponent<Tile>().FieldY = columnNumber;
            // The moving tile gets its new row in FieldX, tweens to its new cell over twice
            // Tile.AnimTime with a 0.4 second delay, and is stored at its new index. Its old cell
            // is overwritten later by a lower row or a new tile.
            OnTween(Game.Field[r, columnNumber], Game.Field[r, columnNumber].transform.localPosition, Game.FieldPositions[r + height, columnNumber], Tile.AnimTime * 2, Game.BlewUp || Game.RemovedCross || Game.RemovedRow || Game.RemovedColumn ? 0.4f : 0.4f, false, true);
            Game.Field[r + height, columnNumber] = Game.Field[r, columnNumber];
        }
        for (int i = height - 1; i >= 0; i--)
        {
            // The board's centring offset depends on whether the board size is odd or even. It is
            // stored in the shared Game.offset each time.
            if (Game.FieldSize % 2 == 1)
            {
                Game.offset = Game.GetCofOdd(Game.FieldSize) * Game.step;
            }
            else
            {
                Game.offset = Game.GetCofEven(Game.FieldSize) * (Game.step / 2);
            }
            GameObject t = GetTile();
            Tile tile = t.GetComponent<Tile>();
            // The new tile starts height steps above its target cell, so it falls into place
            // together with the shifted tiles.
            t.transform.localPosition = new Vector3(columnNumber * Game.step - Game.offset, i * Game.step * -1 + Game.offset + Game.step * height, 0);
            t.transform.localScale = new Vector3(1, 1, 1);
            // While the game is not over, a new tile becomes a random bonus tile with probability
            // 1 / GetBonusRandomRate. Otherwise it is a random letter index in [0, Word.Length).
            tile.TileIndex = !Game.GameOver() && UnityEngine.Random.Range(0, Game.MainGame.GetComponent<Game>().GetBonusRandomRate()) == 0 && Game.FieldSize != 0 ? Game.BonusTiles[UnityEngine.Random.Range(0, Game.BonusTiles.Count)] : UnityEngine.Random.Range(0, Game.Word.Length);
            tile.FieldX = i;
            tile.FieldY = columnNumber;
            tile.UpdateTile();
            OnTween(t, t.transform.localPosition, Game.FieldPositions[tile.FieldX, tile.FieldY], Tile.AnimTime * 2, Game.BlewUp || Game.RemovedCross || Game.RemovedRow || Game.RemovedColumn ? 0.4f : 0.4f, false, true);
            Game.Field[i, columnNumber] = t;
        }
    }

    /// <summary>
    /// Adds up the list; an empty list gives 0.
    /// </summary>
    private int GetArraySum(List<int> array)
    {
        int sum = 0;
        foreach (int i in array)
        {
            sum += i;
        }
        return sum;
    }

    /// <summary>
    /// Fills every gap in every column, where a gap is a null cell or a tile marked ToDestroy. The
    /// first pass records how far each run of surviving tiles must fall and how many new tiles each
    /// column needs. The second pass moves the runs and spawns the new tiles.
    /// </summary>
    private void DownAllColumns()
    {
        // Clearing these flags first is what makes the refill in FixedUpdate run once per flag
        // set.
        Game.RemovedCross = false;
        Tile.CanRemoveGivenLetter = false;
        // downRate[column] holds cumulative fall distances, one for each surviving run that has a
        // gap below it. freeRow[column] holds the total number of gaps in that column.
        List<List<int>> downRate = new List<List<int>>();
        List<int> freeRow = new List<int>();
        int nullCount = 0;
        int nullTotal = 0;
        for (int i = 0; i < Game.FieldSize; i++)
        {
            nullCount = 0;
            nullTotal = 0;
            downRate.Add(new List<int>());
            for (int j = Game.FieldSize - 1; j >= 0; j--)
            {
                if (Game.Field[j, i] == null || Game.Field[j, i].GetComponent<Tile>().ToDestroy)
                {
                    nullTotal++;
                    nullCount++;
                }
                else if (nullCount > 0)
                {
                    if (downRate[i].Count > 0)
                    {
                        // Each entry is the previous entry plus the gap just passed. Example
                        // column, from row 4 up to row 0: gap, tile, gap, gap, tile. This gives
                        // downRate [1, 3] and freeRow 3.
                        downRate[i].Add(downRate[i][downRate[i].Count - 1] + nullCount);
                    }
                    else
                    {
                        downRate[i].Add(nullCount);
                    }
                    nullCount = 0;
                }

                if (j == 0 && nullCount > 0)
                {
                    // Appends the sum of the entries so far plus the trailing gap count. This
                    // guarantees that any column with a gap gets at least one entry, so the second
                    // pass does not skip it.
                    downRate[i].Add(GetArraySum(downRate[i]) + nullCount);
                }
            }
            freeRow.Add(nullTotal);
        }
        bool empty = false;
        int addIndex = 0;
        for (int j = 0; j < Game.FieldSize; j++)
        {
            addIndex = -1;
            empty = false;
            // Walks each column bottom-up, and i == -1 acts as an extra step after row 0 that
            // spawns the new tiles.
            for (int i = Game.FieldSize - 1; i >= -1; i--)
            {
                if (i == -1)
                {
                    int freeCount = freeRow[j];
                    // Spawns freeCount tiles in rows freeCount − 1 down to 0. Each starts
                    // freeCount steps above its cell and falls to it, so in the example three
                    // tiles drop into rows 2, 1 and 0.
                    for (int k = freeCount - 1; k >= 0; k--)
                    {
                        if (Game.FieldSize % 2 == 1)
                        {
                            Game.offset = Game.GetCofOdd(Game.FieldSize) * Game.step;
                        }
                        else
                        {
                            Game.offset = Game.GetCofEven(Game.FieldSize) * (Game.step / 2);
                        }
                        GameObject newTile = GetTile();
                        newTile.transform.localPosition = new Vector3(j * Game.step - Game.offset, k * Game.step * -1 + Game.offset + Game.step * freeCount, 0.2f);
                        newTile.transform.localScale = new Vector3(1, 1, 1);
                        Tile t = newTile.GetComponent<Tile>();
                        t.TileIndex = !Game.GameOver() && UnityEngine.Random.Range(0, Game.MainGame.GetComponent<Game>().GetBonusRandomRate()) == 0 && Game.FieldSize != 0 ? Game.BonusTiles[UnityEngine.Random.Range(0, Game.BonusTiles.Count)] : UnityEngine.Random.Range(0, Game.Word.Length);
                        t.FieldX = k;
                        t.FieldY = j;
                        t.UpdateTile();
                        // Delay is 0.1 normally and 0.6 when Tile.bonusTileActivated is 1 or more.
                        OnTween(newTile, new Vector3(j * Game.step - Game.offset, k * Game.step * -1 + Game.offset + Game.step * freeCount, 0), new Vector3(j * Game.step - Game.offset, k * Game.step * -1 + Game.offset, 0), Tile.AnimTime * 2, Tile.bonusTileActivated < 1 ? 0.1f : 0.6f, false, true);
                        Game.Field[k, j] = newTile;
                    }
                }
                else
                {
                    // An empty downRate means the column has no gaps, so the whole column,
                    // including spawning, is skipped.
                    if (downRate[j].Count == 0)
                    {
                        break;
                    }
                    // addIndex advances when a gap has a surviving tile directly above it, so it
                    // selects the downRate entry for the run about to be moved. In the example it
                    // becomes 0 at row 4 and 1 at row 1.
                    if (i > 0)
                    {
                        if (Game.Field[i, j] == null || Game.Field[i, j].GetComponent<Tile>().ToDestroy)
                        {
                            if (Game.Field[i - 1, j] != null && !Game.Field[i - 1, j].GetComponent<Tile>().ToDestroy)
                            {
                                addIndex++;
                            }
                        }
                    }
                    // empty stays true once any gap below has been seen, so every later surviving
                    // tile is shifted.
                    if (Game.Field[i, j] == null || Game.Field[i, j].GetComponent<Tile>().ToDestroy)
                    {
                        empty = true;
                    }
                    else
                    {
                        if (empty)
                        {
                            // In the example, row 3 moves by downRate[0] = 1 to row 4 and row 0
                            // moves by downRate[1] = 3 to row 3. The old cells are overwritten by
                            // lower moves or by the spawning step.
                            Game.Field[i, j].GetComponent<Tile>().FieldX = i + downRate[j][addIndex];
                            Game.Field[i, j].GetComponent<Tile>().FieldY = j;
                            Game.Field[i + downRate[j][addIndex], j] = Game.Field[i, j];
                            OnTween(Game.Field[i, j], Game.Field[i, j].transform.localPosition, new Vector3(Game.Field[i, j].transform.localPosition.x, Game.Field[i, j].transform.localPosition.y - (Game.step * downRate[j][addIndex]), 0), Tile.AnimTime * 2, Tile.bonusTileActivated < 1 ? 0.1f : 0.6f, false, true);
                        }
                        else
                        {
                            empty = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns a tile ready for placement. It prefers a random tile from the Game.UsedTiles pool
    /// and reactivates it, and otherwise instantiates Game.pref. Callers still set TileIndex,
    /// FieldX and FieldY, call UpdateTile, tween the tile and store it in Game.Field.
    /// </summary>
    private GameObject GetTile()
    {
        GameObject t = null;
        if (Game.UsedTiles.Count > 0)
        {
            int random = UnityEngine.Random.Range(0, Game.UsedTiles.Count);
            t = Game.UsedTiles[random];
            Game.UsedTiles.RemoveAt(random);
            t.SetActive(true);
        }
        else
        {
            t = Instantiate(Game.pref);
        }
        // Reparenting and resetting the draw depths (sprite 2, label 3, bonus 6, cost 7) put a
        // reused tile back into the same layer order as a new one. The cost sprite starts hidden.
        t.transform.parent = Game.FieldPanel.transform;
        Tile tile = t.GetComponent<Tile>();
        tile._Sprite.enabled = true;
        tile._Sprite.depth = 2;
        tile._Sprite.ParentHasChanged();
        tile._Label.depth = 3;
        tile._Label.ParentHasChanged();
        tile._SpriteBonus.enabled = true;
        tile._SpriteBonus.depth = 6;
        tile._SpriteCost.enabled = false;
        tile._SpriteCost.depth = 7;
        return t;
    }

    /// <summary>
    /// Closes a one-row gap at startRow in each column listed in Game.TilesDownRate. Every tile
    /// above moves down one row, and one new tile per listed column enters row 0. The list is
    /// cleared at the end.
    /// </summary>
    private void DownRow(int startRow)
    {
        // Rows are walked bottom-up so each tile moves before the cell above it is copied over it.
        // Example with startRow 3 and columns [1, 2, 3]: rows 2, 1, 0 move to 3, 2, 1 and new
        // tiles fill row 0. With startRow 0 only the spawning step runs.
        for (int j = startRow - 1; j >= -1; j--)
        {
            for (int i = 0; i < Game.TilesDownRate.Count; i++)
            {
                if (j == -1)
                {
                    if (Game.FieldSize % 2 == 1)
                    {
                        Game.offset = Game.GetCofOdd(Game.FieldSize) * Game.step;
                    }
                    else
                    {
                        Game.offset = Game.GetCofEven(Game.FieldSize) * (Game.step / 2);
                    }
                    GameObject t = GetTile();
                    // (j + 1) is 0 here, so the new tile starts one step above row 0.
                    t.transform.localPosition = new Vector3(Game.TilesDownRate[i] * Game.step - Game.offset, (j + 1) * Game.step * -1 + Game.offset + Game.step, 0);
                    t.transform.localScale = new Vector3(1, 1, 1);
                    Tile tile = t.GetComponent<Tile>();
                    tile.TileIndex = !Game.GameOver() && UnityEngine.Random.Range(0, Game.MainGame.GetComponent<Game>().GetBonusRandomRate()) == 0 && Game.FieldSize != 0 ? Game.BonusTiles[UnityEngine.Random.Range(0, Game.BonusTiles.Count)] : UnityEngine.Random.Range(0, Game.Word.Length);
                    tile.FieldX = j + 1;
                    tile.FieldY = Game.TilesDownRate[i];
                    tile.wrongPosTimer = 0.4f;
                    tile.UpdateTile();
                    Game.Field[tile.FieldX, tile.FieldY] = t;
                    // Delay is 0.4 after a cross, row or column removal and 0.2 otherwise.
                    OnTween(t, new Vector3(Game.TilesDownRate[i] * Game.step - Game.offset, (j + 1) * Game.step * -1 + Game.offset + Game.step, 0), Game.FieldPositions[tile.FieldX, tile.FieldY], Tile.AnimTime * 2, Game.RemovedCross || Game.RemovedRow || Game.RemovedColumn ? 0.4f : 0.2f, false, true);
                }
                else
                {
                    if (Game.Field[j, Game.TilesDownRate[i]] == null)
                    {
                        return;
                    }
                    Game.Field[j, Game.TilesDownRate[i]].GetComponent<Tile>().FieldX = j + 1;
                    Game.Field[j, Game.TilesDownRate[i]].GetComponent<Tile>().FieldY = Game.TilesDownRate[i];
                    OnTween(Game.Field[j, Game.TilesDownRate[i]], Game.Field[j, Game.TilesDownRate[i]].transform.localPosition, Game.FieldPositions[j + 1, Game.TilesDownRate[i]], Tile.AnimTime * 2, Game.RemovedCross || Game.RemovedRow || Game.RemovedColumn ? 0.4f : 0.2f, false, true);
                    Game.Field[j + 1, Game.TilesDownRate[i]] = Game.Field[j, Game.TilesDownRate[i]];
                }
            }
        }
        Game.TilesDownRate.Clear();
    }

    /// <summary>
    /// Removes at most one automatic match per call and returns true if it removed something. It
    /// does nothing during a reshuffle or while Game.RemovedCross is set. The priority order is a
    /// pending blow-up, then a row and column intersection, then a row, then a column.
    /// </summary>
    private bool DeleteAutoMatches()
    {
        if (Game.reshuffleTime > 0)
        {
            return false;
        }
        if (Game.RemovedCross)
        {
            return false;
        }
        if (Game.BlewUp && Game.finishTime < 0)
        {
            BlowUp();
            return true;
        }

        if (DeleteAutoMatchesFive())
        {
            return true;
        }

        bool deleted = false;
        Game.TilesToDeleteRow.Clear();
        Game.TilesToDeleteColumn.Clear();
        // Rows are scanned only when Game.y2 is -1.
        if (Game.y2 == -1)
        {
            for (int i = 0; i < Game.FieldSize; i++)
            {
                // A pending x1, then x2, replaces the loop index once and is reset to -1. For
                // example, with x1 = 3 the scan jumps from row 0 to row 3 and continues from row
                // 4, so rows 0 to 2 are not scanned in this call.
                if (Game.x1 != -1)
                {
                    i = Game.x1;
                    Game.x1 = -1;
                }
                else if (Game.x2 != -1)
                {
                    i = Game.x2;
                    Game.x2 = -1;
                }
                // After a row removal every iteration checks Game.RemovedRowIndex instead of i.
                Game.CheckRow(Game.RemovedRow ? Game.RemovedRowIndex : i);
                if (Game.TilesToDeleteRow.Count > 0)
                {
                    if (Game.TilesToDeleteRow.Count > 3 && Game.RemovedRow)
                    {
                        Game.TilesCombinatedCount = 0;
                    }
                    // If any tile still has an enabled TweenPosition, the row match is left for a
                    // later call and false is returned.
                    for (int r = 0; r < Game.FieldSize; r++)
                    {
                        for (int c = 0; c < Game.FieldSize; c++)
                        {
                            if (Game.Field[r, c] != null && Game.Field[r, c].GetComponent<TweenPosition>() != null && Game.Field[r, c].GetComponent<TweenPosition>().enabled)
                            {
                                return false;
                            }
                        }
                    }
                    float delay = 0f;
                    Tile.arrowDown = false;
                    foreach (Tile t in Game.TilesToDeleteRow)
                    {
                        Game.TilesCombinated.Add(t);

                        // Only a five-tile row from a normal move counts towards
                        // TilesCombinatedCount, raising it by 5. That makes DeleteMatches clear a
                        // row or column.
                        if (Game.TilesToDeleteRow.Count == 5 && !Game.RemovedRow)
                        {
                            Game.TilesCombinatedCount++;
                        }
                        Game.TilesDownRate.Add(t.FieldY);
                        Game.TileToDestroy.Add(t.gameObject);
                        bool onTop = false;
                        foreach (Tile wordLetter in Game.WordLetters)
                        {
                            if (wordLetter.TileIndex == t.gameObject.GetComponent<Tile>().TileIndex)
                            {
                                onTop = wordLetter.Score <= 0;
                                break;
                            }
                        }
                        OnTweenDestroy(t.gameObject, Tile.AnimTime, delay, onTop);
                        delay += startDelay;
                    }	
                    // A four-tile match raises the cost of the first tile's letter.
                    if (Game.TilesToDeleteRow.Count == 4)
                    {
                        Game.IncreaseLetterCost(Game.TilesToDeleteRow[0].TileIndex);
                    }
                    // Only the row branch records columns in TilesDownRate, because DownRow shifts
                    // each of those columns by one.
                    DownRow(Game.RemovedRow ? Game.RemovedRowIndex : i);
                    deleted = true;
                    Game.RemovedRow = false;

                    break;
                }
            }
        }


        if (deleted)
        {
            return true;
        }

        // Columns are scanned like rows, with y1 and then y2 overriding the index once. Unlike
        // rows, this scan does not wait for running tweens.
        for (int i = 0; i < Game.FieldSize; i++)
        {
            if (Game.y1 != -1)
            {
                i = Game.y1;
                Game.y1 = -1;
            }
            else if (Game.y2 != -1)
            {
                i = Game.y2;
                Game.y2 = -1;
            }
            Game.CheckColumn(Game.RemovedColumn ? Game.RemovedColumnIndex : i);
            if (Game.TilesToDeleteColumn.Count > 0)
            {
                deleted = true;
                if (Game.TilesToDeleteColumn.Count > 3 && Game.RemovedColumn)
                {
                    Game.TilesCombinatedCount = 0;
                }
                // maxFieldX ends as the lowest row of the run, which DownColumn needs as its start
                // row. For example, a run in rows 1 to 3 gives startRow 3 and height 3: row 0
                // drops to row 3 and new tiles fill rows 2, 1 and 0.
                int maxFieldX = Game.TilesToDeleteColumn.Count > 0 ? Game.TilesToDeleteColumn[0].FieldX : -1;
                float delay = 0f;
                Tile.arrowDown = false;
                foreach (Tile t in Game.TilesToDeleteColumn)
                {
                    Game.TilesCombinated.Add(t);

                    if (Game.TilesToDeleteColumn.Count == 5 && !Game.RemovedColumn)
                    {
                        Game.TilesCombinatedCount++;
                    }
                    if (t.FieldX > maxFieldX)
                    {
                        maxFieldX = t.FieldX;
                    }
                    Game.TileToDestroy.Add(t.gameObject);
                    bool onTop = false;
                    foreach (Tile wordLetter in Game.WordLetters)
                    {
                        if (wordLetter.TileIndex == t.gameObject.GetComponent<Tile>().TileIndex)
                        {
                            onTop = wordLetter.Score <= 0;
                            break;
                        }
                    }
                    OnTweenDestroy(t.gameObject, Tile.AnimTime, delay, onTop);
                    delay += startDelay;
                }
                if (Game.TilesToDeleteColumn.Count == 4)
                {
                    Game.IncreaseLetterCost(Game.TilesToDeleteColumn[0].TileIndex);
                }
                if (Game.RemovedColumn)
                {
                    // After a column removal, the refill treats the whole column height from the
                    // bottom row up as the removed block.
                    DownColumn(Game.FieldSize - 1, Game.RemovedColumnIndex, Game.TilesToDeleteColumn.Count);
                }
                else
                {
                    DownColumn(maxFieldX, i, Game.TilesToDeleteColumn.Count);
                }
                Game.RemovedColumn = false;
                break;
            }
        }

        return deleted;
    }

    /// <summary>
    /// Requires at least three tiles already in Game.TilesToDeleteRow. It checks column y1, or
    /// RemovedColumnIndex after a cross removal, for a vertical match of three or more. The first
    /// tile that is the same object in both lists and is not an AnyCombo bonus becomes
    /// Game.CommonTile, and the method returns true.
    /// </summary>
    private bool CheckFiveTilesRow(int y1)
    {
        bool found = false;
        if (Game.TilesToDeleteRow.Count >= 3)
        {
            Game.CheckColumn(Game.RemovedCross ? Game.RemovedColumnIndex : y1);
            if (Game.TilesToDeleteColumn.Count >= 3)
            {
                for (int k = 0; k < Game.TilesToDeleteRow.Count; k++)
                {
                    for (int l = 0; l < Game.TilesToDeleteColumn.Count; l++)
                    {
                        if (Game.TilesToDeleteRow[k] == Game.TilesToDeleteColumn[l] && Game.TilesToDeleteRow[k].TileIndex != (int)BonusTile.AnyCombo)
                        {
                            found = true;
                            Game.CommonTile = Game.TilesToDeleteRow[k];
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
            }
        }
        return found;
    }

    /// <summary>
    /// Finds an L or T shape, meaning a row match and a column match sharing one tile, scanning
    /// rows from the bottom up. It destroys both lines, counting the shared tile once, refills the
    /// column with DownColumn and the row's other columns with DownRow, and stops after the first
    /// shape.
    /// </summary>
    private bool DeleteAutoMatchesFive()
    {
        Game.TilesToDeleteRow.Clear();
        Game.TilesToDeleteColumn.Clear();
        bool deleted = false;
        for (int i = Game.FieldSize - 1; i >= 0; i--)
        {
            Game.CheckRow(Game.RemovedCross ? Game.RemovedRowIndex : i);
            if (Game.TilesToDeleteRow.Count > 0)
            {
                foreach (Tile t in Game.TilesToDeleteRow)
                {
                    // Each row tile's column is tested in turn, and the first tile with an
                    // intersecting column match becomes CommonTile.
                    deleted = CheckFiveTilesRow(Game.RemovedCross ? Game.RemovedColumnIndex : t.FieldY);
                    if (!Game.RemovedCross && deleted)
                    {
                        Game.CommonTile = t;
                        break;
                    }
                }
                if (deleted)
                {
                    float delay = 0f;
                    // arrowDown is true for these shapes and false for plain row and column
                    // matches.
                    Tile.arrowDown = true;
                    foreach (Tile t in Game.TilesToDeleteRow)
                    {
                        // The shared tile is skipped among the row tiles and left out of
                        // TilesDownRate. It is destroyed with the column tiles, and its column is
                        // refilled by DownColumn instead of DownRow.
                        if (deleted && t == Game.CommonTile)
                        {
                            continue;
                        }
                        // Each destroyed tile adds one when the shape has five or more cells. For
                        // example, a three-tile row and a three-tile column sharing one tile add 2
                        // + 3 = 5, which makes DeleteMatches clear a row or column.
                        if (Game.TilesToDeleteColumn.Count + Game.TilesToDeleteRow.Count - 1 >= 5)
                        {
                            Game.TilesCombinatedCount++;
                        }
                        Game.TilesCombinated.Add(t);
                        Game.TilesDownRate.Add(t.FieldY);
                        Game.TileToDestroy.Add(t.gameObject);
                        bool onTop = false;
                        foreach (Tile wordLetter in Game.WordLetters)
                        {
                            if (wordLetter.TileIndex == t.gameObject.GetComponent<Tile>().TileIndex)
                            {
                                onTop = wordLetter.Score <= 0;
                                break;
                            }
                        }
                        OnTweenDestroy(t.gameObject, Tile.AnimTime, delay, onTop);
                        delay += startDelay;
                    }
                    // The column is collected again at the shared tile's column before its tiles
                    // are destroyed. The delay keeps accumulating, so the column tiles start their
                    // destroy tweens after the row tiles.
                    Game.CheckColumn(Game.RemovedCross ? Game.RemovedColumnIndex : Game.CommonTile.FieldY);
                    int maxFieldX = Game.TilesToDeleteColumn.Count > 0 ? Game.TilesToDeleteColumn[0].FieldX : -1;
                    foreach (Tile t in Game.TilesToDeleteColumn)
                    {
                        Game.TilesCombinated.Add(t);

                        if (Game.TilesToDeleteColumn.Count + Game.TilesToDeleteRow.Count - 1 >= 5)
                        {
                            Game.TilesCombinatedCount++;
                        }
                        if (t.FieldX > maxFieldX)
                        {
                            maxFieldX = t.FieldX;
                        }
                        Game.TileToDestroy.Add(t.gameObject);
                        bool onTop = false;
                        foreach (Tile wordLetter in Game.WordLetters)
                        {
                            if (wordLetter.TileIndex == t.gameObject.GetComponent<Tile>().TileIndex)
                            {
                                onTop = wordLetter.Score <= 0;
                                break;
                            }
                        }
                        OnTweenDestroy(t.gameObject, Tile.AnimTime, delay, onTop);
                        delay += startDelay;
                    }
                    if (Game.RemovedCross)
                    {
                        DownColumn(Game.FieldSize - 1, Game.RemovedColumnIndex, Game.TilesToDeleteColumn.Count);
                    }
                    else
                    {
                        // The column is refilled before the row, using the lowest row of the
                        // column run as startRow and the column match size as height.
                        DownColumn(maxFieldX, Game.CommonTile.FieldY, Game.TilesToDeleteColumn.Count);   
                    }
                    if (Game.TilesToDeleteRow.Count == 4)
                    {
                        Game.IncreaseLetterCost(Game.TilesToDeleteRow[0].TileIndex);
                    }
                    DownRow(Game.RemovedCross ? Game.RemovedColumnIndex : i);
                    Game.RemovedCross = false;
                    break;
                }
            }
        }
        return deleted;
    }
}
