/*
 * Four coroutines each scan the 2D grid objArray for one fixed target shape of non-zero cells and
 * clear every placement where the whole shape is filled. Each placement is built as a list of
 * {first index, second index} pairs. When all cells are filled, the cells play an eat animation
 * first. Cells holding 5, 7 or 9 are then queued into listCombo2/3/4, and every other cell sends a
 * star effect to posStar and adds to the score; all are finally zeroed. They share countEat,
 * isContainEat and the combo lists with the rest of the class, call ChangeTarget once if anything
 * was cleared, and always end by setting isCalculate to false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class ControllerChallengeScript : MonoBehaviour {

	/// <summary>
	/// Target shape of 10 cells across second indices i, i+1 and i+2. The outer two columns cover
	/// first indices j+1..j+3, and the middle column covers j..j+4 without j+2, which leaves a hole
	/// in the centre. Indices reach j+4 and i+2, so with these loop bounds the grid must be at
	/// least 10 by 10.
	/// </summary>
	IEnumerator CheckBlock10 () {

		
		// Records whether any placement was cleared during this pass, so that ChangeTarget runs
		// once at the end and not once per match.
		bool isChangeNewType = false;

		// The bound 7 keeps i+2 at most 9; the inner bound 5 keeps j+4 at most 9.
		for (int i = 0; i <= 7; i++) {


			for (int j = 0; j <= 5; j++) {
				
				
				// Starts true and is cleared by any empty cell. The loops do not stop early, so
				// lstEat collects only the non-zero cells and is used only when every cell was
				// filled.
				bool isEat = true;
				
				List<List<int>> lstEat = new List<List<int>>();
				
				for (int k = j+1; k <= j+3; k++) {
					
					if (objArray[k][i] == 0) {
						isEat = false;
					} else {
						lstEat.Add(new List<int>{k, i});
					}
				}
				
				for (int k = j; k <= j+4; k++) {
					// The centre cell j+2 is never read, so the shape matches whether that cell is
					// empty or occupied.
					if (k != j+2) {
						if (objArray[k][i+1] == 0) {
							isEat = false;
						} else {
							lstEat.Add(new List<int>{k, i+1});
						}
					}
				}
				
				for (int k = j+1; k <= j+3; k++) {
					if (objArray[k][i+2] == 0) {
						isEat = false;
					} else {
						lstEat.Add(new List<int>{k, i+2});
					}
				}
					
				if (isEat) {
					
					StaticScript.AddSound(0);
					
					// countEat is not reset in this method, so each further match in this pass
					// passes a larger value to ShowCombo.
					countEat++;
					ShowCombo(countEat);
					
					isContainEat = true;
					isChangeNewType = true;
					
					// The sign flips before each star is used, so the first star bends by -2, the
					// second by +2, and so on alternately.
					int leftright = 2;
					
					// First pass covers every matched cell, including the 5/7/9 cells: it enables
					// the collider and the child Animator, swaps in listColor[7], and fires the
					// isEat trigger.
					for (int k = 0; k < lstEat.Count; k++) {
						
						int varI = lstEat[k][0];
						int varJ = lstEat[k][1];
						
						objBlock[varI][varJ].GetComponent<BoxCollider2D>().enabled = true;
						objBlock[varI][varJ].transform.GetChild(0).GetComponent<Animator>().enabled = true;
						objBlock[varI][varJ].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
						objBlock[varI][varJ].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
						
					}
					
					// The half-second pause lets the eat animation play before the pieces are
					// removed.
					yield return new WaitForSeconds(0.5f);
					
					int scoreAdd = 0;
					
					for (int k = 0; k < lstEat.Count; k++) {
						
						int varI = lstEat[k][0];
						int varJ = lstEat[k][1];
						
						
						// Values 5, 7 and 9 are only queued for later handling. They skip the
						// child removal, the star, the colorArray reset and scoreAdd, but they are
						// still zeroed below.
						if (objArray[varI][varJ] == 5) {
							listCombo2.Add(new List<int>{varI, varJ});
						} else if (objArray[varI][varJ] == 7) {
							listCombo3.Add(new List<int>{varI, varJ});
						} else if (objArray[varI][varJ] == 9) {
							listCombo4.Add(new List<int>{varI, varJ});
						} else {
						
							// Runs backwards because detaching a Refresh child removes it from the
							// child list at once and shifts the indices of the children after it.
							for (int a = objBlock[varI][varJ].transform.childCount-1; a >= 0; a--) {
								if (objBlock[varI][varJ].transform.GetChild(a).name.Contains("Refresh")) {
									
									GameObject objRefresh = objBlock[varI][varJ].transform.GetChild(a).gameObject;
									objRefresh.transform.parent = null;
									
									// The detached Refresh object flies to txtChange over 1 second
									// and calls addRefresh on this object when it arrives. It is
									// destroyed 1.5 seconds after the call.
									iTween.MoveTo(objRefresh, iTween.Hash("x", txtChange.transform.position.x, "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
									
									Destroy(objRefresh, 1.5f);
									
								} else {
									Destroy(objBlock[varI][varJ].transform.GetChild(a).gameObject);
								}
							}
							
							GameObject eff = Instantiate(objEffectStar, objBlock[varI][varJ].transform.position, Quaternion.identity);
							eff.transform.parent = objAllEffect.transform;
							eff.transform.localScale = new Vector3(0.5f, 0.5f);
							
							// colorArray must hold a valid index into listSprEffect and
							// listColorEffect at this point. It is set to -1 only after both
							// lookups.
							eff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[varI][varJ]];
							
							var effP = eff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
							effP.startColor = listColorEffect[colorArray[varI][varJ]];
							
							leftright *= -1;
							
							Vector3[] use = new Vector3[3];
							
							use[0] = eff.transform.position;
							use[2] = new Vector3(posStar.position.x, posStar.position.y);
							
							// Control point halfway between the cell and posStar, pushed sideways
							// by leftright. For example, a cell at (0,0) with posStar at (4,6) and
							// leftright -2 gives (0,3).
							use[1] = new Vector3(((use[0].x + use[2].x) / 2) + leftright, (use[0].y + use[2].y) / 2);
							
							// Each star calls addScore on this object when it finishes its
							// 1.5-second path. It grows from 0.5 to 1.5 over the same time and is
							// destroyed 2 seconds after creation.
							iTween.MoveTo(eff, iTween.Hash("path", use, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
							
							iTween.ScaleTo(eff, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
							
							Destroy(eff, 2);
							
							colorArray[varI][varJ] = -1;
							
							scoreAdd++;
							
							StaticScript.AddSound(15);
							
							// Staggers the stars by 0.04 seconds per ordinary cell; a fully
							// ordinary 10-cell match adds 0.4 seconds.
							yield return new WaitForSeconds(0.04f);
						}
						
						// Zeroing while the scan continues means a later overlapping placement
						// sees these cells as empty and cannot clear them again.
						objArray[varI][varJ] = 0;
						
					}
					
					yield return new WaitForSeconds(0.5f);
					
					// scoreAdd counts only the ordinary cells. The int overload of Random.Range
					// excludes its upper bound, so the second argument is 0..6.
					UpdateScore(scoreAdd, Random.Range(0, 7));
					
					
				}
			}
		}

		

		if (isChangeNewType) {
			ChangeTarget();
		}
		
		// Runs whether or not anything matched, and only after every yield above has finished.
		isCalculate = false;
		
	}

	/// <summary>
	/// Diamond of 13 cells over second indices i..i+4, with rows of 1, 3, 5, 3 and 1 cells centred
	/// on first index j+2. Bounds of 5 keep j+4 and i+4 at most 9.
	/// </summary>
	IEnumerator CheckBlock11 () {

		bool isChangeNewType = false;

		for (int i = 0; i <= 5; i++) {

			for (int j = 0; j <= 5; j++) {
				
				
				bool isEat = true;
				
				List<List<int>> lstEat = new List<List<int>>();
				
				// The top tip is checked first; if it is empty, the other 12 cells are never read
				// and lstEat stays with no entries.
				if (objArray[j+2][i] == 0) {
					isEat = false;
				} else {
					lstEat.Add(new List<int>{j+2, i});
					
					for (int k = j+1; k <= j+3; k++) {
						
						if (objArray[k][i+1] == 0) {
							isEat = false;
						} else {
							lstEat.Add(new List<int>{k, i+1});
						}
					}
					
					// Widest row of the diamond: first indices j..j+4, five cells.
					for (int k = j; k <= j+4; k++) {
						if (objArray[k][i+2] == 0) {
							isEat = false;
						} else {
							lstEat.Add(new List<int>{k, i+2});
						}
					}
					
					for (int k = j+1; k <= j+3; k++) {
						if (objArray[k][i+3] == 0) {
							isEat = false;
						} else {
							lstEat.Add(new List<int>{k, i+3});
						}
					}
					
					// Bottom tip, mirroring the check on the first cell.
					if (objArray[j+2][i+4] == 0) {
						isEat = false;
					} else {
						lstEat.Add(new List<int>{j+2, i+4});
					}
				}
				
				// The clearing sequence below is the same as in CheckBlock10; only the matched
				// cells differ.
				if (isEat) {
					
					StaticScript.AddSound(0);
					
					countEat++;
					ShowCombo(countEat);
					
					isContainEat = true;
					isChangeNewType = true;
					
					int leftright = 2;
					
					for (int k = 0; k < lstEat.Count; k++) {
						
						int varI = lstEat[k][0];
						int varJ = lstEat[k][1];
						
						objBlock[varI][varJ].GetComponent<BoxCollider2D>().enabled = true;
						objBlock[varI][varJ].transform.GetChild(0).GetComponent<Animator>().enabled = true;
						objBlock[varI][varJ].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
						objBlock[varI][varJ].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
						
					}
					
					yield return new WaitForSeconds(0.5f);
					
					int scoreAdd = 0;
					
					for (int k = 0; k < lstEat.Count; k++) {
						
						int varI = lstEat[k][0];
						int varJ = lstEat[k][1];
						
						
						// The 5/7/9 cells are queued here without a star or score, as in
						// CheckBlock10.
						if (objArray[varI][varJ] == 5) {
							listCombo2.Add(new List<int>{varI, varJ});
						} else if (objArray[varI][varJ] == 7) {
							listCombo3.Add(new List<int>{varI, varJ});
						} else if (objArray[varI][varJ] == 9) {
							listCombo4.Add(new List<int>{varI, varJ});
						} else {
						
							for (int a = objBlock[varI][varJ].transform.childCount-1; a >= 0; a--) {
								if (objBlock[varI][varJ].transform.GetChild(a).name.Contains("Refresh")) {
									
									GameObject objRefresh = objBlock[varI][varJ].transform.GetChild(a).gameObject;
									objRefresh.transform.parent = null;
									
									iTween.MoveTo(objRefresh, iTween.Hash("x", txtChange.transform.position.x, "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
									
									Destroy(objRefresh, 1.5f);
									
								} else {
									Destroy(objBlock[varI][varJ].transform.GetChild(a).gameObject);
								}
							}
							
							GameObject eff = Instantiate(objEffectStar, objBlock[varI][varJ].transform.position, Quaternion.identity);
							eff.transform.parent = objAllEffect.transform;
							eff.transform.localScale = new Vector3(0.5f, 0.5f);
							
							eff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[varI][varJ]];
							
							var effP = eff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
							effP.startColor = listColorEffect[colorArray[varI][varJ]];
							
							leftright *= -1;
							
							Vector3[] use = new Vector3[3];
							
							use[0] = eff.transform.position;
							use[2] = new Vector3(posStar.position.x, posStar.position.y);
							
							use[1] = new Vector3(((use[0].x + use[2].x) / 2) + leftright, (use[0].y + use[2].y) / 2);
							
							iTween.MoveTo(eff, iTween.Hash("path", use, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
							
							iTween.ScaleTo(eff, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
							
							Destroy(eff, 2);
							
							colorArray[varI][varJ] = -1;
							
							scoreAdd++;
							
							StaticScript.AddSound(15);
							
							yield return new WaitForSeconds(0.04f);
						}
						
						// Each matched cell, special or not, is emptied before the scan moves to
						// the next placement.
						objArray[varI][varJ] = 0;
						
					}
					
					yield return new WaitForSeconds(0.5f);
					
					UpdateScore(scoreAdd, Random.Range(0, 7));
					
					
				}
			}
		}


		if (isChangeNewType) {
			ChangeTarget();
		}

		// Reset after the whole scan, as in the other shapes.
		isCalculate = false;
	}

	/// <summary>
	/// Hook-like shape of 11 cells: three cells (j..j+2) at second index i, four cells (j..j+3) at
	/// i+1, then two cells (j+2..j+3) at each of i+2 and i+3. Bounds of 6 keep j+3 and i+3 at most
	/// 9.
	/// </summary>
	IEnumerator CheckBlock12 () {

		bool isChangeNewType = false;

		for (int i = 0; i <= 6; i++) {

			for (int j = 0; j <= 6; j++) {
				
				
				bool isEat = true;
				
				List<List<int>> lstEat = new List<List<int>>();
				
				for (int k = j; k <= j+2; k++) {
					
					if (objArray[k][i] == 0) {
						isEat = false;
					} else {
						lstEat.Add(new List<int>{k, i});
					}
				}
				
				for (int k = j; k <= j+3; k++) {
					if (objArray[k][i+1] == 0) {
						isEat = false;
					} else {
						lstEat.Add(new List<int>{k, i+1});
					}
				}
				
				// These two rows form the narrow tail of the shape, offset by two from j.
				for (int k = j+2; k <= j+3; k++) {
					if (objArray[k][i+2] == 0) {
						isEat = false;
					} else {
						lstEat.Add(new List<int>{k, i+2});
					}
				}
				
				for (int k = j+2; k <= j+3; k++) {
					if (objArray[k][i+3] == 0) {
						isEat = false;
					} else {
						lstEat.Add(new List<int>{k, i+3});
					}
				}
					
				// Same animation, combo routing, star and score steps as the shapes above.
				if (isEat) {
					
					StaticScript.AddSound(0);
					
					countEat++;
					ShowCombo(countEat);
					
					isContainEat = true;
					isChangeNewType = true;
					
					int leftright = 2;
					
					for (int k = 0; k < lstEat.Count; k++) {
						
						int varI = lstEat[k][0];
						int varJ = lstEat[k][1];
						
						objBlock[varI][varJ].GetComponent<BoxCollider2D>().enabled = true;
						objBlock[varI][varJ].transform.GetChild(0).GetComponent<Animator>().enabled = true;
						objBlock[varI][varJ].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
						objBlock[varI][varJ].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
						
					}
					
					yield return new WaitForSeconds(0.5f);
					
					int scoreAdd = 0;
					
					for (int k = 0; k < lstEat.Count; k++) {
						
						int varI = lstEat[k][0];
						int varJ = lstEat[k][1];
						
						
						if (objArray[varI][varJ] == 5) {
							listCombo2.Add(new List<int>{varI, varJ});
						} else if (objArray[varI][varJ] == 7) {
							listCombo3.Add(new List<int>{varI, varJ});
						} else if (objArray[varI][varJ] == 9) {
							listCombo4.Add(new List<int>{varI, varJ});
						} else {
						
							for (int a = objBlock[varI][varJ].transform.childCount-1; a >= 0; a--) {
								if (objBlock[varI][varJ].transform.GetChild(a).name.Contains("Refresh")) {
									
									GameObject objRefresh = objBlock[varI][varJ].transform.GetChild(a).gameObject;
									objRefresh.transform.parent = null;
									
									iTween.MoveTo(objRefresh, iTween.Hash("x", txtChange.transform.position.x, "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
									
									Destroy(objRefresh, 1.5f);
									
								} else {
									Destroy(objBlock[varI][varJ].transform.GetChild(a).gameObject);
								}
							}
							
							GameObject eff = Instantiate(objEffectStar, objBlock[varI][varJ].transform.position, Quaternion.identity);
							eff.transform.parent = objAllEffect.transform;
							eff.transform.localScale = new Vector3(0.5f, 0.5f);
							
							eff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[varI][varJ]];
							
							var effP = eff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
							effP.startColor = listColorEffect[colorArray[varI][varJ]];
							
							leftright *= -1;
							
							Vector3[] use = new Vector3[3];
							
							use[0] = eff.transform.position;
							use[2] = new Vector3(posStar.position.x, posStar.position.y);
							
							use[1] = new Vector3(((use[0].x + use[2].x) / 2) + leftright, (use[0].y + use[2].y) / 2);
							
							iTween.MoveTo(eff, iTween.Hash("path", use, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
							
							iTween.ScaleTo(eff, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
							
							Destroy(eff, 2);
							
							colorArray[varI][varJ] = -1;
							
							scoreAdd++;
							
							StaticScript.AddSound(15);
							
							// The per-cell stagger adds up to 0.44 seconds when all 11 cells are
							// ordinary.
							yield return new WaitForSeconds(0.04f);
						}
						
						objArray[varI][varJ] = 0;
						
					}
					
					yield return new WaitForSeconds(0.5f);
					
					UpdateScore(scoreAdd, Random.Range(0, 7));
					
					
				}
			}
		}

		

		// ChangeTarget runs once per pass even when several placements matched.
		if (isChangeNewType) {
			ChangeTarget();
		}

		isCalculate = false;
	}

	/// <summary>
	/// Slanted band of 12 cells. Here the loops walk the second index for a fixed first index: row
	/// j covers i+2..i+5, row j+1 covers i+1..i+4, and row j+2 covers i..i+3. The bounds i ≤ 4 and
	/// j ≤ 7 keep i+5 and j+2 at most 9.
	/// </summary>
	IEnumerator CheckBlock13 () {

		bool isChangeNewType = false;

		for (int i = 0; i <= 4; i++) {

			for (int j = 0; j <= 7; j++) {
				
				
				bool isEat = true;
				
				List<List<int>> lstEat = new List<List<int>>();
				
				// Unlike the other shapes, k steps the second index, and each pair is still stored
				// as {first index, second index}.
				for (int k = i+2; k <= i+5; k++) {
					
					if (objArray[j][k] == 0) {
						isEat = false;
					} else {
						lstEat.Add(new List<int>{j, k});
					}
				}
				
				for (int k = i+1; k <= i+4; k++) {
					if (objArray[j+1][k] == 0) {
						isEat = false;
					} else {
						lstEat.Add(new List<int>{j+1, k});
					}
				}
				
				// The bottom row starts two steps left of the top row, which makes the slant.
				for (int k = i; k <= i+3; k++) {
					if (objArray[j+2][k] == 0) {
						isEat = false;
					} else {
						lstEat.Add(new List<int>{j+2, k});
					}
				}
					
				// Clearing and scoring follow the same sequence as the other three shapes.
				if (isEat) {
					
					StaticScript.AddSound(0);
					
					countEat++;
					ShowCombo(countEat);
					
					isContainEat = true;
					isChangeNewType = true;
					
					int leftright = 2;
					
					for (int k = 0; k < lstEat.Count; k++) {
						
						int varI = lstEat[k][0];
						int varJ = lstEat[k][1];
						
						objBlock[varI][varJ].GetComponent<BoxCollider2D>().enabled = true;
						objBlock[varI][varJ].transform.GetChild(0).GetComponent<Animator>().enabled = true;
						objBlock[varI][varJ].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
						objBlock[varI][varJ].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
						
					}
					
					yield return new WaitForSeconds(0.5f);
					
					int scoreAdd = 0;
					
					for (int k = 0; k < lstEat.Count; k++) {
						
						int varI = lstEat[k][0];
						int varJ = lstEat[k][1];
						
						
						if (objArray[varI][varJ] == 5) {
							listCombo2.Add(new List<int>{varI, varJ});
						} else if (objArray[varI][varJ] == 7) {
							listCombo3.Add(new List<int>{varI, varJ});
						} else if (objArray[varI][varJ] == 9) {
							listCombo4.Add(new List<int>{varI, varJ});
						} else {
						
							for (int a = objBlock[varI][varJ].transform.childCount-1; a >= 0; a--) {
								if (objBlock[varI][varJ].transform.GetChild(a).name.Contains("Refresh")) {
									
									GameObject objRefresh = objBlock[varI][varJ].transform.GetChild(a).gameObject;
									objRefresh.transform.parent = null;
									
									iTween.MoveTo(objRefresh, iTween.Hash("x", txtChange.transform.position.x, "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
									
									Destroy(objRefresh, 1.5f);
									
								} else {
									Destroy(objBlock[varI][varJ].transform.GetChild(a).gameObject);
								}
							}
							
							GameObject eff = Instantiate(objEffectStar, objBlock[varI][varJ].transform.position, Quaternion.identity);
							eff.transform.parent = objAllEffect.transform;
							eff.transform.localScale = new Vector3(0.5f, 0.5f);
							
							eff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[varI][varJ]];
							
							var effP = eff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
							effP.startColor = listColorEffect[colorArray[varI][varJ]];
							
							leftright *= -1;
							
							Vector3[] use = new Vector3[3];
							
							use[0] = eff.transform.position;
							use[2] = new Vector3(posStar.position.x, posStar.position.y);
							
							use[1] = new Vector3(((use[0].x + use[2].x) / 2) + leftright, (use[0].y + use[2].y) / 2);
							
							iTween.MoveTo(eff, iTween.Hash("path", use, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
							
							iTween.ScaleTo(eff, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
							
							Destroy(eff, 2);
							
							colorArray[varI][varJ] = -1;
							
							scoreAdd++;
							
							StaticScript.AddSound(15);
							
							yield return new WaitForSeconds(0.04f);
						}
						
						// Emptied here as in the other shapes, so overlapping placements later in
						// the scan fail.
						objArray[varI][varJ] = 0;
						
					}
					
					yield return new WaitForSeconds(0.5f);
					
					UpdateScore(scoreAdd, Random.Range(0, 7));
					
					
				}
			}
		}

		if (isChangeNewType) {
			ChangeTarget();
		}
		
		// Always reset once the scan ends.
		isCalculate = false;
	}

}
