/*
 * Scans the board grid objArray for four fixed shapes of filled cells, one shape per coroutine,
 * and clears every placement where the whole shape is filled. Each coroutine slides the shape's
 * bounding box over every top-left offset and collects the shape's cell coordinates into a list.
 * On a full match it plays the eat animation, sends a star effect from each ordinary cell toward
 * posStar, records cells holding 5, 7 or 9 in listCombo2/3/4, zeroes the cells and calls
 * UpdateScore. Matched cells are zeroed before the scan moves on, so later overlapping placements
 * cannot reuse them. After the scan, ChangeTarget runs if anything matched, and isCalculate is
 * cleared only once every wait has finished.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public partial class ControllerChallengeScript : MonoBehaviour
{
    /// <summary>
    /// Matches a 13-cell shape in a 5 by 5 box: five cells across row j from column i, three
    /// centred cells on row j+1, single cells at column i+2 on rows j+2 and j+3, and three centred
    /// cells on row j+4.
    /// </summary>
    IEnumerator CheckBlock14()
    {
        bool isChangeNewType = false;
        // i is the left column and j the top row of the shape's box. Both stop at 5 because the
        // box reaches i+4 and j+4, so indexes go up to 9 and objArray, colorArray and objBlock
        // need at least ten rows and ten columns.
        for (int i = 0; i <= 5; i++) {
            for (int j = 0; j <= 5; j++) {
                // isEat starts true and any empty cell (value 0) turns it false. Filled cells are
                // still collected after that, but lstEat is only used when the whole shape is
                // filled.
                bool isEat = true;
                List<List<System.Int32>> lstEat = new List<List<int>>();
                for (int pos = i; pos <= i + 4; pos++) {
                    if (objArray[j][pos] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int>() { j, pos });
                    }
                }
                // Row j+1 needs only the three middle columns i+1..i+3; for i=2 that is columns 3,
                // 4 and 5.
                for (int pos = i + 1; pos <= i + 3; pos++) {
                    if (objArray[j + 1][pos] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int>() { j + 1, pos });
                    }
                }
                // The lower cells are read only inside nested else branches. An empty (j+2, i+2)
                // or (j+3, i+2) ends the test for this placement without reading the rows below,
                // and the match test is reached only when both are filled.
                if (objArray[j + 2][i + 2] == 0) {
                    isEat = false;
                } else {
                    lstEat.Add(new List<int>() { j + 2, i + 2 });
                    if (objArray[j + 3][i + 2] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int>() { j + 3, i + 2 });
                        for (int pos = i + 1; pos <= i + 3; pos++) {
                            if (objArray[j + 4][pos] == 0) {
                                isEat = false;
                            } else {
                                lstEat.Add(new List<int>() { j + 4, pos });
                            }   
                        }
                        // Clearing runs in two phases. First every matched cell gets its collider
                        // and animator enabled, the listColor[7] sprite and the "isEat" trigger.
                        // Then a half-second wait lets that animation play before any cell is
                        // removed.
                        if (isEat) {
                            StaticScript.AddSound(0);
                            countEat++;
                            ShowCombo(countEat);
                            isContainEat = true;
                            isChangeNewType = true;
                            // leftright is flipped before each star, so the first star uses -2,
                            // the next +2, and so on. Consecutive stars therefore bow alternately
                            // to either side of the straight line toward posStar.
                            int leftright = 2;
                            for (int k = 0; k < lstEat.Count; k++) {
                                int row = lstEat[k][0];
                                int col = lstEat[k][1];
                                objBlock[row][col].GetComponent<BoxCollider2D>().enabled = true;
                                objBlock[row][col].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[row][col].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[row][col].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                            }
                            // The scan pauses here with objArray still holding the matched values,
                            // which the second pass below reads to decide how each cell is
                            // handled.
                            yield return new WaitForSeconds(0.5f);

                            int scoreAdd = 0;
                            for (int k = 0; k < lstEat.Count; k++) {
                                int row = lstEat[k][0];
                                int col = lstEat[k][1];
                                // Cells holding 5, 7 or 9 are only queued in listCombo2,
                                // listCombo3 and listCombo4. They keep their children and their
                                // colorArray entry, spawn no star and add nothing to scoreAdd, but
                                // are still zeroed below. Every other filled value takes the
                                // default branch.
                                switch (objArray[row][col]) {
                                    case 5:
                                        listCombo2.Add(new List<int>() { row, col });
                                        break;
                                    case 7:
                                        listCombo3.Add(new List<int>() { row, col });
                                        break;
                                    case 9:
                                        listCombo4.Add(new List<int>() { row, col });
                                        break;
                                    default:
                                        // Children are walked from the last index down. Detaching
                                        // a "Refresh" child removes it from the child list at
                                        // once, and walking backwards keeps that from shifting the
                                        // children still to be visited.
                                        for (int child = objBlock[row][col].transform.childCount - 1; child >= 0; child--) {
                                            // A child whose name contains "Refresh" is detached
                                            // and flown to txtChange's position over one second,
                                            // and addRefresh is then called on this object. It is
                                            // destroyed after 1.5 seconds, after the flight ends;
                                            // every other child is destroyed outright.
                                            if(objBlock[row][col].transform.GetChild(child).name.Contains("Refresh")){
                                                GameObject refresh = objBlock[row][col].transform.GetChild(child).gameObject;
                                                refresh.transform.parent = null;
                                                iTween.MoveTo(refresh, iTween.Hash("x", txtChange.transform.position.x, "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                                Destroy(refresh, 1.5f);
                                            } else {
                                                Destroy(objBlock[row][col].transform.GetChild(child).gameObject);
                                            }
                                        }
                                        // The star starts at the block at half scale under
                                        // objAllEffect. Its sprite and particle start colour are
                                        // picked by the cell's colorArray value.
                                        GameObject eff = Instantiate(objEffectStar, objBlock[row][col].transform.position, Quaternion.identity);
                                        eff.transform.parent = objAllEffect.transform;
                                        eff.transform.localScale = new Vector3(0.5f, 0.5f);
                                        eff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[row][col]];
                                        var effP = eff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                        effP.startColor = listColorEffect[colorArray[row][col]];

                                        leftright *= -1;

                                        // A three-point path runs from the block to posStar's x
                                        // and y. Its middle point is the midpoint of the two,
                                        // shifted horizontally by leftright. For a block at (0,0)
                                        // and posStar at (4,6), the midpoint is (2,3), so the
                                        // first star passes (0,3) and the second passes (4,3).
                                        var path = new Vector3[3];
                                        path[0] = eff.transform.position;
                                        path[2] = new Vector3(posStar.position.x, posStar.position.y);
                                        path[1] = new Vector3(((path[0].x + path[2].x) / 2) + leftright, (path[0].y + path[2].y) / 2);
                                        // The flight and the growth to scale 1.5 both last 1.5 s.
                                        // addScore is called on this object when the flight ends,
                                        // and the 2 s Destroy removes the effect after that.
                                        iTween.MoveTo(eff, iTween.Hash("path", path, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                        iTween.ScaleTo(eff, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
                                        Destroy(eff, 2);

                                        // The -1 is written only after colorArray's value has
                                        // picked the sprite and colour above. Moving this line
                                        // earlier would index listSprEffect and listColorEffect
                                        // with -1.
                                        colorArray[row][col] = -1;
                                        scoreAdd += 1;
                                        StaticScript.AddSound(15);
                                        // A 0.04 s pause per ordinary cell staggers the stars, so
                                        // a full 13-cell match with no special cells spends about
                                        // 0.52 s in this loop.
                                        yield return new WaitForSeconds(0.04f);
                                        break;
                                }
                                // Every matched cell is zeroed, special or not, so later
                                // placements in this scan see it as empty and cannot match it
                                // again.
                                objArray[row][col] = 0;
                            }
                            yield return new WaitForSeconds(0.5f);

                            // scoreAdd counts only default-branch cells. The second argument is a
                            // random int from 0 to 6, because the int overload of
                            // UnityEngine.Random.Range excludes its upper bound.
                            UpdateScore(scoreAdd, Random.Range(0, 7));
                        }
                    }
                }            
            }
        }
        // isChangeNewType stays true once any placement matches, so ChangeTarget runs at most once
        // per call, however many placements matched.
        if (isChangeNewType) {
            ChangeTarget();
        }
        // Clearing isCalculate is the last step. Code that checks it sees false only after every
        // animation and score update of this scan has run.
        isCalculate = false;
    }

    /// <summary>
    /// Matches an 11-cell shape in a box five columns wide and six rows tall. The cells are (j,
    /// i+2); columns i+2 and i+3 of row j+1; columns i+2 and i+4 of row j+2; (j+3, i+2); columns
    /// i..i+2 of row j+4; and columns i and i+1 of row j+5.
    /// </summary>
    IEnumerator CheckBlock15()
    {
        bool isChangeNewType = false;
        for (int i = 0; i <= 5; i++) {
            // j stops at 4 because the shape reaches row j+5. i still runs to 5, since the widest
            // column used is i+4, so indexes again top out at 9.
            for (int j = 0; j <= 4; j++) {
                bool isEat = true;
                List<List<System.Int32>> lstEat = new List<List<int>>();
                // The top cell gates the whole test. If (j, i+2) is empty, no other cell of this
                // placement is read and isEat stays false.
                if (objArray[j][i + 2] == 0) {
                    isEat = false;
                } else {
                    lstEat.Add(new List<int>() { j, i + 2 });
                    for (int pos = i + 2; pos <= i + 3; pos++) {
                        if (objArray[j + 1][pos] == 0) {
                            isEat = false;
                        } else {
                            lstEat.Add(new List<int>() { j + 1, pos });
                        }
                    }
                    // The step of 2 checks only columns i+2 and i+4 of row j+2, leaving i+3
                    // unchecked; for i=1 that is columns 3 and 5.
                    for (int pos = i + 2; pos <= i + 4; pos += 2) {
                        if (objArray[j + 2][pos] == 0) {
                            isEat = false;
                        } else {
                            lstEat.Add(new List<int>() { j + 2, pos });
                        }
                    }
                    // (j+3, i+2) gates the last two rows, and the match test sits inside its else.
                    // An empty cell here rejects the placement without reading rows j+4 and j+5.
                    if (objArray[j + 3][i + 2] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int>() { j + 3, i + 2 });
                        for (int pos = i; pos <= i + 2; pos++) {
                            if (objArray[j + 4][pos] == 0) {
                                isEat = false;
                            } else {
                                lstEat.Add(new List<int>() { j + 4, pos });
                            }
                        }
                        for (int pos = i; pos <= i + 1; pos++) {
                            if (objArray[j + 5][pos] == 0) {
                                isEat = false;
                            } else {
                                lstEat.Add(new List<int>() { j + 5, pos });
                            }
                        }
                        // The match test is reached only when both gating cells are filled. isEat
                        // then reports whether the remaining nine cells were filled as well.
                        if (isEat) {
                            StaticScript.AddSound(0);
                            countEat++;
                            ShowCombo(countEat);
                            isContainEat = true;
                            isChangeNewType = true;
                            int leftright = 2;
                            for (int k = 0; k < lstEat.Count; k++) {
                                int row = lstEat[k][0];
                                int col = lstEat[k][1];
                                objBlock[row][col].GetComponent<BoxCollider2D>().enabled = true;
                                objBlock[row][col].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[row][col].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[row][col].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                            }
                            yield return new WaitForSeconds(0.5f);

                            int scoreAdd = 0;
                            // lstEat is in the order the cells were checked, top row first. The
                            // stars therefore launch from the top of the shape downwards,
                            // alternating sides as they go.
                            for (int k = 0; k < lstEat.Count; k++) {
                                int row = lstEat[k][0];
                                int col = lstEat[k][1];
                                // objArray is read again here, after the 0.5 s wait, to route each
                                // cell. Special values 5, 7 and 9 skip the star, the colour reset
                                // and the score.
                                switch (objArray[row][col]) {
                                    case 5:
                                        listCombo2.Add(new List<int>() { row, col });
                                        break;
                                    case 7:
                                        listCombo3.Add(new List<int>() { row, col });
                                        break;
                                    case 9:
                                        listCombo4.Add(new List<int>() { row, col });
                                        break;
                                    default:
                                        for (int child = objBlock[row][col].transform.childCount - 1; child >= 0; child--) {
                                            if (objBlock[row][col].transform.GetChild(child).name.Contains("Refresh")) {
                                                GameObject refresh = objBlock[row][col].transform.GetChild(child).gameObject;
                                                refresh.transform.parent = null;
                                                iTween.MoveTo(refresh, iTween.Hash("x", txtChange.transform.position.x, "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                                Destroy(refresh, 1.5f);
                                            } else {
                                                Destroy(objBlock[row][col].transform.GetChild(child).gameObject);
                                            }
                                        }
                                        GameObject eff = Instantiate(objEffectStar, objBlock[row][col].transform.position, Quaternion.identity);
                                        eff.transform.parent = objAllEffect.transform;
                                        eff.transform.localScale = new Vector3(0.5f, 0.5f);
                                        // colorArray[row][col] must still hold a valid index into
                                        // listSprEffect and listColorEffect at this point; it is
                                        // overwritten with -1 only a few lines below.
                                        eff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[row][col]];
                                        var effP = eff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                        effP.startColor = listColorEffect[colorArray[row][col]];

                                        leftright *= -1;

                                        var path = new Vector3[3];
                                        path[0] = eff.transform.position;
                                        path[2] = new Vector3(posStar.position.x, posStar.position.y);
                                        path[1] = new Vector3(((path[0].x + path[2].x) / 2) + leftright, (path[0].y + path[2].y) / 2);
                                        iTween.MoveTo(eff, iTween.Hash("path", path, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                        iTween.ScaleTo(eff, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
                                        Destroy(eff, 2);

                                        colorArray[row][col] = -1;
                                        scoreAdd += 1;
                                        StaticScript.AddSound(15);
                                        yield return new WaitForSeconds(0.04f);
                                        break;
                                }
                                // After this line the cell reads as empty to every later placement
                                // of the ongoing scan and to the other checks that read objArray.
                                objArray[row][col] = 0;
                            }
                            yield return new WaitForSeconds(0.5f);

                            // One UpdateScore call is made per matched placement, with the number
                            // of stars launched from it.
                            UpdateScore(scoreAdd, Random.Range(0, 7));
                        }
                    }
                }
            }
        }
        // Runs once, after the last placement has been tried and all its waits are over.
        if (isChangeNewType) {
            ChangeTarget();
        }
        // isCalculate is reset only after all placements have been tried and their animations
        // awaited.
        isCalculate = false;
    }

    /// <summary>
    /// Matches a 16-cell cross in a 6 by 6 box whose 2x2 centre is never checked. Rows j+2 and j+3
    /// need columns i, i+1, i+4 and i+5. Columns i+2 and i+3 need rows j, j+1, j+4 and j+5.
    /// </summary>
    IEnumerator CheckBlock16()
    {
        bool isChangeNewType = false;
        // Both offsets stop at 4 because the box reaches i+5 and j+5, keeping indexes at most 9.
        for (int i = 0; i <= 4; i++) {
            for (int j = 0; j <= 4; j++) {
                bool isEat = true;
                List<List<System.Int32>> lstEat = new List<List<int>>();
                // The jump at pos == i+1 and the loop's own increment move the loop from column
                // i+1 to i+4, so for i=0 a filled row visits columns 0, 1, 4 and 5. If column i+1
                // is empty, the jump is skipped and columns i+2 and i+3 are read too. isEat is
                // already false by then, so those extra entries are never used.
                for (int pos = i; pos <= i + 5; pos++) {
                    if (objArray[j + 2][pos] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int>() { j + 2, pos });
                        if (pos == i + 1) {
                            pos += 2;
                        }
                    }
                }
                // Row j+3 gets the same treatment as row j+2, so the left and right arms are two
                // cells thick.
                for (int pos = i; pos <= i + 5; pos++) {
                    if (objArray[j + 3][pos] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int>() { j + 3, pos });
                        if (pos == i + 1) {
                            pos += 2;
                        }
                    }
                }
                // The vertical arms repeat the skip over rows. At column i+2 the loop visits rows
                // j, j+1, j+4 and j+5 when they are filled, leaving the centre rows to be skipped.
                for (int pos = j; pos <= j + 5; pos++) {
                    if (objArray[pos][i + 2] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int>() { pos, i + 2 });
                        if (pos == j + 1) {
                            pos += 2;
                        }
                    }
                } 
                // Column i+3 mirrors column i+2, making the upper and lower arms two cells thick.
                for (int pos = j; pos <= j + 5; pos++) {
                    if (objArray[pos][i + 3] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int>() { pos, i + 3 });
                        if (pos == j + 1) {
                            pos += 2;
                        }
                    }
                }
                // Nothing here is gated by nesting. All four arm loops always run, and isEat alone
                // decides the match.
                if (isEat) {
                    StaticScript.AddSound(0);
                    countEat++;
                    ShowCombo(countEat);
                    isContainEat = true;
                    isChangeNewType = true;
                    int leftright = 2;
                    // Only the 16 arm cells are marked and animated; the four centre cells keep
                    // whatever they hold.
                    for (int k = 0; k < lstEat.Count; k++) {
                        int row = lstEat[k][0];
                        int col = lstEat[k][1];
                        objBlock[row][col].GetComponent<BoxCollider2D>().enabled = true;
                        objBlock[row][col].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                        objBlock[row][col].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                        objBlock[row][col].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                    }
                    yield return new WaitForSeconds(0.5f);

                    int scoreAdd = 0;
                    for (int k = 0; k < lstEat.Count; k++) {
                        int row = lstEat[k][0];
                        int col = lstEat[k][1];
                        // Special cells 5, 7 and 9 in the arms are queued for their combo lists,
                        // and only the other arm cells launch stars and raise scoreAdd.
                        switch (objArray[row][col]) {
                            case 5:
                                listCombo2.Add(new List<int>() { row, col });
                                break;
                            case 7:
                                listCombo3.Add(new List<int>() { row, col });
                                break;
                            case 9:
                                listCombo4.Add(new List<int>() { row, col });
                                break;
                            default:
                                for (int child = objBlock[row][col].transform.childCount - 1; child >= 0; child--) {
                                    if (objBlock[row][col].transform.GetChild(child).name.Contains("Refresh")) {
                                        GameObject refresh = objBlock[row][col].transform.GetChild(child).gameObject;
                                        refresh.transform.parent = null;
                                        iTween.MoveTo(refresh, iTween.Hash("x", txtChange.transform.position.x, "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                        Destroy(refresh, 1.5f);
                                    } else {
                                        Destroy(objBlock[row][col].transform.GetChild(child).gameObject);
                                    }
                                }
                                GameObject eff = Instantiate(objEffectStar, objBlock[row][col].transform.position, Quaternion.identity);
                                eff.transform.parent = objAllEffect.transform;
                                eff.transform.localScale = new Vector3(0.5f, 0.5f);
                                eff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[row][col]];
                                var effP = eff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                effP.startColor = listColorEffect[colorArray[row][col]];

                                // With 16 ordinary cells, leftright takes -2 and +2 eight times
                                // each, splitting the stars evenly between the two bow directions.
                                leftright *= -1;

                                var path = new Vector3[3];
                                path[0] = eff.transform.position;
                                path[2] = new Vector3(posStar.position.x, posStar.position.y);
                                path[1] = new Vector3(((path[0].x + path[2].x) / 2) + leftright, (path[0].y + path[2].y) / 2);
                                iTween.MoveTo(eff, iTween.Hash("path", path, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                iTween.ScaleTo(eff, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
                                Destroy(eff, 2);

                                colorArray[row][col] = -1;
                                scoreAdd += 1;
                                StaticScript.AddSound(15);
                                // This per-cell pause is inside the default branch only, so
                                // special cells are processed without delay.
                                yield return new WaitForSeconds(0.04f);
                                break;
                        }
                        // Zeroing the arms leaves the unchecked centre untouched, so those cells
                        // can still take part in later placements.
                        objArray[row][col] = 0;
                    }
                    yield return new WaitForSeconds(0.5f);

                    // The score added is the count of ordinary arm cells, at most 16 for one
                    // placement.
                    UpdateScore(scoreAdd, Random.Range(0, 7));
                }
            }
        }
        // Reached only after the scan has covered all 25 offsets of the 6 by 6 box.
        if (isChangeNewType) {
            ChangeTarget();
        }
        // isCalculate is cleared here, after the last wait of the scan.
        isCalculate = false;
    }

    /// <summary>
    /// Matches a 16-cell shape in a 5 by 5 box. It uses columns i+1 and i+3 of row j, all five
    /// columns of rows j+1 and j+2, columns i+1..i+3 of row j+3, and the single cell (j+4, i+2).
    /// </summary>
    IEnumerator CheckBlock17()
    {
        bool isChangeNewType = false;
        for (int i = 0; i <= 5; i++) {
            for (int j = 0; j <= 5; j++) {
                bool isEat = true;
                List<List<System.Int32>> lstEat = new List<List<int>>();
                // The step of 2 reads only columns i+1 and i+3 of the top row, so the cell between
                // them at i+2 is not part of the shape.
                for (int pos = i + 1; pos <= i + 3; pos += 2) {
                    if (objArray[j][pos] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int>() { j, pos });
                    }
                }
                // Rows j+1 and j+2 both span the full box width from column i to i+4.
                for (int pos = i; pos <= i + 4; pos++) {
                    if (objArray[j + 1][pos] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int>() { j + 1, pos });
                    }
                }
                for (int pos = i; pos <= i + 4; pos++) {
                    if (objArray[j + 2][pos] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int>() { j + 2, pos });
                    }
                }
                // Row j+3 narrows to the three middle columns, for example 2, 3 and 4 when i=1.
                for (int pos = i + 1; pos <= i + 3; pos++) {
                    if (objArray[j + 3][pos] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int>() { j + 3, pos });
                    }
                }
                // The bottom cell (j+4, i+2) gates the match test. The four loops above always
                // run, but the eat is decided only when this cell is filled and isEat is still
                // true.
                if (objArray[j + 4][i + 2] == 0) {
                    isEat = false;
                } else {
                    lstEat.Add(new List<int>() { j + 4, i + 2 });
                    if (isEat) {
                        StaticScript.AddSound(0);
                        countEat++;
                        ShowCombo(countEat);
                        isContainEat = true;
                        isChangeNewType = true;
                        int leftright = 2;
                        // The 16 cells are marked in check order, top row first, so the eat
                        // animation starts on all of them within the same frame before the 0.5 s
                        // wait.
                        for (int k = 0; k < lstEat.Count; k++) {
                            int row = lstEat[k][0];
                            int col = lstEat[k][1];
                            objBlock[row][col].GetComponent<BoxCollider2D>().enabled = true;
                            objBlock[row][col].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                            objBlock[row][col].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                            objBlock[row][col].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                        }
                        yield return new WaitForSeconds(0.5f);

                        int scoreAdd = 0;
                        for (int k = 0; k < lstEat.Count; k++) {
                            int row = lstEat[k][0];
                            int col = lstEat[k][1];
                            // As in the other shapes, only values other than 5, 7 and 9 lose their
                            // children, launch a star and count toward the score.
                            switch (objArray[row][col]) {
                                case 5:
                                    listCombo2.Add(new List<int>() { row, col });
                                    break;
                                case 7:
                                    listCombo3.Add(new List<int>() { row, col });
                                    break;
                                case 9:
                                    listCombo4.Add(new List<int>() { row, col });
                                    break;
                                default:
                                    for (int child = objBlock[row][col].transform.childCount - 1; child >= 0; child--) {
                                        if (objBlock[row][col].transform.GetChild(child).name.Contains("Refresh")) {
                                            GameObject refresh = objBlock[row][col].transform.GetChild(child).gameObject;
                                            refresh.transform.parent = null;
                                            // The detached "Refresh" child flies in world space
                                            // because its parent is cleared first, and addRefresh
                                            // fires on this object when it lands.
                                            iTween.MoveTo(refresh, iTween.Hash("x", txtChange.transform.position.x, "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                            Destroy(refresh, 1.5f);
                                        } else {
                                            Destroy(objBlock[row][col].transform.GetChild(child).gameObject);
                                        }
                                    }
                                    GameObject eff = Instantiate(objEffectStar, objBlock[row][col].transform.position, Quaternion.identity);
                                    eff.transform.parent = objAllEffect.transform;
                                    eff.transform.localScale = new Vector3(0.5f, 0.5f);
                                    eff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[row][col]];
                                    var effP = eff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                    effP.startColor = listColorEffect[colorArray[row][col]];

                                    leftright *= -1;

                                    var path = new Vector3[3];
                                    path[0] = eff.transform.position;
                                    // The end point drops posStar's z and uses 0, as does the
                                    // middle point, while the start keeps the effect's own z.
                                    path[2] = new Vector3(posStar.position.x, posStar.position.y);
                                    path[1] = new Vector3(((path[0].x + path[2].x) / 2) + leftright, (path[0].y + path[2].y) / 2);
                                    iTween.MoveTo(eff, iTween.Hash("path", path, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                    iTween.ScaleTo(eff, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
                                    Destroy(eff, 2);

                                    // The colour index has already been used for the sprite and
                                    // particle colour, so it is safe to mark the cell colourless
                                    // here.
                                    colorArray[row][col] = -1;
                                    scoreAdd += 1;
                                    StaticScript.AddSound(15);
                                    yield return new WaitForSeconds(0.04f);
                                    break;
                            }
                            // Zeroing every matched cell keeps the overlapping placements that
                            // follow from matching the same cells again.
                            objArray[row][col] = 0;
                        }
                        yield return new WaitForSeconds(0.5f);

                        // Passes the number of ordinary cells cleared in this placement together
                        // with a random value from 0 to 6.
                        UpdateScore(scoreAdd, Random.Range(0, 7));
                    }
                }
            }
        }
        // ChangeTarget runs after the full scan when any placement of this shape matched.
        if (isChangeNewType) {
            ChangeTarget();
        }
        // isCalculate is reset after the scan and all its waits, as in the other three checks.
        isCalculate = false;
    }
}
