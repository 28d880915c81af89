/*
 * Four coroutines each slide one fixed shape over the grid in objArray and look for placements
 * where every covered cell is nonzero. A matched placement flashes its cells and waits. Each cell
 * is then either queued into listCombo2/3/4 or stripped of its children, with a star effect flown
 * toward posStar. Every matched cell is zeroed, and the points are reported through UpdateScore.
 * Cells are zeroed while the scan is still running, so a later placement in the same scan cannot
 * match a cleared cell again. Each coroutine calls ChangeTarget if anything was cleared, then sets
 * isCalculate to false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class ControllerChallengeScript : MonoBehaviour
{
	/// <summary>
	/// Matches a 9-cell pyramid, with pairs given as (first index, second index): (j, i+2), then
	/// (j+1, i+1..i+3), then (j+2, i..i+4). With i up to 5 and j up to 7, the highest index read is
	/// 9 in both dimensions, so both dimensions of objArray need at least 10 entries.
	/// </summary>
	IEnumerator CheckBlock1()
	{
		// Set by any match and checked once after the whole scan, so ChangeTarget runs at most
		// once per call however many shapes were cleared.
		bool isChangeNewType = false;
		for (int i = 0; i <= 5; i++)
		{
			for (int j = 0; j <= 7; j++)
			{
				bool isEat = true;
				// Holds [first, second] index pairs of the covered nonzero cells. It is used only
				// when isEat stays true, and then it holds all 9 cells.
				List<List<int>> lstEat = new List<List<int>>();
				// The apex is tested first; if it is empty, the two lower rows are not examined at
				// all for this placement.
				if (objArray[j][i+2] == 0)
					isEat = false;
				else
				{
					lstEat.Add(new List<int>(){j,i+2});
					for (int k = i+1; k <= i+3; k++)
						if (objArray[j+1][k] == 0)
							isEat = false;
						else
							lstEat.Add(new List<int>(){j+1,k});
					for (int k = i; k <= i+4; k++)
						if (objArray[j+2][k] == 0)
							isEat = false;
						else
							lstEat.Add(new List<int>(){j+2,k});

					// Example at i=0, j=0: (0,2), (1,1), (1,2), (1,3) and (2,0) through (2,4) must
					// all be nonzero, which gives 9 entries in lstEat.
					if (isEat)
					{
						StaticScript.AddSound(0);
						// Nothing in these coroutines resets countEat, so each match raises the
						// value passed to ShowCombo by one.
						countEat += 1;
						ShowCombo(countEat);
						isContainEat = true;
						isChangeNewType = true;
						// leftright starts at 2 and is negated once per star effect. The first
						// star's path therefore bends by -2 on x, the second by +2, and so on.
						// Cells taken by the combo cases do not flip it.
						int leftright = 2;
						// First pass over the cells: every matched cell gets its collider and
						// child animator enabled, sprite listColor[7] and the "isEat" trigger, all
						// before any cell is removed.
						for (int k = 0; k < lstEat.Count; k++)
						{
							int a = lstEat[k][0];
							int b = lstEat[k][1];
							objBlock[a][b].GetComponent<BoxCollider2D>().enabled = true;
							objBlock[a][b].transform.GetChild(0).GetComponent<Animator>().enabled = true;
							objBlock[a][b].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
							objBlock[a][b].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
						}
						// Gives the flash half a second before the cells are cleared one by one.
						yield return new WaitForSeconds(0.5f);

						int scoreAdd = 0;
						for (int k = 0; k < lstEat.Count; k++)
						{
							int a = lstEat[k][0];
							int b = lstEat[k][1];
							// Values 5, 7 and 9 only queue the position into a combo list, with no
							// effect or score here. Any other nonzero value is cleared with a star
							// effect and counts one point.
							switch (objArray[a][b])
							{
							case 5: listCombo2.Add(new List<int>(){a, b}); break;
							case 7: listCombo3.Add(new List<int>(){a, b}); break;
							case 9: listCombo4.Add(new List<int>(){a, b}); break;
							default:
								// Walks the children from last to first because setting a Refresh
								// child's parent to null shifts the indices after it; going
								// backwards keeps the lower indices still to be visited valid.
								for (int m = objBlock[a][b].transform.childCount-1; m >= 0; m--)
								{
									if (objBlock[a][b].transform.GetChild(m).name.Contains("Refresh"))
									{
										GameObject objRef = objBlock[a][b].transform.GetChild(m).gameObject;
										// Detached so it moves in world space toward txtChange.
										// addRefresh runs on this object when the 1-second move
										// ends, and the object itself is destroyed after 1.5
										// seconds.
										objRef.transform.parent = null;
										iTween.MoveTo(objRef, iTween.Hash("x", txtChange.transform.position.x, "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
										Destroy(objRef, 1.5f);
									}
									else
										Destroy(objBlock[a][b].transform.GetChild(m).gameObject);
								}
								GameObject eff = Instantiate(objEffectStar, objBlock[a][b].transform.position, Quaternion.identity);
								eff.transform.parent = objAllEffect.transform;
								eff.transform.localScale = new Vector3(0.5f, 0.5f);
								// The cell's colorArray value picks both the star sprite and the
								// particle start colour, so it must be read before the cell is set
								// to -1 below.
								eff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[a][b]];
								var effP = eff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
								effP.startColor = listColorEffect[colorArray[a][b]];
								leftright *= -1;
								// Three-point path: block position, a control point at the
								// midpoint shifted sideways by leftright, then posStar. Example:
								// from (0,0) to (4,6) with leftright -2, the middle point is
								// (0,3).
								Vector3[] use = new Vector3[3];
								use[0] = eff.transform.position;
								use[2] = new Vector3(posStar.position.x, posStar.position.y);
								use[1] = new Vector3((use[0].x+use[2].x)/2+leftright, (use[0].y+use[2].y)/2);
								// Each star reaches posStar after 1.5 seconds and then calls
								// addScore on this object. Destroy after 2 seconds leaves time for
								// both tweens to finish.
								iTween.MoveTo(eff, iTween.Hash("path", use, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
								iTween.ScaleTo(eff, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
								Destroy(eff, 2);

								colorArray[a][b] = -1;
								scoreAdd ++;
								StaticScript.AddSound(15);
								// Staggers the stars. A 9-cell match with no combo values adds
								// 0.36 seconds.
								yield return new WaitForSeconds(0.04f);
								break;
							}
							// Every matched cell is zeroed, combo cells included. This is what
							// stops later placements in this scan from matching the same cells.
							objArray[a][b] = 0;
						}
						yield return new WaitForSeconds(0.5f);
						// scoreAdd counts only cells cleared by the default branch. With int
						// arguments, Random.Range returns 0 to 6 here.
						UpdateScore(scoreAdd, Random.Range(0, 7));
					}
				}
			}
		}
		if (isChangeNewType)
			ChangeTarget();
		// Reset only after the whole scan and all its waits have finished, so its value is
		// unchanged while animations are running.
		isCalculate = false;
	}

	/// <summary>
	/// Matches a 13-cell band: second indices i..i+3 in row j, i..i+4 in row j+1 and i..i+3 in row
	/// j+2. All three rows are always tested, with no early skip. Clearing follows the same steps
	/// as CheckBlock1.
	/// </summary>
	IEnumerator CheckBlock2()
	{
		bool isChangeNewType = false;
		for (int i = 0; i <= 5; i++)
		{
			for (int j = 0; j <= 7; j++)
			{
				bool isEat = true;
				List<List<int>> lstEat = new List<List<int>>();
				for (int k = i; k <= i+3; k++)
					if (objArray[j][k] == 0)
						isEat = false;
					else
						lstEat.Add(new List<int>(){j,k});
				for (int k = i; k <= i+4; k++)
					if (objArray[j+1][k] == 0)
						isEat = false;
					else
						lstEat.Add(new List<int>(){j+1,k});
				for (int k = i; k <= i+3; k++)
					if (objArray[j+2][k] == 0)
						isEat = false;
					else
						lstEat.Add(new List<int>(){j+2,k});

				// Example at i=2, j=5: rows 5 and 7 need second indices 2..5 and row 6 needs 2..6,
				// 13 cells in all.
				if (isEat)
				{
					StaticScript.AddSound(0);
					countEat += 1;
					ShowCombo(countEat);
					isContainEat = true;
					isChangeNewType = true;
					// Reset for each match, so every match's first star bends toward -2.
					int leftright = 2;
					for (int k = 0; k < lstEat.Count; k++)
					{
						int a = lstEat[k][0];
						int b = lstEat[k][1];
						objBlock[a][b].GetComponent<BoxCollider2D>().enabled = true;
						objBlock[a][b].transform.GetChild(0).GetComponent<Animator>().enabled = true;
						objBlock[a][b].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
						objBlock[a][b].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
					}
					yield return new WaitForSeconds(0.5f);

					int scoreAdd = 0;
					for (int k = 0; k < lstEat.Count; k++)
					{
						int a = lstEat[k][0];
						int b = lstEat[k][1];
						switch (objArray[a][b])
						{
						case 5: listCombo2.Add(new List<int>(){a, b}); break;
						case 7: listCombo3.Add(new List<int>(){a, b}); break;
						case 9: listCombo4.Add(new List<int>(){a, b}); break;
						default:
							// Backward walk for the same reason as in CheckBlock1: detaching a
							// Refresh child shifts later indices.
							for (int m = objBlock[a][b].transform.childCount-1; m >= 0; m--)
							{
								if (objBlock[a][b].transform.GetChild(m).name.Contains("Refresh"))
								{
									GameObject objRef = objBlock[a][b].transform.GetChild(m).gameObject;
									objRef.transform.parent = null;
									iTween.MoveTo(objRef, iTween.Hash("x", txtChange.transform.position.x, "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
									Destroy(objRef, 1.5f);
								}
								else
									Destroy(objBlock[a][b].transform.GetChild(m).gameObject);
							}
							GameObject eff = Instantiate(objEffectStar, objBlock[a][b].transform.position, Quaternion.identity);
							eff.transform.parent = objAllEffect.transform;
							eff.transform.localScale = new Vector3(0.5f, 0.5f);
							eff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[a][b]];
							var effP = eff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
							effP.startColor = listColorEffect[colorArray[a][b]];
							leftright *= -1;
							Vector3[] use = new Vector3[3];
							use[0] = eff.transform.position;
							use[2] = new Vector3(posStar.position.x, posStar.position.y);
							use[1] = new Vector3((use[0].x+use[2].x)/2+leftright, (use[0].y+use[2].y)/2);
							iTween.MoveTo(eff, iTween.Hash("path", use, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
							iTween.ScaleTo(eff, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
							Destroy(eff, 2);

							colorArray[a][b] = -1;
							scoreAdd ++;
							StaticScript.AddSound(15);
							// A 13-cell match with no combo values adds 0.52 seconds of
							// staggering.
							yield return new WaitForSeconds(0.04f);
							break;
						}
						// Zeroing here keeps overlapping bands found later in this scan from
						// re-matching these cells.
						objArray[a][b] = 0;
					}
					yield return new WaitForSeconds(0.5f);
					UpdateScore(scoreAdd, Random.Range(0, 7));
				}
			}
		}
		if (isChangeNewType)
			ChangeTarget();
		isCalculate = false;
	}

	/// <summary>
	/// Matches a solid 4x4 square of 16 cells at first indices j..j+3 and second indices i..i+3.
	/// Both i and j run to 6, so the last square reaches index 9.
	/// </summary>
	IEnumerator CheckBlock3()
	{
		bool isChangeNewType = false;
		for (int i = 0; i <= 6; i++)
		{
			for (int j = 0; j <= 6; j++)
			{
				bool isEat = true;
				List<List<int>> lstEat = new List<List<int>>();
				for (int k = i; k <= i+3; k++)
					if (objArray[j][k] == 0)
						isEat = false;
					else
						lstEat.Add(new List<int>(){j,k});
				for (int k = i; k <= i+3; k++)
					if (objArray[j+1][k] == 0)
						isEat = false;
					else
						lstEat.Add(new List<int>(){j+1,k});
				for (int k = i; k <= i+3; k++)
					if (objArray[j+2][k] == 0)
						isEat = false;
					else
						lstEat.Add(new List<int>(){j+2,k});
				for (int k = i; k <= i+3; k++)
					if (objArray[j+3][k] == 0)
						isEat = false;
					else
						lstEat.Add(new List<int>(){j+3,k});

				// Example at i=6, j=6: the square covers indices 6..9 in both dimensions, 16
				// entries in lstEat.
				if (isEat)
				{
					StaticScript.AddSound(0);
					countEat += 1;
					ShowCombo(countEat);
					isContainEat = true;
					isChangeNewType = true;
					int leftright = 2;
					for (int k = 0; k < lstEat.Count; k++)
					{
						int a = lstEat[k][0];
						int b = lstEat[k][1];
						objBlock[a][b].GetComponent<BoxCollider2D>().enabled = true;
						objBlock[a][b].transform.GetChild(0).GetComponent<Animator>().enabled = true;
						objBlock[a][b].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
						objBlock[a][b].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
					}
					yield return new WaitForSeconds(0.5f);

					int scoreAdd = 0;
					for (int k = 0; k < lstEat.Count; k++)
					{
						int a = lstEat[k][0];
						int b = lstEat[k][1];
						// A square made only of 5, 7 and 9 values adds no score, and scoreAdd
						// stays 0 for UpdateScore.
						switch (objArray[a][b])
						{
						case 5: listCombo2.Add(new List<int>(){a, b}); break;
						case 7: listCombo3.Add(new List<int>(){a, b}); break;
						case 9: listCombo4.Add(new List<int>(){a, b}); break;
						default:
							for (int m = objBlock[a][b].transform.childCount-1; m >= 0; m--)
							{
								if (objBlock[a][b].transform.GetChild(m).name.Contains("Refresh"))
								{
									GameObject objRef = objBlock[a][b].transform.GetChild(m).gameObject;
									objRef.transform.parent = null;
									iTween.MoveTo(objRef, iTween.Hash("x", txtChange.transform.position.x, "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
									Destroy(objRef, 1.5f);
								}
								else
									Destroy(objBlock[a][b].transform.GetChild(m).gameObject);
							}
							GameObject eff = Instantiate(objEffectStar, objBlock[a][b].transform.position, Quaternion.identity);
							eff.transform.parent = objAllEffect.transform;
							eff.transform.localScale = new Vector3(0.5f, 0.5f);
							eff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[a][b]];
							var effP = eff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
							effP.startColor = listColorEffect[colorArray[a][b]];
							leftright *= -1;
							Vector3[] use = new Vector3[3];
							use[0] = eff.transform.position;
							use[2] = new Vector3(posStar.position.x, posStar.position.y);
							use[1] = new Vector3((use[0].x+use[2].x)/2+leftright, (use[0].y+use[2].y)/2);
							iTween.MoveTo(eff, iTween.Hash("path", use, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
							iTween.ScaleTo(eff, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
							Destroy(eff, 2);

							colorArray[a][b] = -1;
							scoreAdd ++;
							StaticScript.AddSound(15);
							// Sixteen default cells add 0.64 seconds of staggering.
							yield return new WaitForSeconds(0.04f);
							break;
						}
						objArray[a][b] = 0;
					}
					yield return new WaitForSeconds(0.5f);
					UpdateScore(scoreAdd, Random.Range(0, 7));
				}
			}
		}
		// Runs only when at least one square was cleared in this call.
		if (isChangeNewType)
			ChangeTarget();
		isCalculate = false;
	}

	/// <summary>
	/// Matches an 11-cell S-like path: rows j, j+2 and j+4 each need second indices i..i+2, joined
	/// by a single cell at i on row j+1 and at i+2 on row j+3. i runs to 7 and j to 5, so indices
	/// reach 9 in both dimensions.
	/// </summary>
	IEnumerator CheckBlock4()
	{
		bool isChangeNewType = false;
		for (int i = 0; i <= 7; i++)
		{
			for (int j = 0; j <= 5; j++)
			{
				bool isEat = true;
				List<List<int>> lstEat = new List<List<int>>();
				for (int k = i; k <= i+2; k++)
					if (objArray[j][k] == 0)
						isEat = false;
					else
						lstEat.Add(new List<int>(){j,k});

				// An empty left connector at j+1 skips rows j+2 to j+4. An empty right connector
				// at j+3 likewise skips row j+4.
				if (objArray[j+1][i] == 0)
					isEat = false;
				else
				{
					lstEat.Add(new List<int>(){j+1,i});
					for (int k = i; k <= i+2; k++)
						if (objArray[j+2][k] == 0)
							isEat = false;
						else
							lstEat.Add(new List<int>(){j+2,k});

					if (objArray[j+3][i+2] == 0)
						isEat = false;
					else
					{
						// Example at i=0, j=0: (0,0..2), (1,0), (2,0..2), (3,2) and (4,0..2) make
						// the 11 entries.
						lstEat.Add(new List<int>(){j+3,i+2});
						for (int k = i; k <= i+2; k++)
							if (objArray[j+4][k] == 0)
								isEat = false;
							else
								lstEat.Add(new List<int>(){j+4,k});

						// isEat can still be false here: the first row and the row at j+2 are
						// tested without skipping, so an empty cell there only clears the flag.
						if (isEat)
						{
							StaticScript.AddSound(0);
							countEat += 1;
							ShowCombo(countEat);
							isContainEat = true;
							isChangeNewType = true;
							int leftright = 2;
							for (int k = 0; k < lstEat.Count; k++)
							{
								int a = lstEat[k][0];
								int b = lstEat[k][1];
								objBlock[a][b].GetComponent<BoxCollider2D>().enabled = true;
								objBlock[a][b].transform.GetChild(0).GetComponent<Animator>().enabled = true;
								objBlock[a][b].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
								objBlock[a][b].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
							}
							yield return new WaitForSeconds(0.5f);

							int scoreAdd = 0;
							for (int k = 0; k < lstEat.Count; k++)
							{
								int a = lstEat[k][0];
								int b = lstEat[k][1];
								switch (objArray[a][b])
								{
								case 5: listCombo2.Add(new List<int>(){a, b}); break;
								case 7: listCombo3.Add(new List<int>(){a, b}); break;
								case 9: listCombo4.Add(new List<int>(){a, b}); break;
								default:
									for (int m = objBlock[a][b].transform.childCount-1; m >= 0; m--)
									{
										if (objBlock[a][b].transform.GetChild(m).name.Contains("Refresh"))
										{
											GameObject objRef = objBlock[a][b].transform.GetChild(m).gameObject;
											objRef.transform.parent = null;
											iTween.MoveTo(objRef, iTween.Hash("x", txtChange.transform.position.x, "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
											Destroy(objRef, 1.5f);
										}
										else
											Destroy(objBlock[a][b].transform.GetChild(m).gameObject);
									}
									GameObject eff = Instantiate(objEffectStar, objBlock[a][b].transform.position, Quaternion.identity);
									eff.transform.parent = objAllEffect.transform;
									eff.transform.localScale = new Vector3(0.5f, 0.5f);
									eff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[a][b]];
									var effP = eff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
									effP.startColor = listColorEffect[colorArray[a][b]];
									// The sideways bend alternates across this match's default
									// cells, as in the other shapes.
									leftright *= -1;
									Vector3[] use = new Vector3[3];
									use[0] = eff.transform.position;
									use[2] = new Vector3(posStar.position.x, posStar.position.y);
									use[1] = new Vector3((use[0].x+use[2].x)/2+leftright, (use[0].y+use[2].y)/2);
									iTween.MoveTo(eff, iTween.Hash("path", use, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
									iTween.ScaleTo(eff, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
									Destroy(eff, 2);

									colorArray[a][b] = -1;
									scoreAdd ++;
									StaticScript.AddSound(15);
									// Eleven default cells add 0.44 seconds of staggering.
									yield return new WaitForSeconds(0.04f);
									break;
								}
								// Zeroed after the switch, so combo cells are cleared from the
								// grid as well.
								objArray[a][b] = 0;
							}
							yield return new WaitForSeconds(0.5f);
							// Called once per matched shape, after the last star has been launched
							// and the extra half-second wait.
							UpdateScore(scoreAdd, Random.Range(0, 7));
						}
					}
				}
			}
		}
		if (isChangeNewType)
			ChangeTarget();
		// Set on every path, whether or not any shape matched.
		isCalculate = false;
	}
}
