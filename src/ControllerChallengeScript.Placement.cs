/*
 * Settles the board in one coroutine, on a 10 by 10 grid held in three arrays: objArray for the
 * cell kind, colorArray for a color index (-1 for none) and objBlock for the cell GameObjects. It
 * starts the scanning routine chosen by StaticScript.typeTarget and waits on the isCalculate and
 * isContainEat flags until a pass asks for no more. It then strikes the hammer cell if one is
 * given and fires queued combo blocks in waves, where each wave queues the combo blocks it reaches
 * for the next. Cleared blocks send stars whose iTween completion calls addScore, and refresh
 * items fly off and call addRefresh. Last, it may put a new combo block on a cell listed in str,
 * may turn a plain block into a refresh block, calls DisableHammer when isHammer is set, and
 * checks for game over.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class ControllerChallengeScript : MonoBehaviour
{
    /// <summary>
    /// Cell codes seen here: 0 is empty, 1 is a plain block, 3 is a block carrying a refresh child,
    /// and 5, 7 and 9 are combo blocks that blast a cross, a 5 by 5 square, or three rows and three
    /// columns. str lists cells as numbers joined and ended by '-', and it is read only when
    /// countEat ends above 1. xH and yH are the first and second index of the hammer cell and are
    /// used only when isHammer is true.
    /// </summary>
    private IEnumerator CheckBlockInScene(string str, bool isHammer = false, int xH = 0, int yH = 0)
    {
        // isContainEat starts true only so the scan loop runs at least once. Each pass clears it
        // and nothing else in this method sets it again, so a further pass runs only if the
        // started routine sets it during the wait.
        isContainEat = true;
        // countEat is reset here and read only after the combo waves, where it decides which combo
        // block, if any, is created.
        countEat = 0;
        // The queues are replaced with new empty lists, so no cell left over from an earlier call
        // fires again.
        listCombo2 = new List<List<int>>();
        listCombo3 = new List<List<int>>();
        listCombo4 = new List<List<int>>();
        while (isContainEat)
        {
            // isCalculate is raised before the routine starts, and the wait below holds until it
            // is false. No line in this loop lowers it, so only the started routine can release
            // the wait.
            isCalculate = true;
            isContainEat = false;
            // typeTarget picks one of the 24 routines, CheckBlock0 to CheckBlock23. A value
            // outside 0 to 23 starts none.
            switch (StaticScript.typeTarget)
            {
                case 0: StartCoroutine(CheckBlock0()); break;
                case 1: StartCoroutine(CheckBlock1()); break;
                case 2: StartCoroutine(CheckBlock2()); break;
                case 3: StartCoroutine(CheckBlock3()); break;
                case 4: StartCoroutine(CheckBlock4()); break;
                case 5: StartCoroutine(CheckBlock5()); break;
                case 6: StartCoroutine(CheckBlock6()); break;
                case 7: StartCoroutine(CheckBlock7()); break;
                case 8: StartCoroutine(CheckBlock8()); break;
                case 9: StartCoroutine(CheckBlock9()); break;
                case 10: StartCoroutine(CheckBlock10()); break;
                case 11: StartCoroutine(CheckBlock11()); break;
                case 12: StartCoroutine(CheckBlock12()); break;
                case 13: StartCoroutine(CheckBlock13()); break;
                case 14: StartCoroutine(CheckBlock14()); break;
                case 15: StartCoroutine(CheckBlock15()); break;
                case 16: StartCoroutine(CheckBlock16()); break;
                case 17: StartCoroutine(CheckBlock17()); break;
                case 18: StartCoroutine(CheckBlock18()); break;
                case 19: StartCoroutine(CheckBlock19()); break;
                case 20: StartCoroutine(CheckBlock20()); break;
                case 21: StartCoroutine(CheckBlock21()); break;
                case 22: StartCoroutine(CheckBlock22()); break;
                case 23: StartCoroutine(CheckBlock23()); break;
            }
            // WaitUntil tests the lambda once per frame. The next pass, the hammer and the combo
            // waves therefore all wait until the scanning routine has finished.
            yield return new WaitUntil(() => { return isCalculate == false; });
        }

        // These count the blocks cleared by a single blast. Each count is multiplied by its combo
        // size for the score and set back to 0 after every blast.
        int scoreCombo2 = 0;
        int scoreCombo3 = 0;
        int scoreCombo4 = 0;
        // The hammer acts only after the scan loop, so it strikes the board as the scan left it.
        // Code 1 and 3 cells are cleared at once. Combo cells 5, 7 and 9 are only queued, so the
        // first wave below fires them as if a blast had reached them. An empty cell or any other
        // code does nothing.
        if (isHammer)
        {
            switch (objArray[xH][yH])
            {
                case 1:
                    // The cell data is cleared at once, while the visuals shrink over 0.3 s and
                    // are destroyed at 0.5 s. Later steps therefore see an empty cell even while
                    // the pieces are still on screen.
                    objArray[xH][yH] = 0;
                    colorArray[xH][yH] = -1;
                    // Children are walked from the last index down to 0. Destroy with a delay
                    // leaves them in place, so every index stays valid during the walk.
                    for (int i = objBlock[xH][yH].transform.childCount - 1; i >= 0; i--)
                    {
                        iTween.ScaleTo(objBlock[xH][yH].transform.GetChild(i).gameObject, Vector3.zero, 0.3f);
                        Destroy(objBlock[xH][yH].transform.GetChild(i).gameObject, 0.5f);
                    }
                    break;
                case 3:
                    // For a code 3 cell the child at index 1 is taken as the refresh item. Setting
                    // its parent to null takes it out of the block before the loop below, so it is
                    // not shrunk or destroyed with the rest. It flies to txtChange over 1 s,
                    // iTween then calls addRefresh on this object, and it is destroyed at 1.5 s,
                    // after the flight has ended.
                    GameObject currB = objBlock[xH][yH].transform.GetChild(1).gameObject;
                    currB.transform.parent = null;
                    iTween.MoveTo(currB, iTween.Hash("x", txtChange.transform.position.x,
                        "y", txtChange.transform.position.y,
                        "time", 1,
                        "oncomplete", "addRefresh",
                        "oncompletetarget", this.gameObject,
                        "easetype", iTween.EaseType.easeOutQuad));
                    Destroy(currB, 1.5f);
                    objArray[xH][yH] = 0;
                    colorArray[xH][yH] = -1;
                    for (int i = objBlock[xH][yH].transform.childCount - 1; i >= 0; i--)
                    {
                        iTween.ScaleTo(objBlock[xH][yH].transform.GetChild(i).gameObject, Vector3.zero, 0.3f);
                        Destroy(objBlock[xH][yH].transform.GetChild(i).gameObject, 0.5f);
                    }
                    break;
                case 5:
                    // The hammered combo keeps its code 5, 7 or 9 until its own blast clears it in
                    // the first wave.
                    listCombo2.Add(new List<int>() { xH, yH });
                    break;
                case 7:
                    listCombo3.Add(new List<int>() { xH, yH });
                    break;
                case 9:
                    listCombo4.Add(new List<int>() { xH, yH });
                    break;
            }
        }
        // Each pass of this loop is one wave. The queues are copied into local lists and replaced
        // by empty ones, so combos reached in this wave go into fresh queues for the next wave
        // rather than into the lists being walked. A wave fires all code 5 cells first, then code
        // 7, then code 9, and waits 0.5 s after each blast. The loop ends after a wave that queues
        // nothing.
        while (listCombo2.Count > 0 || listCombo3.Count > 0 || listCombo4.Count > 0)
        {
            isCalculate = true;
            List<List<int>> lstCombo2New = new List<List<int>>();
            for (int i = 0; i < listCombo2.Count; i++)
            {
                lstCombo2New.Add(listCombo2[i]);
            }
            listCombo2 = new List<List<int>>();
            List<List<int>> lstCombo3New = new List<List<int>>();
            for (int i = 0; i < listCombo3.Count; i++)
            {
                lstCombo3New.Add(listCombo3[i]);
            }
            listCombo3 = new List<List<int>>();
            List<List<int>> lstCombo4New = new List<List<int>>();
            for (int i = 0; i < listCombo4.Count; i++)
            {
                lstCombo4New.Add(listCombo4[i]);
            }
            listCombo4 = new List<List<int>>();
            // Cross blast: it clears the whole row and the whole column of the combo cell.
            if (lstCombo2New.Count > 0)
            {
                for (int i = 0; i < lstCombo2New.Count; i++)
                {
                    // Sound 9 is played for a cross blast; square blasts use 10 and three-line
                    // blasts use 11.
                    StaticScript.AddSound(9);
                    // The cell is set to 0 before the scans, so the row and column passes do not
                    // meet this cell again as case 5 and queue it a second time; a blast earlier
                    // in this wave that queued it for the next one is undone.
                    objArray[lstCombo2New[i][0]][lstCombo2New[i][1]] = 0;
                    listCombo2.RemoveAll(c => c[0] == lstCombo2New[i][0] && c[1] == lstCombo2New[i][1]);
                    // The burst takes the center cell's color. When the cell has none it takes one
                    // of 7 colors at random, since Random.Range with ints returns 0 to 6. It is
                    // parented under objAllEffect and removed after 1.5 s.
                    GameObject eff3 = Instantiate(prefEffEatItem, objBlock[lstCombo2New[i][0]][lstCombo2New[i][1]].transform.position, Quaternion.identity);
                    eff3.transform.parent = objAllEffect.transform;
                    ParticleSystem.MainModule eff3P = eff3.GetComponent<ParticleSystem>().main;
                    if (colorArray[lstCombo2New[i][0]][lstCombo2New[i][1]] != -1)
                    {
                        eff3P.startColor = listColorEffect[colorArray[lstCombo2New[i][0]][lstCombo2New[i][1]]];
                    }
                    else
                    {
                        eff3P.startColor = listColorEffect[Random.Range(0, 7)];
                    }
                    Destroy(eff3, 1.5f);
                    // Four copies of prefEffEatItem24 are made at the center, turned 0, 90, 180
                    // and 270 degrees, one for each arm of the cross.
                    Instantiate(prefEffEatItem24, objBlock[lstCombo2New[i][0]][lstCombo2New[i][1]].transform.position, Quaternion.identity);
                    GameObject effEat1 = Instantiate(prefEffEatItem24, objBlock[lstCombo2New[i][0]][lstCombo2New[i][1]].transform.position, Quaternion.identity);
                    effEat1.transform.parent = objAllEffect.transform;
                    effEat1.transform.eulerAngles = new Vector3(0, 0, 90);
                    GameObject effEat2 = Instantiate(prefEffEatItem24, objBlock[lstCombo2New[i][0]][lstCombo2New[i][1]].transform.position, Quaternion.identity);
                    effEat2.transform.parent = objAllEffect.transform;
                    effEat2.transform.eulerAngles = new Vector3(0, 0, 180);
                    GameObject effEat3 = Instantiate(prefEffEatItem24, objBlock[lstCombo2New[i][0]][lstCombo2New[i][1]].transform.position, Quaternion.identity);
                    effEat3.transform.parent = objAllEffect.transform;
                    effEat3.transform.eulerAngles = new Vector3(0, 0, 270);

                    // The color is cleared only after the burst above has read it. The collider is
                    // switched back on, as for every cell a blast clears. Placing a combo block at
                    // the end of this method switches it off.
                    colorArray[lstCombo2New[i][0]][lstCombo2New[i][1]] = -1;
                    objBlock[lstCombo2New[i][0]][lstCombo2New[i][1]].GetComponent<BoxCollider2D>().enabled = true;
                    // Both children get the eat trigger and are destroyed after 0.5 s, which gives
                    // the animation 0.5 s to show.
                    objBlock[lstCombo2New[i][0]][lstCombo2New[i][1]].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                    Destroy(objBlock[lstCombo2New[i][0]][lstCombo2New[i][1]].transform.GetChild(1).gameObject, 0.5f);
                    Destroy(objBlock[lstCombo2New[i][0]][lstCombo2New[i][1]].transform.GetChild(0).gameObject, 0.5f);
                    // leftright flips sign before each star, so successive stars get -2, 2, -2 and
                    // so on as the sideways offset of their arc and bend to alternate sides.
                    int leftright = 2;
                    // One loop over 0 to 9 scans both the center's row (objArray[r][j]) and its
                    // column (objArray[j][c]). At j equal to the center, both passes land on the
                    // center, which is 0 by now, so neither touches it. Example: a center at (4,6)
                    // scans (4,0) to (4,9) and (0,6) to (9,6), 18 cells besides the center.
                    for (int j = 0; j < 10; j++)
                    {
                        switch (objArray[lstCombo2New[i][0]][j])
                        {
                            // Plain blocks and blocks carrying a refresh item are cleared
                            // outright. The animator is enabled first so the isEat trigger can
                            // play.
                            case 1:
                            case 3:
                                objBlock[lstCombo2New[i][0]][j].GetComponent<BoxCollider2D>().enabled = true;
                                objBlock[lstCombo2New[i][0]][j].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[lstCombo2New[i][0]][j].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                // The walk goes from the last child down because detaching a
                                // refresh child shifts the indices of the children after it; going
                                // downward keeps the lower indices that are still to be read in
                                // place. The refresh child is sent to txtChange as in the hammer
                                // case, and all other children are destroyed without a delay.
                                for (int k = objBlock[lstCombo2New[i][0]][j].transform.childCount - 1; k >= 0; k--)
                                {
                                    if (objArray[lstCombo2New[i][0]][j] == 3 && objBlock[lstCombo2New[i][0]][j].transform.GetChild(k).name.Contains("Refresh"))
                                    {
                                        GameObject currB = objBlock[lstCombo2New[i][0]][j].transform.GetChild(k).gameObject;
                                        currB.transform.parent = null;
                                        iTween.MoveTo(currB, iTween.Hash("x", txtChange.transform.position.x,
                                            "y", txtChange.transform.position.y,
                                            "time", 1,
                                            "oncomplete", "addRefresh",
                                            "oncompletetarget", this.gameObject,
                                            "easetype", iTween.EaseType.easeOutQuad));
                                        Destroy(currB, 1.5f);
                                    }
                                    else
                                    {
                                        Destroy(objBlock[lstCombo2New[i][0]][j].transform.GetChild(k).gameObject);
                                    }
                                }
                                GameObject effStar = Instantiate(objEffectStar, objBlock[lstCombo2New[i][0]][j].transform.position, Quaternion.identity);
                                effStar.transform.parent = objAllEffect.transform;
                                effStar.transform.localScale = new Vector3(0.5f, 0.5f);
                                // The star uses the cell's color index, or a random one from 0 to
                                // 6 when the cell has none (-1). The same index picks both its
                                // sprite and its particle color.
                                int colorStar = colorArray[lstCombo2New[i][0]][j];
                                if (colorStar == -1)
                                {
                                    colorStar = Random.Range(0, 7);
                                }
                                effStar.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorStar];
                                ParticleSystem.MainModule effStarP = effStar.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                effStarP.startColor = listColorEffect[colorStar];
                                leftright *= -1;
                                // The star follows a three-point path from the cell to posStar,
                                // and the middle point is the halfway point pushed sideways by
                                // leftright. Example: from (0,0) to (4,6) the halfway point is
                                // (2,3). With leftright at -2 the middle point is (0,3), and the
                                // next star would use (4,3).
                                Vector3[] posse = new Vector3[3];
                                posse[0] = effStar.transform.position;
                                posse[2] = new Vector3(posStar.position.x, posStar.position.y);
                                posse[1] = new Vector3((posse[0].x + posse[2].x) / 2 + leftright, (posse[0].y + posse[2].y) / 2);
                                // When the 1.5 s path ends, iTween calls addScore on this object.
                                // Meanwhile the star grows from 0.5 to 1.5 scale, and it is
                                // destroyed at 2 s, after it arrives.
                                iTween.MoveTo(effStar, iTween.Hash("path", posse,
                                    "movetopath", true, "time", 1.5f,
                                    "oncomplete", "addScore",
                                    "oncompletetarget", this.gameObject,
                                    "easetype", iTween.EaseType.easeOutQuad));
                                iTween.ScaleTo(effStar, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
                                Destroy(effStar, 2.0f);
                                // The cell's kind and color are cleared and the blast count goes
                                // up. This count, not the number of stars, feeds UpdateScore.
                                objArray[lstCombo2New[i][0]][j] = 0;
                                colorArray[lstCombo2New[i][0]][j] = -1;
                                scoreCombo2++;
                                break;
                            // A combo cell reached by the blast is not cleared here. It is queued
                            // for the next wave under its own kind. The Exists check keeps each
                            // cell in a queue at most once, and the cell keeps its code until its
                            // own blast fires.
                            case 5:
                                if (listCombo2.Exists(c => c[0] == lstCombo2New[i][0] && c[1] == j) == false)
                                {
                                    listCombo2.Add(new List<int>() { lstCombo2New[i][0], j });
                                }
                                break;
                            case 7:
                                if (listCombo3.Exists(c => c[0] == lstCombo2New[i][0] && c[1] == j) == false)
                                {
                                    listCombo3.Add(new List<int>() { lstCombo2New[i][0], j });
                                }
                                break;
                            case 9:
                                if (listCombo4.Exists(c => c[0] == lstCombo2New[i][0] && c[1] == j) == false)
                                {
                                    listCombo4.Add(new List<int>() { lstCombo2New[i][0], j });
                                }
                                break;
                        }
                        // Column pass: it follows the same rules as the row pass, with the second
                        // index held at the center's column.
                        switch (objArray[j][lstCombo2New[i][1]])
                        {
                            case 1:
                            case 3:
                                objBlock[j][lstCombo2New[i][1]].GetComponent<BoxCollider2D>().enabled = true;
                                objBlock[j][lstCombo2New[i][1]].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[j][lstCombo2New[i][1]].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                for (int k = objBlock[j][lstCombo2New[i][1]].transform.childCount - 1; k >= 0; k--)
                                {
                                    if (objArray[j][lstCombo2New[i][1]] == 3 && objBlock[j][lstCombo2New[i][1]].transform.GetChild(k).name.Contains("Refresh"))
                                    {
                                        GameObject currB = objBlock[j][lstCombo2New[i][1]].transform.GetChild(k).gameObject;
                                        currB.transform.parent = null;
                                        iTween.MoveTo(currB, iTween.Hash("x", txtChange.transform.position.x,
                                            "y", txtChange.transform.position.y,
                                            "time", 1,
                                            "oncomplete", "addRefresh",
                                            "oncompletetarget", this.gameObject,
                                            "easetype", iTween.EaseType.easeOutQuad));
                                        Destroy(currB, 1.5f);
                                    }
                                    else
                                    {
                                        Destroy(objBlock[j][lstCombo2New[i][1]].transform.GetChild(k).gameObject);
                                    }
                                }
                                GameObject effStar = Instantiate(objEffectStar, objBlock[j][lstCombo2New[i][1]].transform.position, Quaternion.identity);
                                effStar.transform.parent = objAllEffect.transform;
                                effStar.transform.localScale = new Vector3(0.5f, 0.5f);
                                int colorStar = colorArray[j][lstCombo2New[i][1]];
                                if (colorStar == -1)
                                {
                                    colorStar = Random.Range(0, 7);
                                }
                                effStar.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorStar];
                                ParticleSystem.MainModule effStarP = effStar.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                effStarP.startColor = listColorEffect[colorStar];
                                leftright *= -1;
                                Vector3[] posse = new Vector3[3];
                                posse[0] = effStar.transform.position;
                                posse[2] = new Vector3(posStar.position.x, posStar.position.y);
                                posse[1] = new Vector3((posse[0].x + posse[2].x) / 2 + leftright, (posse[0].y + posse[2].y) / 2);
                                iTween.MoveTo(effStar, iTween.Hash("path", posse,
                                    "movetopath", true, "time", 1.5f,
                                    "oncomplete", "addScore",
                                    "oncompletetarget", this.gameObject,
                                    "easetype", iTween.EaseType.easeOutQuad));
                                iTween.ScaleTo(effStar, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
                                Destroy(effStar, 2.0f);
                                objArray[j][lstCombo2New[i][1]] = 0;
                                colorArray[j][lstCombo2New[i][1]] = -1;
                                scoreCombo2++;
                                break;
                            case 5:
                                if (listCombo2.Exists(c => c[0] == j && c[1] == lstCombo2New[i][1]) == false)
                                {
                                    listCombo2.Add(new List<int>() { j, lstCombo2New[i][1] });
                                }
                                break;
                            case 7:
                                if (listCombo3.Exists(c => c[0] == j && c[1] == lstCombo2New[i][1]) == false)
                                {
                                    listCombo3.Add(new List<int>() { j, lstCombo2New[i][1] });
                                }
                                break;
                            case 9:
                                if (listCombo4.Exists(c => c[0] == j && c[1] == lstCombo2New[i][1]) == false)
                                {
                                    listCombo4.Add(new List<int>() { j, lstCombo2New[i][1] });
                                }
                                break;
                        }
                    }
                    // One cross scores twice the number of blocks it cleared, with a random color
                    // index from 0 to 6. For example, 7 cleared blocks give 14. The wait then
                    // spaces out the blasts by 0.5 s each.
                    UpdateScore(scoreCombo2 * 2, Random.Range(0, 7));
                    scoreCombo2 = 0;
                    yield return new WaitForSeconds(0.5f);
                }
            }
            // Square blasts run only after every cross blast in this wave has fired.
            if (lstCombo3New.Count > 0)
            {
                for (int i = 0; i < lstCombo3New.Count; i++)
                {
                    StaticScript.AddSound(10);
                    // The 5 by 5 square includes its own center, so the center is cleared before
                    // the scan; otherwise the scan would meet code 7 there.
                    objArray[lstCombo3New[i][0]][lstCombo3New[i][1]] = 0;
                    listCombo3.RemoveAll(c => c[0] == lstCombo3New[i][0] && c[1] == lstCombo3New[i][1]);
                    GameObject eff3 = Instantiate(prefEffEatItem, objBlock[lstCombo3New[i][0]][lstCombo3New[i][1]].transform.position, Quaternion.identity);
                    eff3.transform.parent = objAllEffect.transform;
                    ParticleSystem.MainModule eff3P = eff3.GetComponent<ParticleSystem>().main;
                    if (colorArray[lstCombo3New[i][0]][lstCombo3New[i][1]] != -1)
                    {
                        eff3P.startColor = listColorEffect[colorArray[lstCombo3New[i][0]][lstCombo3New[i][1]]];
                    }
                    else
                    {
                        eff3P.startColor = listColorEffect[Random.Range(0, 7)];
                    }
                    Destroy(eff3, 1.5f);
                    colorArray[lstCombo3New[i][0]][lstCombo3New[i][1]] = -1;
                    objBlock[lstCombo3New[i][0]][lstCombo3New[i][1]].GetComponent<BoxCollider2D>().enabled = true;
                    objBlock[lstCombo3New[i][0]][lstCombo3New[i][1]].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                    Destroy(objBlock[lstCombo3New[i][0]][lstCombo3New[i][1]].transform.GetChild(1).gameObject, 0.5f);
                    Destroy(objBlock[lstCombo3New[i][0]][lstCombo3New[i][1]].transform.GetChild(0).gameObject, 0.5f);
                    int leftright = 2;
                    // The square reaches two cells each way from the center, and cells off the
                    // board are skipped. A center at (0,0) therefore covers only (0,0) to (2,2), 9
                    // cells including the center. leftright carries on across the whole square.
                    for (int m = -2 + lstCombo3New[i][0]; m < 3 + lstCombo3New[i][0]; m++)
                    {
                        for (int l = -2 + lstCombo3New[i][1]; l < 3 + lstCombo3New[i][1]; l++)
                        {
                            if (m < 0 || m > 9 || l < 0 || l > 9)
                                continue;
                            // Cells inside the square are handled like those of the cross: 1 and 3
                            // are cleared, and 5, 7 and 9 are queued for the next wave.
                            switch (objArray[m][l])
                            {
                                case 1:
                                case 3:
                                    objBlock[m][l].GetComponent<BoxCollider2D>().enabled = true;
                                    objBlock[m][l].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[m][l].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    for (int k = objBlock[m][l].transform.childCount - 1; k >= 0; k--)
                                    {
                                        if (objArray[m][l] == 3 && objBlock[m][l].transform.GetChild(k).name.Contains("Refresh"))
                                        {
                                            GameObject currB = objBlock[m][l].transform.GetChild(k).gameObject;
                                            currB.transform.parent = null;
                                            iTween.MoveTo(currB, iTween.Hash("x", txtChange.transform.position.x,
                                                "y", txtChange.transform.position.y,
                                                "time", 1,
                                                "oncomplete", "addRefresh",
                                                "oncompletetarget", this.gameObject,
                                                "easetype", iTween.EaseType.easeOutQuad));
                                            Destroy(currB, 1.5f);
                                        }
                                        else
                                        {
                                            Destroy(objBlock[m][l].transform.GetChild(k).gameObject);
                                        }
                                    }
                                    GameObject effStar = Instantiate(objEffectStar, objBlock[m][l].transform.position, Quaternion.identity);
                                    effStar.transform.parent = objAllEffect.transform;
                                    effStar.transform.localScale = new Vector3(0.5f, 0.5f);
                                    int colorStar = colorArray[m][l];
                                    if (colorStar == -1)
                                    {
                                        colorStar = Random.Range(0, 7);
                                    }
                                    effStar.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorStar];
                                    ParticleSystem.MainModule effStarP = effStar.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                    effStarP.startColor = listColorEffect[colorStar];
                                    leftright *= -1;
                                    Vector3[] posse = new Vector3[3];
                                    posse[0] = effStar.transform.position;
                                    posse[2] = new Vector3(posStar.position.x, posStar.position.y);
                                    posse[1] = new Vector3((posse[0].x + posse[2].x) / 2 + leftright, (posse[0].y + posse[2].y) / 2);
                                    iTween.MoveTo(effStar, iTween.Hash("path", posse,
                                        "movetopath", true, "time", 1.5f,
                                        "oncomplete", "addScore",
                                        "oncompletetarget", this.gameObject,
                                        "easetype", iTween.EaseType.easeOutQuad));
                                    iTween.ScaleTo(effStar, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
                                    Destroy(effStar, 2.0f);
                                    objArray[m][l] = 0;
                                    colorArray[m][l] = -1;
                                    scoreCombo3++;
                                    break;
                                case 5:
                                    if (listCombo2.Exists(c => c[0] == m && c[1] == l) == false)
                                    {
                                        listCombo2.Add(new List<int>() { m, l });
                                    }
                                    break;
                                case 7:
                                    if (listCombo3.Exists(c => c[0] == m && c[1] == l) == false)
                                    {
                                        listCombo3.Add(new List<int>() { m, l });
                                    }
                                    break;
                                case 9:
                                    if (listCombo4.Exists(c => c[0] == m && c[1] == l) == false)
                                    {
                                        listCombo4.Add(new List<int>() { m, l });
                                    }
                                    break;
                            }
                        }
                    }
                    // Each square scores three points per block it cleared, so 8 blocks give 24.
                    UpdateScore(scoreCombo3 * 3, Random.Range(0, 7));
                    scoreCombo3 = 0;
                    yield return new WaitForSeconds(0.5f);
                }
            }
            // Three-line blasts run last in the wave, after every square blast.
            if (lstCombo4New.Count > 0)
            {
                for (int i = 0; i < lstCombo4New.Count; i++)
                {
                    StaticScript.AddSound(11);
                    // The center lies on both its own row and its own column, which are scanned
                    // below, so it is cleared first.
                    objArray[lstCombo4New[i][0]][lstCombo4New[i][1]] = 0;
                    listCombo4.RemoveAll(c => c[0] == lstCombo4New[i][0] && c[1] == lstCombo4New[i][1]);
                    GameObject eff3 = Instantiate(prefEffEatItem, objBlock[lstCombo4New[i][0]][lstCombo4New[i][1]].transform.position, Quaternion.identity);
                    eff3.transform.parent = objAllEffect.transform;
                    ParticleSystem.MainModule eff3P = eff3.GetComponent<ParticleSystem>().main;
                    if (colorArray[lstCombo4New[i][0]][lstCombo4New[i][1]] != -1)
                    {
                        eff3P.startColor = listColorEffect[colorArray[lstCombo4New[i][0]][lstCombo4New[i][1]]];
                    }
                    else
                    {
                        eff3P.startColor = listColorEffect[Random.Range(0, 7)];
                    }
                    Destroy(eff3, 1.5f);
                    colorArray[lstCombo4New[i][0]][lstCombo4New[i][1]] = -1;
                    objBlock[lstCombo4New[i][0]][lstCombo4New[i][1]].GetComponent<BoxCollider2D>().enabled = true;
                    objBlock[lstCombo4New[i][0]][lstCombo4New[i][1]].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                    Destroy(objBlock[lstCombo4New[i][0]][lstCombo4New[i][1]].transform.GetChild(1).gameObject, 0.5f);
                    Destroy(objBlock[lstCombo4New[i][0]][lstCombo4New[i][1]].transform.GetChild(0).gameObject, 0.5f);
                    // m runs through -1, 0 and 1. For each value, the row at center row + m is
                    // scanned across all 10 columns, then the column at center column + m down all
                    // 10 rows, each only when it lies on the board. A center at (0,5) scans rows 0
                    // and 1 and columns 4, 5 and 6.
                    for (int m = -1; m < 2; m++)
                    {
                        if (lstCombo4New[i][0] + m >= 0 && lstCombo4New[i][0] + m <= 9)
                        {
                            // Two copies of prefEffEatItem24, turned 90 and 270 degrees, are made
                            // at each scanned row's cell in the center column.
                            GameObject effEat1 = Instantiate(prefEffEatItem24, objBlock[lstCombo4New[i][0] + m][lstCombo4New[i][1]].transform.position, Quaternion.identity);
                            effEat1.transform.parent = objAllEffect.transform;
                            effEat1.transform.eulerAngles = new Vector3(0, 0, 90);
                            GameObject effEat2 = Instantiate(prefEffEatItem24, objBlock[lstCombo4New[i][0] + m][lstCombo4New[i][1]].transform.position, Quaternion.identity);
                            effEat2.transform.parent = objAllEffect.transform;
                            effEat2.transform.eulerAngles = new Vector3(0, 0, 270);
                            // leftright starts again at 2 for each row and each column, so the
                            // star sides alternate within a single line.
                            int leftright = 2;
                            for (int l = 0; l < 10; l++)
                            {
                                switch (objArray[lstCombo4New[i][0] + m][l])
                                {
                                    case 1:
                                    case 3:
                                        objBlock[lstCombo4New[i][0] + m][l].GetComponent<BoxCollider2D>().enabled = true;
                                        objBlock[lstCombo4New[i][0] + m][l].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                        objBlock[lstCombo4New[i][0] + m][l].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                        for (int k = objBlock[lstCombo4New[i][0] + m][l].transform.childCount - 1; k >= 0; k--)
                                        {
                                            if (objArray[lstCombo4New[i][0] + m][l] == 3 && objBlock[lstCombo4New[i][0] + m][l].transform.GetChild(k).name.Contains("Refresh"))
                                            {
                                                GameObject currB = objBlock[lstCombo4New[i][0] + m][l].transform.GetChild(k).gameObject;
                                                currB.transform.parent = null;
                                                iTween.MoveTo(currB, iTween.Hash("x", txtChange.transform.position.x,
                                                    "y", txtChange.transform.position.y,
                                                    "time", 1,
                                                    "oncomplete", "addRefresh",
                                                    "oncompletetarget", this.gameObject,
                                                    "easetype", iTween.EaseType.easeOutQuad));
                                                Destroy(currB, 1.5f);
                                            }
                                            else
                                            {
                                                Destroy(objBlock[lstCombo4New[i][0] + m][l].transform.GetChild(k).gameObject);
                                            }
                                        }
                                        GameObject effStar = Instantiate(objEffectStar, objBlock[lstCombo4New[i][0] + m][l].transform.position, Quaternion.identity);
                                        effStar.transform.parent = objAllEffect.transform;
                                        effStar.transform.localScale = new Vector3(0.5f, 0.5f);
                                        int colorStar = colorArray[lstCombo4New[i][0] + m][l];
                                        if (colorStar == -1)
                                        {
                                            colorStar = Random.Range(0, 7);
                                        }
                                        effStar.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorStar];
                                        ParticleSystem.MainModule effStarP = effStar.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                        effStarP.startColor = listColorEffect[colorStar];
                                        leftright *= -1;
                                        Vector3[] posse = new Vector3[3];
                                        posse[0] = effStar.transform.position;
                                        posse[2] = new Vector3(posStar.position.x, posStar.position.y);
                                        posse[1] = new Vector3((posse[0].x + posse[2].x) / 2 + leftright, (posse[0].y + posse[2].y) / 2);
                                        iTween.MoveTo(effStar, iTween.Hash("path", posse,
                                            "movetopath", true, "time", 1.5f,
                                            "oncomplete", "addScore",
                                            "oncompletetarget", this.gameObject,
                                            "easetype", iTween.EaseType.easeOutQuad));
                                        iTween.ScaleTo(effStar, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
                                        Destroy(effStar, 2.0f);
                                        objArray[lstCombo4New[i][0] + m][l] = 0;
                                        colorArray[lstCombo4New[i][0] + m][l] = -1;
                                        scoreCombo4++;
                                        break;
                                    case 5:
                                        if (listCombo2.Exists(c => c[0] == lstCombo4New[i][0] + m && c[1] == l) == false)
                                        {
                                            listCombo2.Add(new List<int>() { lstCombo4New[i][0] + m, l });
                                        }

                                        break;
                                    case 7:
                                        if (listCombo3.Exists(c => c[0] == lstCombo4New[i][0] + m && c[1] == l) == false)
                                        {
                                            listCombo3.Add(new List<int>() { lstCombo4New[i][0] + m, l });
                                        }
                                        break;
                                    case 9:
                                        if (listCombo4.Exists(c => c[0] == lstCombo4New[i][0] + m && c[1] == l) == false)
                                        {
                                            listCombo4.Add(new List<int>() { lstCombo4New[i][0] + m, l });
                                        }
                                        break;
                                }
                            }
                        }
                        if (lstCombo4New[i][1] + m >= 0 && lstCombo4New[i][1] + m <= 9)
                        {
                            // Two copies are made at each scanned column's cell in the center row:
                            // one unturned and one turned 180 degrees.
                            GameObject effEat1 = Instantiate(prefEffEatItem24, objBlock[lstCombo4New[i][0]][lstCombo4New[i][1] + m].transform.position, Quaternion.identity);
                            GameObject effEat2 = Instantiate(prefEffEatItem24, objBlock[lstCombo4New[i][0]][lstCombo4New[i][1] + m].transform.position, Quaternion.identity);
                            effEat2.transform.parent = objAllEffect.transform;
                            effEat2.transform.eulerAngles = new Vector3(0, 0, 180);
                            int leftright = 2;
                            // A cell where a scanned row and a scanned column cross is cleared by
                            // whichever pass reaches it first, and it reads 0 in the other pass,
                            // so it is counted once. With all six lines on the board, this clears
                            // at most 30 + 30 - 9 = 51 cells.
                            for (int k = 0; k < 10; k++)
                            {
                                switch (objArray[k][lstCombo4New[i][1] + m])
                                {
                                    case 1:
                                    case 3:
                                        objBlock[k][lstCombo4New[i][1] + m].GetComponent<BoxCollider2D>().enabled = true;
                                        objBlock[k][lstCombo4New[i][1] + m].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                        objBlock[k][lstCombo4New[i][1] + m].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                        for (int l = objBlock[k][lstCombo4New[i][1] + m].transform.childCount - 1; l >= 0; l--)
                                        {
                                            if (objArray[k][lstCombo4New[i][1] + m] == 3 && objBlock[k][lstCombo4New[i][1] + m].transform.GetChild(l).name.Contains("Refresh"))
                                            {
                                                GameObject currB = objBlock[k][lstCombo4New[i][1] + m].transform.GetChild(l).gameObject;
                                                currB.transform.parent = null;
                                                iTween.MoveTo(currB, iTween.Hash("x", txtChange.transform.position.x,
                                                    "y", txtChange.transform.position.y,
                                                    "time", 1,
                                                    "oncomplete", "addRefresh",
                                                    "oncompletetarget", this.gameObject,
                                                    "easetype", iTween.EaseType.easeOutQuad));
                                                Destroy(currB, 1.5f);
                                            }
                                            else
                                            {
                                                Destroy(objBlock[k][lstCombo4New[i][1] + m].transform.GetChild(l).gameObject);
                                            }
                                        }
                                        GameObject effStar = Instantiate(objEffectStar, objBlock[k][lstCombo4New[i][1] + m].transform.position, Quaternion.identity);
                                        effStar.transform.parent = objAllEffect.transform;
                                        effStar.transform.localScale = new Vector3(0.5f, 0.5f);
                                        int colorStar = colorArray[k][lstCombo4New[i][1] + m];
                                        if (colorStar == -1)
                                        {
                                            colorStar = Random.Range(0, 7);
                                        }
                                        effStar.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorStar];
                                        ParticleSystem.MainModule effStarP = effStar.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                        effStarP.startColor = listColorEffect[colorStar];
                                        leftright *= -1;
                                        Vector3[] posse = new Vector3[3];
                                        posse[0] = effStar.transform.position;
                                        posse[2] = new Vector3(posStar.position.x, posStar.position.y);
                                        posse[1] = new Vector3((posse[0].x + posse[2].x) / 2 + leftright, (posse[0].y + posse[2].y) / 2);
                                        iTween.MoveTo(effStar, iTween.Hash("path", posse,
                                            "movetopath", true, "time", 1.5f,
                                            "oncomplete", "addScore",
                                            "oncompletetarget", this.gameObject,
                                            "easetype", iTween.EaseType.easeOutQuad));
                                        iTween.ScaleTo(effStar, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
                                        Destroy(effStar, 2.0f);
                                        objArray[k][lstCombo4New[i][1] + m] = 0;
                                        colorArray[k][lstCombo4New[i][1] + m] = -1;
                                        scoreCombo4++;
                                        break;
                                    case 5:
                                        if (listCombo2.Exists(c => c[0] == k && c[1] == lstCombo4New[i][1] + m) == false)
                                        {
                                            listCombo2.Add(new List<int>() { k, lstCombo4New[i][1] + m });
                                        }
                                        break;
                                    case 7:
                                        if (listCombo3.Exists(c => c[0] == k && c[1] == lstCombo4New[i][1] + m) == false)
                                        {
                                            listCombo3.Add(new List<int>() { k, lstCombo4New[i][1] + m });
                                        }
                                        break;
                                    case 9:
                                        if (listCombo4.Exists(c => c[0] == k && c[1] == lstCombo4New[i][1] + m) == false)
                                        {
                                            listCombo4.Add(new List<int>() { k, lstCombo4New[i][1] + m });
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    // Each block counts four points, so a full 51-cell clear gives 204.
                    UpdateScore(scoreCombo4 * 4, Random.Range(0, 7));
                    scoreCombo4 = 0;
                    yield return new WaitForSeconds(0.5f);
                }
            }
        }
        // WaitForSeconds(0) still suspends the coroutine, so each following step resumes on a
        // later frame.
        yield return new WaitForSeconds(0);


        // A countEat above 1 earns a combo block: 2 gives code 5, 3 gives code 7, and 4 to 7 give
        // code 9.
        if (countEat > 1)
        {
            // The trailing '-' is dropped before splitting, so no empty last entry remains. The
            // numbers are then read in pairs of (first index, second index). Example: "3-4-3-5-"
            // becomes "3-4-3-5", splits into four strings and gives cells (3,4) and (3,5).
            str = str.Remove(str.Length - 1);
            string[] lstStr = str.Split('-');
            int[][] arrPosEat = new int[lstStr.Length / 2][];
            int k = 0;
            for (int i = 0; i < lstStr.Length; i += 2)
            {
                arrPosEat[k] = new int[2];
                arrPosEat[k][0] = int.Parse(lstStr[i]);
                arrPosEat[k][1] = int.Parse(lstStr[i + 1]);
                k++;
            }
            List<List<int>> lstNoEat = new List<List<int>>();
            // Only cells from str that are empty after the scan and the waves are collected as
            // places for the new block.
            for (int i = 0; i < arrPosEat.Length; i++)
            {
                if (objArray[arrPosEat[i][0]][arrPosEat[i][1]] == 0)
                {
                    lstNoEat.Add(new List<int>() { arrPosEat[i][0], arrPosEat[i][1] });
                }
            }
            // One collected cell is picked at random, along with a color index from 0 to 6. The
            // cell gets a plain block child with that color's sprite and the isRefresh trigger,
            // and colorArray records the color.
            int rd = Random.Range(0, lstNoEat.Count);
            int rdC = Random.Range(0, 7);
            GameObject objEat = Instantiate(blockDefault);
            objEat.GetComponent<Animator>().SetTrigger("isRefresh");
            objEat.GetComponent<SpriteRenderer>().sprite = listColor[rdC];
            objEat.transform.parent = objBlock[lstNoEat[rd][0]][lstNoEat[rd][1]].transform;
            objEat.transform.localPosition = Vector3.zero;
            colorArray[lstNoEat[rd][0]][lstNoEat[rd][1]] = rdC;
            GameObject objEat2 = null;
            // The combo prefab becomes a second child, and objArray gets its code so that a wave
            // in a later call fires it by that code.
            switch (countEat)
            {
                case 2:
                    objEat2 = Instantiate(prefBlockCombo2);
                    objArray[lstNoEat[rd][0]][lstNoEat[rd][1]] = 5;
                    break;
                case 3:
                    objEat2 = Instantiate(prefBlockCombo3);
                    objArray[lstNoEat[rd][0]][lstNoEat[rd][1]] = 7;
                    break;
                case 4:
                case 5:
                case 6:
                case 7:
                    objEat2 = Instantiate(prefBlockCombo4);
                    objArray[lstNoEat[rd][0]][lstNoEat[rd][1]] = 9;
                    break;
                default:
                    break;
            }
            objEat2.transform.parent = objBlock[lstNoEat[rd][0]][lstNoEat[rd][1]].transform;
            objEat2.transform.localPosition = new Vector3(0, 0);
            // The collider is switched off once the cell holds the combo block; any blast that
            // later clears the cell switches it back on.
            objBlock[lstNoEat[rd][0]][lstNoEat[rd][1]].GetComponent<BoxCollider2D>().enabled = false;
        }

        yield return new WaitForSeconds(0);

        // isCreateRefresh is set outside this routine. The flag is cleared first, so one request
        // produces at most one refresh block; with no plain block on the board it stays pending.
        if (isCreateRefresh && objArray.Any(row => row.Contains(1)))
        {
            isCreateRefresh = false;
            // chek ends the search once a cell has been converted.
            bool chek = false;
            // Random cells are tried until a plain block (code 1) is found.
            while (chek == false)
            {
                // The condition above found at least one code 1 cell, so this search ends. Each
                // try picks one of the 100 cells at random.
                int rnI = Random.Range(0, 10);
                int rnJ = Random.Range(0, 10);
                if (objArray[rnI][rnJ] == 1)
                {
                    // The cell becomes code 3. Blasts then move any child whose name contains
                    // "Refresh" to txtChange instead of destroying it, and the hammer flies the
                    // child at index 1.
                    objArray[rnI][rnJ] = 3;
                    objBlock[rnI][rnJ].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                    objBlock[rnI][rnJ].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isRefresh");
                    // The isRefresh animation gets 0.5 s before the objRefresh item is made a
                    // child at the cell's position.
                    yield return new WaitForSeconds(0.5f);
                    GameObject obj = Instantiate(objRefresh, objBlock[rnI][rnJ].transform.position, Quaternion.identity);
                    obj.transform.parent = objBlock[rnI][rnJ].transform;
                    chek = true;
                }
            }
        }

        yield return new WaitForSeconds(0);
        // DisableHammer is called only after all waves and the new combo and refresh blocks are
        // done.
        if (isHammer)
        {
            DisableHammer();
        }
        yield return new WaitForSeconds(0);
        // CheckGameOver runs last, on the board as it stands after every step above.
        CheckGameOver(false);
    }
}
