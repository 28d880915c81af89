/*
 * Finds and clears fixed multi-cell shapes in the grid objArray, one coroutine per shape numbered
 * 18 to 22. Each coroutine slides a window over the grid, and a cell value of 0 fails the match.
 * When every cell in a window is filled, the coroutine plays the eat animation on the matching
 * objBlock objects and waits. It then handles the cells one by one: values 5, 7 and 9 are queued
 * into listCombo2, listCombo3 and listCombo4, and every other cell loses its child objects and
 * sends a star effect toward posStar. After each cell is handled its objArray entry is set to 0,
 * so later windows in the same scan that overlap it cannot match it again. Once the scan
 * completes, ChangeTarget runs if any shape matched and isCalculate is cleared, so each method
 * does its work only while it is being stepped as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class ControllerChallengeScript : MonoBehaviour {
    IEnumerator CheckBlock18() {
        // Becomes true on the first match in this scan and decides whether ChangeTarget runs after
        // both loops finish.
        bool isChangeNewType = false;
        for (int col = 0; col <= 7; col++) {
            for (int row = 0; row <= 5; row++) {
                // Any empty cell clears this flag, but the checks go on, so lstEat can hold a
                // partial list of cells; that list is used only when the flag stays true.
                bool isEat = true;
                List<List<int>> lstEat = new List<List<int>>();
                // A step of 4 visits only row and row+4, the two ends of the five-long span.
                for (int i = row; i <= row + 4; i += 4) {
                    if (objArray[i][col] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int> { i, col });
                    }
                }

                // The middle line is checked at all five positions, row through row+4.
                for (int i = row; i <= row + 4; i++) {
                    if (objArray[i][col + 1] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int> { i, col + 1 });
                    }
                }

                for (int i = row; i <= row + 4; i += 4) {
                    if (objArray[i][col + 2] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int> { i, col + 2 });
                    }
                }

                if (isEat) {
                    StaticScript.AddSound(0);
                    // countEat rises by one per matched shape and is passed straight to ShowCombo;
                    // nothing here resets it, so several matches in one scan give increasing
                    // values.
                    countEat++;
                    ShowCombo(countEat);
                    isContainEat = true;
                    isChangeNewType = true;
                    // leftright is reset to 2 for each matched shape and flipped before each star
                    // path is built. The first star curves with offset -2, the next with +2, and
                    // so on, alternating.
                    int leftright = 2;
                    for (int j = 0; j < lstEat.Count; j++) {
                        int i = lstEat[j][0];
                        int l = lstEat[j][1];
                        // Every matched block has its collider enabled, its first child's sprite
                        // swapped to listColor[7] and its animator started with the "isEat"
                        // trigger; all cells start together before the single half-second wait.
                        objBlock[i][l].GetComponent<BoxCollider2D>().enabled = true;
                        objBlock[i][l].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                        objBlock[i][l].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                        objBlock[i][l].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                    }

                    // Gives the eat animation time to play before the cells are resolved one at a
                    // time.
                    yield return new WaitForSeconds(0.5f);
                    int scoreAdd = 0;
                    for (int i = 0; i < lstEat.Count; i++) {
                        int j = lstEat[i][0];
                        int k = lstEat[i][1];

                        // Cells holding 5, 7 or 9 are only queued by position into a combo list.
                        // They spawn no star and add nothing to scoreAdd, but their objArray entry
                        // is still zeroed after the switch.
                        switch (objArray[j][k]) {
                            case 5:
                            listCombo2.Add(new List<int> { j, k });
                            break;
                            case 7:
                            listCombo3.Add(new List<int> { j, k });
                            break;
                            case 9:
                            listCombo4.Add(new List<int> { j, k });
                            break;
                            default:
                            // Children are visited from last to first because clearing a "Refresh"
                            // child's parent removes it from this list and shifts the indices
                            // above it. Going backwards means only slots already visited are
                            // shifted.
                            for (int l = objBlock[j][k].transform.childCount - 1; l >= 0; l--) {
                                if (objBlock[j][k].transform.GetChild(l).name.Contains("Refresh")) {
                                    GameObject eff = objBlock[j][k].transform.GetChild(l).gameObject;
                                    // Detaching the effect keeps it from being destroyed with the
                                    // block's other children. It then flies to txtChange over one
                                    // second, addRefresh is called on this object when the move
                                    // ends, and the effect is destroyed at 1.5 seconds.
                                    eff.transform.parent = null;
                                    iTween.MoveTo(eff, iTween.Hash(
                                        "x", txtChange.transform.position.x,
                                        "y", txtChange.transform.position.y,
                                        "time", 1,
                                        "oncomplete", "addRefresh",
                                        "oncompletetarget", gameObject,
                                        "easetype", iTween.EaseType.easeOutQuad));
                                    Destroy(eff, 1.5f);
                                } else {
                                    Destroy(objBlock[j][k].transform.GetChild(l).gameObject);
                                }
                            }
                            GameObject useEff = Instantiate(objEffectStar, 
                                objBlock[j][k].transform.position, Quaternion.identity);
                            useEff.transform.parent = objAllEffect.transform;
                            useEff.transform.localScale = new Vector3(0.5f, 0.5f);
                            // colorArray[j][k] picks both the star sprite and the particle start
                            // colour, so it must still hold the cell's colour here. It is
                            // overwritten with -1 only after these two lookups.
                            useEff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[j][k]];
                            var main = useEff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                            main.startColor = listColorEffect[colorArray[j][k]];
                            leftright *= -1;

                            // Builds a three-point path: it starts at the block, ends at posStar
                            // with z set to 0, and bends through the midpoint shifted sideways by
                            // leftright. For example, from (0,0) to (4,6) with leftright at -2,
                            // the middle point is (2-2, 3) = (0,3).
                            Vector3[] useEffPath = new Vector3[3];
                            useEffPath[0] = useEff.transform.position;
                            useEffPath[2] = new Vector3(posStar.position.x, posStar.position.y);
                            useEffPath[1] = new Vector3((useEffPath[0].x + useEffPath[2].x) / 2 + leftright, (useEffPath[0].y + useEffPath[2].y) / 2);

                            // addScore is called on this object once for each star, when its
                            // 1.5-second flight along the path ends.
                            iTween.MoveTo(useEff, iTween.Hash(
                                "path", useEffPath,
                                "movetopath", true,
                                "time", 1.5f,
                                "oncomplete", "addScore",
                                "oncompletetarget", gameObject,
                                "easetype", iTween.EaseType.easeOutQuad));

                            // Grows the star from the 0.5 scale set above to 1.5 over the same 1.5
                            // seconds as the flight.
                            iTween.ScaleTo(useEff, iTween.Hash(
                                "x", 1.5f,
                                "y", 1.5f,
                                "time", 1.5f,
                                "easetype", iTween.EaseType.easeInCubic));

                            // The 2-second lifetime outlasts both 1.5-second tweens, so each star
                            // finishes its flight and growth before it is removed.
                            Destroy(useEff, 2f);
                            colorArray[j][k] = -1;
                            scoreAdd++;
                            StaticScript.AddSound(15);
                            // A short stagger makes the stars leave one after another; combo cells
                            // skip this pause.
                            yield return new WaitForSeconds(0.04f);
                            break;
                        }
                        // Runs for every matched cell, special or not, so the cell counts as empty
                        // for the rest of this scan and for later calls.
                        objArray[j][k] = 0;
                    }

                    yield return new WaitForSeconds(0.5f);
                    // scoreAdd counts only non-special cells. The second argument is an integer
                    // from 0 to 6, because Random.Range with int bounds excludes the upper bound.
                    UpdateScore(scoreAdd, Random.Range(0, 7));
                }
            }
        }

        // Runs at most once per scan, however many shapes matched.
        if (isChangeNewType) ChangeTarget();
        // Cleared only after the whole scan, including every wait inside it, has finished; it is
        // cleared even when nothing matched.
        isCalculate = false;
    }

    /// <summary>
    /// Matches a twelve-cell hollow 5-by-3 outline. The lines at col and col+2 need all five
    /// positions row..row+4, and col+1 needs only its two ends. The three centre cells of col+1 are
    /// never checked, so they may be empty or filled. The bounds are the same as in CheckBlock18,
    /// reaching index 9.
    /// </summary>
    IEnumerator CheckBlock19() {
        bool isChangeNewType = false;
        for (int col = 0; col <= 7; col++) {
            for (int row = 0; row <= 5; row++) {
                bool isEat = true;
                List<List<int>> lstEat = new List<List<int>>();
                for (int i = row; i <= row + 4; i++) {
                    if (objArray[i][col] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int> { i, col });
                    }
                }

                // Only the two ends of the middle line are required, which leaves the centre of
                // the outline open.
                for (int i = row; i <= row + 4; i += 4) {
                    if (objArray[i][col + 1] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int> { i, col + 1 });
                    }
                }

                for (int i = row; i <= row + 4; i++) {
                    if (objArray[i][col + 2] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int> { i, col + 2 });
                    }
                }

                if (isEat) {
                    StaticScript.AddSound(0);
                    countEat++;
                    ShowCombo(countEat);
                    isContainEat = true;
                    // This flag is the only record that survives the loops; countEat and
                    // isContainEat are set here but never read in this method.
                    isChangeNewType = true;
                    int leftright = 2;
                    for (int j = 0; j < lstEat.Count; j++) {
                        int i = lstEat[j][0];
                        int l = lstEat[j][1];
                        objBlock[i][l].GetComponent<BoxCollider2D>().enabled = true;
                        objBlock[i][l].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                        objBlock[i][l].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                        objBlock[i][l].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                    }

                    yield return new WaitForSeconds(0.5f);
                    int scoreAdd = 0;
                    // Cells are resolved in lstEat order: the col line from row to row+4, then the
                    // two ends on col+1, then the col+2 line. That order sets the launch order of
                    // the stars and which ones get each leftright sign.
                    for (int i = 0; i < lstEat.Count; i++) {
                        int j = lstEat[i][0];
                        int k = lstEat[i][1];

                        switch (objArray[j][k]) {
                            case 5:
                            listCombo2.Add(new List<int> { j, k });
                            break;
                            case 7:
                            listCombo3.Add(new List<int> { j, k });
                            break;
                            case 9:
                            listCombo4.Add(new List<int> { j, k });
                            break;
                            default:
                            for (int l = objBlock[j][k].transform.childCount - 1; l >= 0; l--) {
                                if (objBlock[j][k].transform.GetChild(l).name.Contains("Refresh")) {
                                    GameObject eff = objBlock[j][k].transform.GetChild(l).gameObject;
                                    eff.transform.parent = null;
                                    iTween.MoveTo(eff, iTween.Hash(
                                        "x", txtChange.transform.position.x,
                                        "y", txtChange.transform.position.y,
                                        "time", 1,
                                        "oncomplete", "addRefresh",
                                        "oncompletetarget", gameObject,
                                        "easetype", iTween.EaseType.easeOutQuad));
                                    Destroy(eff, 1.5f);
                                } else {
                                    Destroy(objBlock[j][k].transform.GetChild(l).gameObject);
                                }
                            }
                            GameObject useEff = Instantiate(objEffectStar, 
                                objBlock[j][k].transform.position, Quaternion.identity);
                            useEff.transform.parent = objAllEffect.transform;
                            useEff.transform.localScale = new Vector3(0.5f, 0.5f);
                            // Both effect lookups index by colour, so a cell whose colour is
                            // already -1 at this point would fail here; the -1 is written only
                            // further down.
                            useEff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[j][k]];
                            var main = useEff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                            main.startColor = listColorEffect[colorArray[j][k]];
                            leftright *= -1;

                            Vector3[] useEffPath = new Vector3[3];
                            useEffPath[0] = useEff.transform.position;
                            useEffPath[2] = new Vector3(posStar.position.x, posStar.position.y);
                            // Only x is offset, so each curve bows sideways while the middle point
                            // keeps the average height of its two ends.
                            useEffPath[1] = new Vector3((useEffPath[0].x + useEffPath[2].x) / 2 + leftright, (useEffPath[0].y + useEffPath[2].y) / 2);

                            iTween.MoveTo(useEff, iTween.Hash(
                                "path", useEffPath,
                                "movetopath", true,
                                "time", 1.5f,
                                "oncomplete", "addScore",
                                "oncompletetarget", gameObject,
                                "easetype", iTween.EaseType.easeOutQuad));

                            iTween.ScaleTo(useEff, iTween.Hash(
                                "x", 1.5f,
                                "y", 1.5f,
                                "time", 1.5f,
                                "easetype", iTween.EaseType.easeInCubic));

                            Destroy(useEff, 2f);
                            colorArray[j][k] = -1;
                            scoreAdd++;
                            StaticScript.AddSound(15);
                            yield return new WaitForSeconds(0.04f);
                            break;
                        }
                        // Zeroing the cells also makes overlapping windows later in this scan
                        // fail, such as the one at col+1 whose left line reuses this shape's
                        // middle line.
                        objArray[j][k] = 0;
                    }

                    yield return new WaitForSeconds(0.5f);
                    // The score update waits half a second after the last cell, whether that cell
                    // spawned a star or was a combo cell.
                    UpdateScore(scoreAdd, Random.Range(0, 7));
                }
            }
        }

        if (isChangeNewType) ChangeTarget();
        isCalculate = false;
    }

    /// <summary>
    /// Matches a thirteen-cell pattern in a 5-by-5 window. The required cells are (row, col+1),
    /// (row, col+2), (row+1, col+2), (row+1, col+4), the full row+2 line, (row+3, col), (row+3,
    /// col+2), (row+4, col+2) and (row+4, col+3). The pattern looks the same after a half turn
    /// about its centre. Both loops stop at 5, so offsets of 4 reach index 9.
    /// </summary>
    IEnumerator CheckBlock20() {
        bool isChangeNewType = false;
        // The outer loop moves along the second index, so every row start is tried for one col
        // before moving to the next col; when matches overlap, that order decides which one wins.
        for (int col = 0; col <= 5; col++) {
            for (int row = 0; row <= 5; row++) {
                bool isEat = true;
                List<List<int>> lstEat = new List<List<int>>();
                // The top line of the window needs col+1 and col+2.
                for (int i = col + 1; i <= col + 2; i++) {
                    if (objArray[row][i] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int> { row, i });
                    }
                }

                // A step of 2 tests only col+2 and col+4 on the second line.
                for (int i = col + 2; i <= col + 4; i += 2) {
                    if (objArray[row + 1][i] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int> { row + 1, i });
                    }
                }

                // The centre line needs all five cells, col through col+4.
                for (int i = col; i <= col + 4; i++) {
                    if (objArray[row + 2][i] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int> { row + 2, i });
                    }
                }

                // Mirrors the second line after the half turn: only col and col+2 are required.
                for (int i = col; i <= col + 2; i += 2) {
                    if (objArray[row + 3][i] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int> { row + 3, i });
                    }
                }

                // The bottom line needs col+2 and col+3, the half-turn image of the top line's
                // col+1 and col+2.
                for (int i = col + 2; i <= col + 3; i++) {
                    if (objArray[row + 4][i] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int> { row + 4, i });
                    }
                }

                if (isEat) {
                    StaticScript.AddSound(0);
                    countEat++;
                    ShowCombo(countEat);
                    isContainEat = true;
                    isChangeNewType = true;
                    int leftright = 2;
                    // Here j is the first index and k the second, the same as in the resolving
                    // loop below, so both loops walk lstEat the same way.
                    for (int i = 0; i < lstEat.Count; i++) {
                        int j = lstEat[i][0];
                        int k = lstEat[i][1];
                        objBlock[j][k].GetComponent<BoxCollider2D>().enabled = true;
                        objBlock[j][k].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                        objBlock[j][k].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                        objBlock[j][k].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                    }

                    yield return new WaitForSeconds(0.5f);
                    int scoreAdd = 0;
                    for (int i = 0; i < lstEat.Count; i++) {
                        int j = lstEat[i][0];
                        int k = lstEat[i][1];

                        switch (objArray[j][k]) {
                            case 5:
                            listCombo2.Add(new List<int> { j, k });
                            break;
                            case 7:
                            listCombo3.Add(new List<int> { j, k });
                            break;
                            case 9:
                            listCombo4.Add(new List<int> { j, k });
                            break;
                            default:
                            // Each "Refresh" child is detached and animated before its siblings
                            // are destroyed. Siblings visited earlier in this backwards walk have
                            // already been queued for destruction.
                            for (int l = objBlock[j][k].transform.childCount - 1; l >= 0; l--) {
                                if (objBlock[j][k].transform.GetChild(l).name.Contains("Refresh")) {
                                    GameObject eff = objBlock[j][k].transform.GetChild(l).gameObject;
                                    eff.transform.parent = null;
                                    iTween.MoveTo(eff, iTween.Hash(
                                        "x", txtChange.transform.position.x,
                                        "y", txtChange.transform.position.y,
                                        "time", 1,
                                        "oncomplete", "addRefresh",
                                        "oncompletetarget", gameObject,
                                        "easetype", iTween.EaseType.easeOutQuad));
                                    Destroy(eff, 1.5f);
                                } else {
                                    Destroy(objBlock[j][k].transform.GetChild(l).gameObject);
                                }
                            }
                            GameObject useEff = Instantiate(objEffectStar, 
                                objBlock[j][k].transform.position, Quaternion.identity);
                            useEff.transform.parent = objAllEffect.transform;
                            useEff.transform.localScale = new Vector3(0.5f, 0.5f);
                            useEff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[j][k]];
                            var main = useEff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                            // startColor is set on the ParticleSystem's main module copy, which
                            // writes through to the live particle system.
                            main.startColor = listColorEffect[colorArray[j][k]];
                            leftright *= -1;

                            Vector3[] useEffPath = new Vector3[3];
                            useEffPath[0] = useEff.transform.position;
                            useEffPath[2] = new Vector3(posStar.position.x, posStar.position.y);
                            useEffPath[1] = new Vector3((useEffPath[0].x + useEffPath[2].x) / 2 + leftright, (useEffPath[0].y + useEffPath[2].y) / 2);

                            iTween.MoveTo(useEff, iTween.Hash(
                                "path", useEffPath,
                                "movetopath", true,
                                "time", 1.5f,
                                "oncomplete", "addScore",
                                "oncompletetarget", gameObject,
                                "easetype", iTween.EaseType.easeOutQuad));

                            iTween.ScaleTo(useEff, iTween.Hash(
                                "x", 1.5f,
                                "y", 1.5f,
                                "time", 1.5f,
                                "easetype", iTween.EaseType.easeInCubic));

                            Destroy(useEff, 2f);
                            // Setting -1 here is the only change to colorArray; objArray for this
                            // cell is zeroed just after the switch.
                            colorArray[j][k] = -1;
                            scoreAdd++;
                            StaticScript.AddSound(15);
                            yield return new WaitForSeconds(0.04f);
                            break;
                        }
                        objArray[j][k] = 0;
                    }

                    yield return new WaitForSeconds(0.5f);
                    // A 13-cell match with no special cells gives a scoreAdd of 13.
                    UpdateScore(scoreAdd, Random.Range(0, 7));
                }
            }
        }

        if (isChangeNewType) ChangeTarget();
        isCalculate = false;
    }

    /// <summary>
    /// Matches a twelve-cell H shape in a 5-by-4 window. Two full lines at col and col+3 cover
    /// row..row+4, and the crossbar cells (row+2, col+1) and (row+2, col+2) join them. Col stops at
    /// 6, so col+3 reaches 9.
    /// </summary>
    IEnumerator CheckBlock21() {
        bool isChangeNewType = false;
        for (int col = 0; col <= 6; col++) {
            for (int row = 0; row <= 5; row++) {
                bool isEat = true;
                List<List<int>> lstEat = new List<List<int>>();
                for (int i = row; i <= row + 4; i++) {
                    if (objArray[i][col] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int> { i, col });
                    }
                }

                // Only the middle position row+2 is required on the two inner lines; their other
                // cells are not tested.
                if (objArray[row + 2][col + 1] == 0) {
                    isEat = false;
                } else {
                    lstEat.Add(new List<int> { row + 2, col + 1 });
                }
                if (objArray[row + 2][col + 2] == 0) {
                    isEat = false;
                } else {
                    lstEat.Add(new List<int> { row + 2, col + 2 });
                }

                // The right side of the H sits three lines over at col+3, with all five positions
                // required.
                for (int i = row; i <= row + 4; i++) {
                    if (objArray[i][col + 3] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int> { i, col + 3 });
                    }
                }

                if (isEat) {
                    StaticScript.AddSound(0);
                    countEat++;
                    ShowCombo(countEat);
                    isContainEat = true;
                    isChangeNewType = true;
                    // Cells are resolved in the order left side, crossbar, right side, so the
                    // stars alternate sides starting with offset -2 from the left line's first
                    // cell.
                    int leftright = 2;
                    for (int i = 0; i < lstEat.Count; i++) {
                        int j = lstEat[i][0];
                        int k = lstEat[i][1];
                        objBlock[j][k].GetComponent<BoxCollider2D>().enabled = true;
                        objBlock[j][k].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                        objBlock[j][k].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                        objBlock[j][k].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                    }

                    yield return new WaitForSeconds(0.5f);
                    int scoreAdd = 0;
                    for (int i = 0; i < lstEat.Count; i++) {
                        int j = lstEat[i][0];
                        int k = lstEat[i][1];

                        switch (objArray[j][k]) {
                            case 5:
                            listCombo2.Add(new List<int> { j, k });
                            break;
                            case 7:
                            listCombo3.Add(new List<int> { j, k });
                            break;
                            case 9:
                            listCombo4.Add(new List<int> { j, k });
                            break;
                            default:
                            for (int l = objBlock[j][k].transform.childCount - 1; l >= 0; l--) {
                                if (objBlock[j][k].transform.GetChild(l).name.Contains("Refresh")) {
                                    GameObject eff = objBlock[j][k].transform.GetChild(l).gameObject;
                                    eff.transform.parent = null;
                                    // This one-second move reaches txtChange before the 1.5-second
                                    // Destroy takes the effect away.
                                    iTween.MoveTo(eff, iTween.Hash(
                                        "x", txtChange.transform.position.x,
                                        "y", txtChange.transform.position.y,
                                        "time", 1,
                                        "oncomplete", "addRefresh",
                                        "oncompletetarget", gameObject,
                                        "easetype", iTween.EaseType.easeOutQuad));
                                    Destroy(eff, 1.5f);
                                } else {
                                    Destroy(objBlock[j][k].transform.GetChild(l).gameObject);
                                }
                            }
                            GameObject useEff = Instantiate(objEffectStar, 
                                objBlock[j][k].transform.position, Quaternion.identity);
                            useEff.transform.parent = objAllEffect.transform;
                            useEff.transform.localScale = new Vector3(0.5f, 0.5f);
                            useEff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[j][k]];
                            var main = useEff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                            main.startColor = listColorEffect[colorArray[j][k]];
                            leftright *= -1;

                            Vector3[] useEffPath = new Vector3[3];
                            useEffPath[0] = useEff.transform.position;
                            useEffPath[2] = new Vector3(posStar.position.x, posStar.position.y);
                            useEffPath[1] = new Vector3((useEffPath[0].x + useEffPath[2].x) / 2 + leftright, (useEffPath[0].y + useEffPath[2].y) / 2);

                            iTween.MoveTo(useEff, iTween.Hash(
                                "path", useEffPath,
                                "movetopath", true,
                                "time", 1.5f,
                                "oncomplete", "addScore",
                                "oncompletetarget", gameObject,
                                "easetype", iTween.EaseType.easeOutQuad));

                            iTween.ScaleTo(useEff, iTween.Hash(
                                "x", 1.5f,
                                "y", 1.5f,
                                "time", 1.5f,
                                "easetype", iTween.EaseType.easeInCubic));

                            Destroy(useEff, 2f);
                            colorArray[j][k] = -1;
                            scoreAdd++;
                            StaticScript.AddSound(15);
                            // With all twelve cells non-special, the staggers add about 0.48
                            // seconds of waiting before the final half-second pause.
                            yield return new WaitForSeconds(0.04f);
                            break;
                        }
                        objArray[j][k] = 0;
                    }

                    yield return new WaitForSeconds(0.5f);
                    UpdateScore(scoreAdd, Random.Range(0, 7));
                }
            }
        }
        // ChangeTarget runs after both loops finish, so the target changes only once the whole
        // grid has been scanned.
        if (isChangeNewType) ChangeTarget();
        isCalculate = false;
    }

    /// <summary>
    /// Matches eight cells in a trapezoid. Five lie along the second index at first index col,
    /// positions row..row+4, and three sit beside them at first index col+1, positions
    /// row+1..row+3. Here col is the first index and row the second, and the outer loop runs over
    /// row. Col+1 reaches 9 and row+4 reaches 9.
    /// </summary>
    IEnumerator CheckBlock22() {
        bool isChangeNewType = false;
        // Every first-index start from 0 to 8 is tried for one row before row moves on, so
        // overlapping matches are taken in that order.
        for (int row = 0; row <= 5; row++) {
            for (int col = 0; col <= 8; col++) {
                bool isEat = true;
                List<List<int>> lstEat = new List<List<int>>();
                for (int i = row; i <= row + 4; i++) {
                    if (objArray[col][i] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int> { col, i });
                    }
                }
                // The shorter line skips both ends, so (col+1, row) and (col+1, row+4) are never
                // tested.
                for (int i = row + 1; i <= row + 3; i++) {
                    if (objArray[col + 1][i] == 0) {
                        isEat = false;
                    } else {
                        lstEat.Add(new List<int> { col + 1, i });
                    }
                }

                if (isEat) {
                    StaticScript.AddSound(0);
                    countEat++;
                    ShowCombo(countEat);
                    isContainEat = true;
                    isChangeNewType = true;
                    int leftright = 2;
                    for (int i = 0; i < lstEat.Count; i++) {
                        int j = lstEat[i][0];
                        int k = lstEat[i][1];
                        objBlock[j][k].GetComponent<BoxCollider2D>().enabled = true;
                        objBlock[j][k].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                        objBlock[j][k].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                        objBlock[j][k].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                    }

                    yield return new WaitForSeconds(0.5f);
                    int scoreAdd = 0;
                    // Resolution goes through the five-cell line first and then the three-cell
                    // line, giving up to 8 to scoreAdd when none of the cells is special.
                    for (int i = 0; i < lstEat.Count; i++) {
                        int j = lstEat[i][0];
                        int k = lstEat[i][1];

                        switch (objArray[j][k]) {
                            case 5:
                            listCombo2.Add(new List<int> { j, k });
                            break;
                            case 7:
                            listCombo3.Add(new List<int> { j, k });
                            break;
                            case 9:
                            listCombo4.Add(new List<int> { j, k });
                            break;
                            default:
                            for (int l = objBlock[j][k].transform.childCount - 1; l >= 0; l--) {
                                if (objBlock[j][k].transform.GetChild(l).name.Contains("Refresh")) {
                                    GameObject eff = objBlock[j][k].transform.GetChild(l).gameObject;
                                    eff.transform.parent = null;
                                    iTween.MoveTo(eff, iTween.Hash(
                                        "x", txtChange.transform.position.x,
                                        "y", txtChange.transform.position.y,
                                        "time", 1,
                                        "oncomplete", "addRefresh",
                                        "oncompletetarget", gameObject,
                                        "easetype", iTween.EaseType.easeOutQuad));
                                    Destroy(eff, 1.5f);
                                } else {
                                    Destroy(objBlock[j][k].transform.GetChild(l).gameObject);
                                }
                            }
                            GameObject useEff = Instantiate(objEffectStar, 
                                objBlock[j][k].transform.position, Quaternion.identity);
                            useEff.transform.parent = objAllEffect.transform;
                            useEff.transform.localScale = new Vector3(0.5f, 0.5f);
                            useEff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[j][k]];
                            var main = useEff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                            // Each star's particle colour and sprite come from the same colour
                            // slot, so the two always match each other.
                            main.startColor = listColorEffect[colorArray[j][k]];
                            leftright *= -1;

                            Vector3[] useEffPath = new Vector3[3];
                            useEffPath[0] = useEff.transform.position;
                            useEffPath[2] = new Vector3(posStar.position.x, posStar.position.y);
                            useEffPath[1] = new Vector3((useEffPath[0].x + useEffPath[2].x) / 2 + leftright, (useEffPath[0].y + useEffPath[2].y) / 2);

                            iTween.MoveTo(useEff, iTween.Hash(
                                "path", useEffPath,
                                "movetopath", true,
                                "time", 1.5f,
                                "oncomplete", "addScore",
                                "oncompletetarget", gameObject,
                                "easetype", iTween.EaseType.easeOutQuad));

                            iTween.ScaleTo(useEff, iTween.Hash(
                                "x", 1.5f,
                                "y", 1.5f,
                                "time", 1.5f,
                                "easetype", iTween.EaseType.easeInCubic));

                            Destroy(useEff, 2f);
                            colorArray[j][k] = -1;
                            scoreAdd++;
                            StaticScript.AddSound(15);
                            yield return new WaitForSeconds(0.04f);
                            break;
                        }
                        // After this, all eight cells read as 0, so the window at col+1 on the
                        // same row, which reuses the three-cell line, cannot match in this scan.
                        objArray[j][k] = 0;
                    }

                    yield return new WaitForSeconds(0.5f);
                    // The random second argument is drawn per matched shape, not per cell.
                    UpdateScore(scoreAdd, Random.Range(0, 7));
                }
            }
        }
        if (isChangeNewType) ChangeTarget();
        // As in the other checks, this is the last step and runs even when nothing matched.
        isCalculate = false;
    }
}
