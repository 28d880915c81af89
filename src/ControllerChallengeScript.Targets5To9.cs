/*
 * Five coroutines each slide one fixed multi-cell shape over the board in objArray, whose indexes
 * run from 0 to 9 on both axes, and clear every placement whose cells are all non-zero. Each match
 * plays a sound, raises the shared countEat counter and flashes the matched blocks. It then
 * removes the blocks one by one, each sending a star effect to posStar that calls addScore on
 * arrival, and finally passes the count to UpdateScore. Cells holding 5, 7 or 9 are not dismantled
 * here; they are queued in listCombo2, listCombo3 or listCombo4. Every match zeroes its cells
 * before the scan moves on, so later placements in the same scan see the cleared board; after the
 * scan ChangeTarget runs if anything matched, and isCalculate is reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class ControllerChallengeScript : MonoBehaviour
{
    /// <summary>
    /// Tests a nine-cell T: five cells [j][i..i+4] plus a four-cell stem [j+1..j+4][i+2] under the
    /// bar's middle. With i and j from 0 to 5 the largest index reached is 9; for i=0, j=0 the
    /// cells are [0][0..4] and [1..4][2]. There are 36 placements, each tested once in order.
    /// </summary>
    private IEnumerator CheckBlock5()
    {
        // Records whether any placement matched during the whole scan, so ChangeTarget runs once
        // at the end rather than once per match.
        bool isChangeNewType = false;
        // The outer loop walks the second index and the inner loop the first, so all first-index
        // offsets are tried for one second-index offset before moving on.
        for(int i = 0; i <= 5; i++)
        {
            for(int j = 0; j <= 5; j++)
            {
                // An empty cell clears isEat but the loops keep going, so lstEat gathers only the
                // non-empty cells; it is used only when every cell was filled, and then it holds
                // all nine.
                bool isEat = true;
                List<List<int>> lstEat = new List<List<int>>();
                for(int c = i; c <= i + 4; c++)
                {
                    if (objArray[j][c] == 0)
                    {
                        isEat = false;
                    }
                    else lstEat.Add(new List<int> { j, c });
                }

                // The stem starts at j+1 because the bar already covers [j][i+2]; starting at j
                // would put that cell in lstEat twice.
                for(int e = j+1; e <= j + 4; e++)
                {
                    if (objArray[e][i + 2] == 0)
                    {
                        isEat = false;
                    }
                    else lstEat.Add(new List<int> { e, i + 2 });
                }
                if(isEat)
                {
                    // Announces the match: sound 0, countEat raised and shown through ShowCombo,
                    // and isContainEat set to true, which nothing in these coroutines sets back to
                    // false.
                    StaticScript.AddSound(0);
                    countEat++;
                    ShowCombo(countEat);
                    isContainEat = true;
                    isChangeNewType = true;
                    // leftright starts at 2 and flips sign before each star is launched, so the
                    // first star bends by -2, the second by +2, and so on.
                    int leftright = 2;
                    // First pass only marks the matched blocks: it enables the collider and the
                    // child's Animator, swaps the child sprite to listColor[7] and fires the
                    // "isEat" trigger. Nothing is removed yet.
                    for (int a = 0; a < lstEat.Count; a++)
                    {
                        int d1 = lstEat[a][0];
                        int d2 = lstEat[a][1];
                        objBlock[d1][d2].GetComponent<BoxCollider2D>().enabled = true;
                        objBlock[d1][d2].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                        objBlock[d1][d2].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                        objBlock[d1][d2].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                    }
                    // The coroutine resumes half a second later on a later frame, so the flash
                    // plays before any block is taken apart.
                    yield return new WaitForSeconds(0.5f);
                    // scoreAdd counts only cells handled by the default branch; special cells add
                    // nothing to the score passed to UpdateScore.
                    int scoreAdd = 0;
                    for (int a = 0; a < lstEat.Count; a++)
                    {
                        int d1 = lstEat[a][0];
                        int d2 = lstEat[a][1];
                        // The stored value picks the handling. 5, 7 and 9 are only queued by
                        // position in listCombo2, listCombo3 and listCombo4, keeping their
                        // GameObjects and colorArray entries; any other non-zero value is an
                        // ordinary block and is dismantled here.
                        switch (objArray[d1][d2])
                        {
                            case 5:
                                listCombo2.Add(new List<int> { d1, d2 });
                                break;
                            case 7:
                                listCombo3.Add(new List<int> { d1, d2 });
                                break;
                            case 9:
                                listCombo4.Add(new List<int> { d1, d2 });
                                break;
                            default:
                                // Children are walked from last to first because detaching a
                                // Refresh child removes it from the child list at once; walking
                                // backwards keeps the lower indexes pointing at the same children.
                                for (int m = objBlock[d1][d2].transform.childCount - 1; m >= 0; m--)
                                {
                                    // A child whose name contains "Refresh" is detached to world
                                    // space so it outlives the block's other children and flies to
                                    // txtChange for one second, calling addRefresh on this
                                    // GameObject. It is destroyed at 1.5 s, after that tween has
                                    // ended. Every other child is destroyed outright.
                                    if (objBlock[d1][d2].transform.GetChild(m).name.Contains("Refresh"))
                                    {
                                        GameObject objRefresh = objBlock[d1][d2].transform.GetChild(m).gameObject;
                                        objRefresh.transform.parent = null;
                                        iTween.MoveTo(objRefresh, iTween.Hash("x", txtChange.transform.position.x,
                                            "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", gameObject,
                                            "easetype", iTween.EaseType.easeOutQuad));
                                        Destroy(objRefresh, 1.5f);
                                    }
                                    else
                                        Destroy(objBlock[d1][d2].transform.GetChild(m).gameObject);

                                }
                                // The star is created at the block's position under objAllEffect
                                // at half scale. Its sprite and particle start color are both
                                // indexed by the cell's colorArray value, which is still intact
                                // here because it is set to -1 only a few lines later.
                                GameObject objEffect = Instantiate(objEffectStar, objBlock[d1][d2].transform.position, Quaternion.identity);
                                objEffect.transform.parent = objAllEffect.transform;
                                objEffect.transform.localScale = new Vector3(0.5f, 0.5f);
                                objEffect.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[d1][d2]];
                                var psef3 = objEffect.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                psef3.startColor = listColorEffect[colorArray[d1][d2]];
                                leftright *= -1;
                                // Three-point path: it starts at the star, ends at posStar with z
                                // set to 0, and its middle point is the midpoint shifted along x
                                // by leftright. With the block at (0,0) and posStar at (4,6) the
                                // midpoint is (2,3), so the first star passes (0,3) and the second
                                // would pass (4,3).
                                Vector3[] paths = new Vector3[3];
                                paths[0] = objEffect.transform.position;
                                paths[2] = new Vector3(posStar.position.x, posStar.position.y);
                                paths[1] = new Vector3((paths[0].x + paths[2].x) / 2 + (1 * leftright), (paths[0].y + paths[2].y) / 2);
                                // The path and the growth to 1.5 scale both take 1.5 s, so the
                                // star reaches full size as it arrives and addScore fires. Destroy
                                // at 2 s removes it after that callback.
                                iTween.MoveTo(objEffect, iTween.Hash("path", paths, "movetopath", true,
                                    "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", gameObject,
                                    "easetype", iTween.EaseType.easeOutQuad));
                                iTween.ScaleTo(objEffect, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f,
                                    "easetype", iTween.EaseType.easeInCubic));
                                Destroy(objEffect, 2);
                                // Setting -1 marks the cell as colorless once its block is gone.
                                colorArray[d1][d2] = -1;
                                scoreAdd++;
                                StaticScript.AddSound(15);
                                // The 0.04 s pause staggers the stars; a T made entirely of
                                // ordinary blocks spends 9 × 0.04 = 0.36 s here.
                                yield return new WaitForSeconds(0.04f);
                                break;
                        }
                        // Every matched cell is zeroed, special or not, so no later placement in
                        // this scan, and no later scan, can count it again.
                        objArray[d1][d2] = 0;
                    }
                    // UpdateScore gets the ordinary-cell count and a random int from 0 to 6, since
                    // Random.Range with int arguments excludes its upper bound.
                    yield return new WaitForSeconds(0.5f);
                    UpdateScore(scoreAdd, Random.Range(0, 7));
                }
            }
        }
        // Runs at most once per scan, however many placements matched.
        if(isChangeNewType) ChangeTarget();
        // isCalculate is cleared only after every match and all of its waits are finished, so it
        // stays set for the full length of the scan.
        isCalculate = false;
    }

    /// <summary>
    /// Tests an eight-cell Z: one cell [j][i+5], a six-cell bar [j+1][i..i+5], and one cell
    /// [j+2][i] at the bar's other end. With i from 0 to 4 and j from 0 to 7 there are 40
    /// placements; i=4, j=7 reaches [7][9], [8][4..9] and [9][4], the board's edge.
    /// </summary>
    private IEnumerator CheckBlock6()
    {
        bool isChangeNewType = false;
        for (int i = 0; i <= 4; i++)
        {
            for(int j = 0; j <= 7; j++)
            {
                bool isEat = true;
                List<List<int>> lstEat = new List<List<int>>();
                // Unlike the other shapes, an empty first cell skips the rest of the placement, so
                // the bar and the last cell are not read at all.
                if(objArray[j][i + 5]==0)
                {
                    isEat = false;
                }
                else
                {
                    lstEat.Add(new List<int> { j, i + 5 });
                    // The bar goes through lstEat in order of the second index, which is also the
                    // order in which its stars are launched.
                    for(int c = i; c <= i + 5; c++)
                    {
                        if (objArray[j+1][c] == 0)
                        {
                            isEat = false;
                        }
                        else lstEat.Add(new List<int> { j+1, c });
                    }
                    // The last cell sits under the bar's first cell, on the opposite side from
                    // [j][i+5], which is what makes the shape a Z.
                    if (objArray[j+2][i] == 0)
                    {
                        isEat = false;
                    }
                    else lstEat.Add(new List<int> { j+2, i});
                    if(isEat)
                    {
                        // A second Z found in the same pass raises countEat again, so ShowCombo
                        // receives a number one higher than before.
                        StaticScript.AddSound(0);
                        countEat++;
                        ShowCombo(countEat);
                        isContainEat = true;
                        isChangeNewType = true;
                        int leftright = 2;
                        for (int a = 0; a < lstEat.Count; a++)
                        {
                            int d1 = lstEat[a][0];
                            int d2 = lstEat[a][1];
                            objBlock[d1][d2].GetComponent<BoxCollider2D>().enabled = true;
                            objBlock[d1][d2].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                            objBlock[d1][d2].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                            objBlock[d1][d2].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                        }
                        // A match takes at least one second of waiting, 0.5 s here and 0.5 s
                        // before UpdateScore, plus 0.04 s for each ordinary cell; eight ordinary
                        // cells give 1.32 s.
                        yield return new WaitForSeconds(0.5f);
                        int scoreAdd = 0;
                        for (int a = 0; a < lstEat.Count; a++)
                        {
                            int d1 = lstEat[a][0];
                            int d2 = lstEat[a][1];
                            // objArray must be read here, before it is zeroed below, or every cell
                            // would fall into the default branch.
                            switch (objArray[d1][d2])
                            {
                                case 5:
                                    listCombo2.Add(new List<int> { d1, d2 });
                                    break;
                                case 7:
                                    listCombo3.Add(new List<int> { d1, d2 });
                                    break;
                                case 9:
                                    listCombo4.Add(new List<int> { d1, d2 });
                                    break;
                                default:
                                    for (int m = objBlock[d1][d2].transform.childCount - 1; m >= 0; m--)
                                    {
                                        if (objBlock[d1][d2].transform.GetChild(m).name.Contains("Refresh"))
                                        {
                                            GameObject objRefresh = objBlock[d1][d2].transform.GetChild(m).gameObject;
                                            // The Refresh child is detached from its block before
                                            // its tween starts, so it keeps moving toward
                                            // txtChange while the block's other children are
                                            // destroyed.
                                            objRefresh.transform.parent = null;
                                            iTween.MoveTo(objRefresh, iTween.Hash("x", txtChange.transform.position.x,
                                                "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", gameObject,
                                                "easetype", iTween.EaseType.easeOutQuad));
                                            Destroy(objRefresh, 1.5f);
                                        }
                                        else
                                            Destroy(objBlock[d1][d2].transform.GetChild(m).gameObject);

                                    }
                                    GameObject objEffect = Instantiate(objEffectStar, objBlock[d1][d2].transform.position, Quaternion.identity);
                                    objEffect.transform.parent = objAllEffect.transform;
                                    objEffect.transform.localScale = new Vector3(0.5f, 0.5f);
                                    objEffect.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[d1][d2]];
                                    var psef3 = objEffect.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                    psef3.startColor = listColorEffect[colorArray[d1][d2]];
                                    leftright *= -1;
                                    Vector3[] paths = new Vector3[3];
                                    paths[0] = objEffect.transform.position;
                                    paths[2] = new Vector3(posStar.position.x, posStar.position.y);
                                    // The sideways offset is the same ±2 in world units whatever
                                    // the distance, so stars from blocks near posStar curve more
                                    // sharply.
                                    paths[1] = new Vector3((paths[0].x + paths[2].x) / 2 + (1 * leftright), (paths[0].y + paths[2].y) / 2);
                                    iTween.MoveTo(objEffect, iTween.Hash("path", paths, "movetopath", true,
                                        "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", gameObject,
                                        "easetype", iTween.EaseType.easeOutQuad));
                                    iTween.ScaleTo(objEffect, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f,
                                        "easetype", iTween.EaseType.easeInCubic));
                                    Destroy(objEffect, 2);
                                    colorArray[d1][d2] = -1;
                                    scoreAdd++;
                                    StaticScript.AddSound(15);
                                    yield return new WaitForSeconds(0.04f);
                                    break;
                            }
                            objArray[d1][d2] = 0;
                        }
                        yield return new WaitForSeconds(0.5f);
                        // The random second argument is drawn again for each match, so two matches
                        // in one scan can pass different values.
                        UpdateScore(scoreAdd, Random.Range(0, 7));
                    }
                }
            }
        }
        if (isChangeNewType) ChangeTarget();
        isCalculate = false;
    }

    /// <summary>
    /// Tests an eleven-cell shape across three adjacent second indexes: three cells [j+1..j+3] on i
    /// and on i+2, and five cells [j..j+4] on i+1, which is a 3-by-5 block without its four
    /// corners. With i from 0 to 7 and j from 0 to 5 there are 48 placements; for i=0, j=0 the
    /// cells are [1..3][0], [0..4][1] and [1..3][2].
    /// </summary>
    private IEnumerator CheckBlock7()
    {
        bool isChangeNewType = false;
        for (int i = 0; i <= 7; i++)
        {
            for (int j = 0; j <= 5; j++)
            {
                bool isEat = true;
                List<List<int>> lstEat = new List<List<int>>();
                // Here the first index varies inside each strip, and the strips are added to
                // lstEat one after another, so stars launch strip by strip.
                for(int c = j+1; c <= j + 3; c++)
                {
                    if (objArray[c][i] == 0) isEat = false;
                    else lstEat.Add(new List<int> { c, i });
                }
                for (int c = j; c <= j + 4; c++)
                {
                    if (objArray[c][i+1] == 0) isEat = false;
                    else lstEat.Add(new List<int> { c, i+1 });
                }
                // The outer strips are centered on the middle one, each one cell shorter at both
                // ends.
                for (int c = j+1; c <= j + 3; c++)
                {
                    if (objArray[c][i + 2] == 0) isEat = false;
                    else lstEat.Add(new List<int> { c, i + 2 });
                }
                // Placements overlap heavily; once one matches and its cells are zeroed,
                // overlapping placements tried later in the scan fail.
                if(isEat)
                {
                    StaticScript.AddSound(0);
                    countEat++;
                    ShowCombo(countEat);
                    isContainEat = true;
                    isChangeNewType = true;
                    int leftright = 2;
                    for (int a = 0; a < lstEat.Count; a++)
                    {
                        int d1 = lstEat[a][0];
                        int d2 = lstEat[a][1];
                        objBlock[d1][d2].GetComponent<BoxCollider2D>().enabled = true;
                        objBlock[d1][d2].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                        objBlock[d1][d2].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                        objBlock[d1][d2].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                    }
                    // Blocks in a match flash together but are removed one by one, 0.04 s apart,
                    // after this wait.
                    yield return new WaitForSeconds(0.5f);
                    int scoreAdd = 0;
                    for (int a = 0; a < lstEat.Count; a++)
                    {
                        int d1 = lstEat[a][0];
                        int d2 = lstEat[a][1];
                        // Special values 5, 7 and 9 skip the star and the 0.04 s wait, so a match
                        // full of special cells clears with no extra delay.
                        switch (objArray[d1][d2])
                        {
                            case 5:
                                listCombo2.Add(new List<int> { d1, d2 });
                                break;
                            case 7:
                                listCombo3.Add(new List<int> { d1, d2 });
                                break;
                            case 9:
                                listCombo4.Add(new List<int> { d1, d2 });
                                break;
                            default:
                                for (int m = objBlock[d1][d2].transform.childCount - 1; m >= 0; m--)
                                {
                                    if (objBlock[d1][d2].transform.GetChild(m).name.Contains("Refresh"))
                                    {
                                        GameObject objRefresh = objBlock[d1][d2].transform.GetChild(m).gameObject;
                                        objRefresh.transform.parent = null;
                                        iTween.MoveTo(objRefresh, iTween.Hash("x", txtChange.transform.position.x,
                                            "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", gameObject,
                                            "easetype", iTween.EaseType.easeOutQuad));
                                        Destroy(objRefresh, 1.5f);
                                    }
                                    else
                                        Destroy(objBlock[d1][d2].transform.GetChild(m).gameObject);

                                }
                                GameObject objEffect = Instantiate(objEffectStar, objBlock[d1][d2].transform.position, Quaternion.identity);
                                objEffect.transform.parent = objAllEffect.transform;
                                objEffect.transform.localScale = new Vector3(0.5f, 0.5f);
                                objEffect.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[d1][d2]];
                                var psef3 = objEffect.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                psef3.startColor = listColorEffect[colorArray[d1][d2]];
                                leftright *= -1;
                                Vector3[] paths = new Vector3[3];
                                paths[0] = objEffect.transform.position;
                                paths[2] = new Vector3(posStar.position.x, posStar.position.y);
                                // The middle point's y is the plain midpoint; only x gets the
                                // alternating offset.
                                paths[1] = new Vector3((paths[0].x + paths[2].x) / 2 + (1 * leftright), (paths[0].y + paths[2].y) / 2);
                                iTween.MoveTo(objEffect, iTween.Hash("path", paths, "movetopath", true,
                                    "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", gameObject,
                                    "easetype", iTween.EaseType.easeOutQuad));
                                iTween.ScaleTo(objEffect, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f,
                                    "easetype", iTween.EaseType.easeInCubic));
                                Destroy(objEffect, 2);
                                // The star has already captured its sprite and color, so
                                // overwriting colorArray here does not change it.
                                colorArray[d1][d2] = -1;
                                scoreAdd++;
                                StaticScript.AddSound(15);
                                yield return new WaitForSeconds(0.04f);
                                break;
                        }
                        objArray[d1][d2] = 0;
                    }
                    yield return new WaitForSeconds(0.5f);
                    // Only the default branch increments scoreAdd, so a match made only of special
                    // cells calls UpdateScore with 0.
                    UpdateScore(scoreAdd, Random.Range(0, 7));
                }
            }
        }
        if (isChangeNewType) ChangeTarget();
        isCalculate = false;
    }

    /// <summary>
    /// Tests ten cells in two five-cell strips, [j..j+4][i] and [j+1..j+5][i+1], the second shifted
    /// one step along the first index. With i from 0 to 8 and j from 0 to 4 there are 45
    /// placements; i=8, j=4 reaches [4..8][8] and [5..9][9].
    /// </summary>
    private IEnumerator CheckBlock8()
    {
        bool isChangeNewType = false;
        for (int i = 0; i <= 8; i++)
        {
            for (int j = 0; j <= 4; j++)
            {
                bool isEat = true;
                List<List<int>> lstEat = new List<List<int>>();
                for (int c = j; c <= j + 4; c++)
                {
                    if (objArray[c][i] == 0)
                    {
                        isEat = false;
                    }
                    else lstEat.Add(new List<int> { c, i });
                }

                // The shift by one is what keeps j at most 4: j+5 must stay within index 9.
                for (int e = j + 1; e <= j + 5; e++)
                {
                    if (objArray[e][i + 1] == 0)
                    {
                        isEat = false;
                    }
                    else lstEat.Add(new List<int> { e, i + 1 });
                }
                // The shape holds ten cells, so a fully ordinary match launches ten stars with
                // leftright alternating -2, +2, ending on +2.
                if (isEat)
                {
                    StaticScript.AddSound(0);
                    countEat++;
                    ShowCombo(countEat);
                    isContainEat = true;
                    isChangeNewType = true;
                    int leftright = 2;
                    for (int a = 0; a < lstEat.Count; a++)
                    {
                        int d1 = lstEat[a][0];
                        int d2 = lstEat[a][1];
                        objBlock[d1][d2].GetComponent<BoxCollider2D>().enabled = true;
                        objBlock[d1][d2].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                        objBlock[d1][d2].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                        objBlock[d1][d2].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                    }
                    // Other code can run during this wait; the coroutine does not check the board
                    // again before clearing the cells it already listed.
                    yield return new WaitForSeconds(0.5f);
                    int scoreAdd = 0;
                    for (int a = 0; a < lstEat.Count; a++)
                    {
                        int d1 = lstEat[a][0];
                        int d2 = lstEat[a][1];
                        // The combo lists receive one entry for each special cell found, in the
                        // order the cells appear in lstEat.
                        switch (objArray[d1][d2])
                        {
                            case 5:
                                listCombo2.Add(new List<int> { d1, d2 });
                                break;
                            case 7:
                                listCombo3.Add(new List<int> { d1, d2 });
                                break;
                            case 9:
                                listCombo4.Add(new List<int> { d1, d2 });
                                break;
                            default:
                                for (int m = objBlock[d1][d2].transform.childCount - 1; m >= 0; m--)
                                {
                                    if (objBlock[d1][d2].transform.GetChild(m).name.Contains("Refresh"))
                                    {
                                        GameObject objRefresh = objBlock[d1][d2].transform.GetChild(m).gameObject;
                                        objRefresh.transform.parent = null;
                                        iTween.MoveTo(objRefresh, iTween.Hash("x", txtChange.transform.position.x,
                                            "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", gameObject,
                                            "easetype", iTween.EaseType.easeOutQuad));
                                        Destroy(objRefresh, 1.5f);
                                    }
                                    else
                                        Destroy(objBlock[d1][d2].transform.GetChild(m).gameObject);

                                }
                                GameObject objEffect = Instantiate(objEffectStar, objBlock[d1][d2].transform.position, Quaternion.identity);
                                objEffect.transform.parent = objAllEffect.transform;
                                objEffect.transform.localScale = new Vector3(0.5f, 0.5f);
                                objEffect.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[d1][d2]];
                                var psef3 = objEffect.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                psef3.startColor = listColorEffect[colorArray[d1][d2]];
                                leftright *= -1;
                                Vector3[] paths = new Vector3[3];
                                paths[0] = objEffect.transform.position;
                                paths[2] = new Vector3(posStar.position.x, posStar.position.y);
                                // With an even count of ordinary cells, stars bend equally to both
                                // sides; an odd count gives one more to the -2 side.
                                paths[1] = new Vector3((paths[0].x + paths[2].x) / 2 + (1 * leftright), (paths[0].y + paths[2].y) / 2);
                                iTween.MoveTo(objEffect, iTween.Hash("path", paths, "movetopath", true,
                                    "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", gameObject,
                                    "easetype", iTween.EaseType.easeOutQuad));
                                iTween.ScaleTo(objEffect, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f,
                                    "easetype", iTween.EaseType.easeInCubic));
                                Destroy(objEffect, 2);
                                colorArray[d1][d2] = -1;
                                scoreAdd++;
                                StaticScript.AddSound(15);
                                yield return new WaitForSeconds(0.04f);
                                break;
                        }
                        // After zeroing, objBlock still holds the block GameObject itself; only
                        // its children were destroyed in the default branch.
                        objArray[d1][d2] = 0;
                    }
                    yield return new WaitForSeconds(0.5f);
                    UpdateScore(scoreAdd, Random.Range(0, 7));
                }
            }
        }
        // isChangeNewType, and with it ChangeTarget, depends only on this scan's matches, not on
        // earlier scans.
        if (isChangeNewType) ChangeTarget();
        isCalculate = false;
    }

    /// <summary>
    /// Tests eleven cells: a 3-by-3 block [j..j+2][i..i+2] whose middle strip [j..j+4][i+1] runs
    /// two cells further. Unlike CheckBlock7, the outer strips start at j instead of being
    /// centered. With i from 0 to 7 and j from 0 to 5 there are 48 placements; i=0, j=0 checks
    /// [0..2][0], [0..4][1] and [0..2][2].
    /// </summary>
    private IEnumerator CheckBlock9()
    {
        bool isChangeNewType = false;
        for (int i = 0; i <= 7; i++)
        {
            for (int j = 0; j <= 5; j++)
            {
                bool isEat = true;
                List<List<int>> lstEat = new List<List<int>>();
                for (int c = j; c <= j + 2; c++)
                {
                    if (objArray[c][i] == 0)
                    {
                        isEat = false;
                    }
                    else lstEat.Add(new List<int> { c, i });
                }

                // The middle strip is added after the first outer strip, so lstEat lists 3, then
                // 5, then 3 cells.
                for (int e = j; e <= j + 4; e++)
                {
                    if (objArray[e][i + 1] == 0)
                    {
                        isEat = false;
                    }
                    else lstEat.Add(new List<int> { e, i + 1 });
                }

                for (int e = j; e <= j + 2; e++)
                {
                    if (objArray[e][i + 2] == 0)
                    {
                        isEat = false;
                    }
                    else lstEat.Add(new List<int> { e, i + 2 });
                }

                // All eleven cells must be non-zero; a single empty cell in any strip rejects the
                // placement.
                if (isEat)
                {
                    StaticScript.AddSound(0);
                    countEat++;
                    ShowCombo(countEat);
                    isContainEat = true;
                    isChangeNewType = true;
                    int leftright = 2;
                    for (int a = 0; a < lstEat.Count; a++)
                    {
                        int d1 = lstEat[a][0];
                        int d2 = lstEat[a][1];
                        objBlock[d1][d2].GetComponent<BoxCollider2D>().enabled = true;
                        objBlock[d1][d2].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                        objBlock[d1][d2].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                        objBlock[d1][d2].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                    }
                    // Half a second gives the "isEat" animation time to play on every marked block
                    // before the clearing loop begins.
                    yield return new WaitForSeconds(0.5f);
                    int scoreAdd = 0;
                    for (int a = 0; a < lstEat.Count; a++)
                    {
                        int d1 = lstEat[a][0];
                        int d2 = lstEat[a][1];
                        switch (objArray[d1][d2])
                        {
                            case 5:
                                listCombo2.Add(new List<int> { d1, d2 });
                                break;
                            case 7:
                                listCombo3.Add(new List<int> { d1, d2 });
                                break;
                            case 9:
                                listCombo4.Add(new List<int> { d1, d2 });
                                break;
                            default:
                                for (int m = objBlock[d1][d2].transform.childCount - 1; m >= 0; m--)
                                {
                                    if (objBlock[d1][d2].transform.GetChild(m).name.Contains("Refresh"))
                                    {
                                        GameObject objRefresh = objBlock[d1][d2].transform.GetChild(m).gameObject;
                                        objRefresh.transform.parent = null;
                                        iTween.MoveTo(objRefresh, iTween.Hash("x", txtChange.transform.position.x,
                                            "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", gameObject,
                                            "easetype", iTween.EaseType.easeOutQuad));
                                        Destroy(objRefresh, 1.5f);
                                    }
                                    else
                                        Destroy(objBlock[d1][d2].transform.GetChild(m).gameObject);

                                }
                                // Stars are parented to objAllEffect, not to the block, so
                                // destroying the block's children leaves them running.
                                GameObject objEffect = Instantiate(objEffectStar, objBlock[d1][d2].transform.position, Quaternion.identity);
                                objEffect.transform.parent = objAllEffect.transform;
                                objEffect.transform.localScale = new Vector3(0.5f, 0.5f);
                                objEffect.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[d1][d2]];
                                var psef3 = objEffect.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                psef3.startColor = listColorEffect[colorArray[d1][d2]];
                                leftright *= -1;
                                Vector3[] paths = new Vector3[3];
                                paths[0] = objEffect.transform.position;
                                paths[2] = new Vector3(posStar.position.x, posStar.position.y);
                                paths[1] = new Vector3((paths[0].x + paths[2].x) / 2 + (1 * leftright), (paths[0].y + paths[2].y) / 2);
                                iTween.MoveTo(objEffect, iTween.Hash("path", paths, "movetopath", true,
                                    "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", gameObject,
                                    "easetype", iTween.EaseType.easeOutQuad));
                                iTween.ScaleTo(objEffect, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f,
                                    "easetype", iTween.EaseType.easeInCubic));
                                // Destroy is scheduled at 2 s, longer than the 1.5 s path, so
                                // addScore fires before the star is removed.
                                Destroy(objEffect, 2);
                                colorArray[d1][d2] = -1;
                                scoreAdd++;
                                StaticScript.AddSound(15);
                                yield return new WaitForSeconds(0.04f);
                                break;
                        }
                        objArray[d1][d2] = 0;
                    }
                    yield return new WaitForSeconds(0.5f);
                    // UpdateScore is called once per match, after all of that match's stars have
                    // been launched but before they arrive.
                    UpdateScore(scoreAdd, Random.Range(0, 7));
                }
            }
        }
        // Coroutines that find nothing leave the target unchanged and only reset isCalculate.
        if (isChangeNewType) ChangeTarget();
        isCalculate = false;
    }

}
