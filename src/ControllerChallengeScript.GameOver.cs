/*
 * Handles the end-of-turn side of challenge mode on a 10×10 grid: objArray holds cell values (0
 * means empty), objBlock holds the cell objects and colorArray holds colour indices. CheckGameOver
 * asks CanPlace, and through it one Block scan per shape index, whether each of the three tray
 * pieces still fits anywhere. When none fits and no refreshes remain, it offers a rewarded prompt,
 * a wand panel or a shop panel, or it runs OnGameOver, which greys the board and wipes the saved
 * challenge keys. OnUsedWand empties the grid and re-runs CheckGameOver, the hammer methods swap
 * which cells keep colliders, and CheckBlock0 clears a stepped twelve-cell pattern that feeds
 * score, combo lists and refresh pickups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class ControllerChallengeScript : MonoBehaviour
{
	/// <summary>
	/// Runs as the iTween oncomplete callback of each star effect sent from a cleared cell in
	/// CheckBlock0. It spawns a heart effect at posStar under objAllEffect, removes it after 4
	/// seconds and plays sound 3.
	/// </summary>
	private void addScore()
	{
		GameObject heart2 = Instantiate(effectHeart2, new Vector3(posStar.position.x, posStar.position.y), Quaternion.identity);
		heart2.transform.parent = objAllEffect.transform;
		Destroy(heart2, 4f);
		StaticScript.AddSound(3);
	}

	/// <summary>
	/// Runs as the iTween oncomplete callback when a Refresh piece from a cleared cell reaches
	/// txtChange. The refresh count is capped at 5, so a piece arriving at 5 adds nothing. Each
	/// gain is saved under countresetC, and txtMax is shown only when the count lands exactly on 5.
	/// </summary>
	public void addRefresh()
	{
		if (StaticScript.countChangeChallenge < 5)
		{
			StaticScript.AddSound(16);
			StaticScript.countChangeChallenge++;
			PlayerPrefs.SetInt("countresetC", StaticScript.countChangeChallenge);
			txtChange.text = StaticScript.countChangeChallenge.ToString();
			if (StaticScript.countChangeChallenge == 5)
			{
				txtMax.SetActive(true);
			}
			else
			{
				txtMax.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Re-tests the three tray pieces against the grid: posBlockInScene holds each slot's shape
	/// index and listBlockInScene holds its object. A piece that cannot fit is sent to its over
	/// animation, and one that fits again is sent back to default. Each trigger fires only when the
	/// animator is not already in the matching state, so the animation is not restarted on every
	/// call. The round ends only when no piece fits and countChangeChallenge is 0; with any refresh
	/// left, the else branch runs instead.
	/// </summary>
	public void CheckGameOver(bool isOpen = false)
	{
		bool gameOver = true;
		if (CanPlace(posBlockInScene[0]))
		{
			gameOver = false;
			if (listBlockInScene[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
			{
				listBlockInScene[0].GetComponent<Animator>().SetTrigger("isDefault");
			}
		}
		else if (!listBlockInScene[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
		{
			listBlockInScene[0].GetComponent<Animator>().SetTrigger("isOver");
		}
		if (CanPlace(posBlockInScene[1]))
		{
			gameOver = false;
			if (listBlockInScene[1].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
			{
				listBlockInScene[1].GetComponent<Animator>().SetTrigger("isDefault");
			}
		}
		else if (!listBlockInScene[1].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
		{
			listBlockInScene[1].GetComponent<Animator>().SetTrigger("isOver");
		}
		if (CanPlace(posBlockInScene[2]))
		{
			gameOver = false;
			if (listBlockInScene[2].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
			{
				listBlockInScene[2].GetComponent<Animator>().SetTrigger("isDefault");
			}
		}
		else if (!listBlockInScene[2].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
		{
			listBlockInScene[2].GetComponent<Animator>().SetTrigger("isOver");
		}
		if (gameOver && StaticScript.countChangeChallenge == 0)
		{
			Debug.Log(StaticScript.countPopupAddChange + "-" + StaticScript.countShowPopupAddChange + "-" + StaticScript.isEnableDeadVideo);
			// The rewarded prompt is considered only while StaticScript.reward reports loaded and
			// the prompt has not been shown this game. The isEnableDeadVideoC flag, saved as
			// deadvideoC, stays set until OnGameOver clears it.
			if (StaticScript.reward.IsLoaded() && !StaticScript.isEnableDeadVideoC)
			{
				StaticScript.countPopupAddChange++;
				// countPopupAddChange counts qualifying dead ends, and the prompt fires when it
				// reaches countShowPopupAddChange. A new threshold is then drawn from
				// lstShowPopupAddChange and removed from it, so no threshold repeats until the
				// list is used up.
				if (StaticScript.countPopupAddChange == StaticScript.countShowPopupAddChange)
				{
					StaticScript.countPopupAddChange = 0;
					int index = Random.Range(0, StaticScript.lstShowPopupAddChange.Count);
					StaticScript.countShowPopupAddChange = StaticScript.lstShowPopupAddChange[index];
					StaticScript.lstShowPopupAddChange.RemoveAt(index);
					// Refills the list once it is empty. The int overload of Random.Range(1, 4)
					// yields 1, 2 or 3, and duplicates are skipped, so the loop ends with 1, 2 and
					// 3 in random order. For example, draws 2, 2, 3, 1 give the list [2, 3, 1].
					if (StaticScript.lstShowPopupAddChange.Count == 0)
					{
						while (StaticScript.lstShowPopupAddChange.Count < 3)
						{
							Debug.Log("a");
							int interval = Random.Range(1, 4);
							if (!StaticScript.lstShowPopupAddChange.Contains(interval))
							{
								StaticScript.lstShowPopupAddChange.Add(interval);
							}
							Debug.Log("b");
						}
					}
					PlayerPrefs.SetInt("deadvideoC", 1);
					StaticScript.isEnableDeadVideoC = true;
					panelAds.SetActive(true);
				}
				else if (!isUseWand)
				{
					if (StaticScript.countWand > 0)
					{
						panelWand.SetActive(true);
					}
					else
					{
						panelAskShop.SetActive(true);
					}
				}
				else
				{
					StartCoroutine(OnGameOver());
				}
			}
			else if (!isUseWand)
			{
				if (StaticScript.countWand > 0)
				{
					panelWand.SetActive(true);
				}
				else
				{
					panelAskShop.SetActive(true);
				}
			}
			else
			{
				StartCoroutine(OnGameOver());
			}
		}
		else
		{
			// Not over: this lowers the same flag CheckBlock0 lowers when it finishes. When called
			// with isOpen, OnStartAnimation is delayed by 0.1 seconds.
			isCalculate = false;
			if (isOpen)
			{
				Invoke("OnStartAnimation", 0.1f);
			}
		}
	}

	/// <summary>
	/// Coroutine that ends a challenge game. It greys the board cell by cell, shows the final and
	/// best scores, then removes the saved keys of the running game and resets its in-memory flags
	/// and score.
	/// </summary>
	public IEnumerator OnGameOver()
	{
		StaticScript.DisableSound();
		StaticScript.AddSound(7);
		// Every occupied cell's first child gets sprOver, one cell per 0.01 seconds in row order.
		// A board with 40 filled cells therefore takes about 0.4 seconds before the half-second
		// pause.
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				if (objBlock[i][j].transform.childCount > 0)
				{
					objBlock[i][j].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = sprOver;
					yield return new WaitForSeconds(0.01f);
				}
			}
		}
		yield return new WaitForSeconds(0.5f);
		// The format groups thousands, and each comma is then swapped for a dot. Under a culture
		// that groups with commas, 1234567 becomes 1,234,567 and shows as 1.234.567; values under
		// 1000 are unchanged.
		txtScoreDead.text = StaticScript.scoreChallenge.ToString("#,##0").Replace(',', '.');
		txtHighDead.text = StaticScript.bestChallenge.ToString("#,##0").Replace(',', '.');
		// The per-game flags are reset in memory and in PlayerPrefs, including the dead-video flag
		// CheckGameOver tests and the Cusewand key OnUsedWand writes.
		StaticScript.isEnableDeadVideoC = false;
		StaticScript.isEnableVideo10C = false;
		StaticScript.isEnableVideo32C = false;
		PlayerPrefs.DeleteKey("videoC");
		PlayerPrefs.DeleteKey("deadvideoC");
		PlayerPrefs.DeleteKey("Cusewand");
		PlayerPrefs.DeleteKey("counttarget");
		PlayerPrefs.DeleteKey("Ccountcreate");
		// Cell keys are built by plain concatenation of both indices, so row 3, column 7 gives
		// CobjArray37. Both indices stay at 9 or below, so each of the 100 keys is distinct.
		for (int k = 0; k < 10; k++)
		{
			for (int l = 0; l < 10; l++)
			{
				PlayerPrefs.DeleteKey("CobjArray" + k + l);
				PlayerPrefs.DeleteKey("CcolorArray" + k + l);
			}
		}
		PlayerPrefs.DeleteKey("Cblock1");
		PlayerPrefs.DeleteKey("Cblock2");
		PlayerPrefs.DeleteKey("Cblock3");
		PlayerPrefs.DeleteKey("Ccolor1");
		PlayerPrefs.DeleteKey("Ccolor2");
		PlayerPrefs.DeleteKey("Ccolor3");
		PlayerPrefs.DeleteKey("scoreC");
		// The saved refresh count is written as 3 rather than deleted.
		PlayerPrefs.SetInt("countresetC", 3);
		StaticScript.scoreChallenge = 0;
		// countRate counts finished games. While the rate preference is still 0, every third game
		// (3, 6, 9 and so on) opens cvRate instead of cvGameOver.
		StaticScript.countRate++;
		if (PlayerPrefs.GetInt("rate") == 0 && StaticScript.countRate % 3 == 0)
		{
			cvRate.SetActive(true);
		}
		else
		{
			cvGameOver.SetActive(true);
		}
	}

	/// <summary>
	/// Coroutine run when a wand is used. It empties the whole grid and marks the wand as used,
	/// both in memory and under Cusewand, so a later dead end in CheckGameOver goes straight to
	/// OnGameOver. It then re-checks the tray, and isPlay stays true for the whole run.
	/// </summary>
	public IEnumerator OnUsedWand()
	{
		StaticScript.isPlay = true;
		txtWand.text = StaticScript.countWand.ToString();
		isUseWand = true;
		PlayerPrefs.SetInt("Cusewand", 1);
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				objBlock[i][j].GetComponent<BoxCollider2D>().enabled = true;
				if (objArray[i][j] != 0)
				{
					// Children are walked from the last index down, and each is scaled to zero and
					// destroyed after the same 0.3 seconds. The sound and the 0.05-second step
					// happen once per filled cell, not once per child.
					for (int k = objBlock[i][j].transform.childCount - 1; k >= 0; k--)
					{
						iTween.ScaleTo(objBlock[i][j].transform.GetChild(k).gameObject, Vector3.zero, 0.3f);
						Destroy(objBlock[i][j].transform.GetChild(k).gameObject, 0.3f);
					}
					StaticScript.AddSound(15);
					yield return new WaitForSeconds(0.05f);
				}
				// Every cell, filled or not, is reset to 0 with colour -1, the same empty markers
				// CheckBlock0 writes.
				objArray[i][j] = 0;
				colorArray[i][j] = -1;
			}
		}
		// The wait matches the 0.3-second scale-and-destroy, so the pieces are gone before
		// CheckGameOver runs. With every cell at 0, each Block scan finds room.
		yield return new WaitForSeconds(0.3f);
		CheckGameOver(false);
		StaticScript.isPlay = false;
	}

	/// <summary>
	/// Puts the board into hammer mode. The refresh button and the three tray pieces are disabled,
	/// their animators are stopped and they are drawn at half alpha. Only filled cells keep an
	/// enabled collider.
	/// </summary>
	public void EnableHammer()
	{
		btnChange.interactable = false;
		for (int i = 0; i < 3; i++)
		{
			listBlockInScene[i].GetComponent<BoxCollider2D>().enabled = false;
			btnChange.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
			listBlockInScene[i].GetComponent<Animator>().enabled = false;
			for (int j = 0; j < listBlockInScene[i].transform.childCount; j++)
			{
				listBlockInScene[i].transform.GetChild(j).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
			}
		}
		for (int k = 0; k < 10; k++)
		{
			for (int l = 0; l < 10; l++)
			{
				if (objArray[k][l] != 0)
				{
					objBlock[k][l].GetComponent<BoxCollider2D>().enabled = true;
				}
				else
				{
					objBlock[k][l].GetComponent<BoxCollider2D>().enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Leaves hammer mode by restoring the button, the tray colliders and the animators. It inverts
	/// the cell colliders so empty cells get one and filled cells lose it, the opposite of
	/// EnableHammer.
	/// </summary>
	public void DisableHammer()
	{
		btnChange.interactable = true;
		btnChange.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		for (int i = 0; i < 3; i++)
		{
			listBlockInScene[i].GetComponent<BoxCollider2D>().enabled = true;
			listBlockInScene[i].GetComponent<Animator>().enabled = true;
		}
		for (int j = 0; j < 10; j++)
		{
			for (int k = 0; k < 10; k++)
			{
				if (objArray[j][k] != 0)
				{
					objBlock[j][k].GetComponent<BoxCollider2D>().enabled = false;
				}
				else
				{
					objBlock[j][k].GetComponent<BoxCollider2D>().enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Applies the hammer to cell (x, y) by starting CheckBlockInScene with an empty string, true
	/// and the coordinates. It then spends one hammer, saves the count under hammer, updates the
	/// label and returns the button to its default animation. The coroutine's first step runs
	/// before the count changes.
	/// </summary>
	public void UsedHammer(int x, int y)
	{
		StartCoroutine(CheckBlockInScene(string.Empty, true, x, y));
		StaticScript.countHammer--;
		PlayerPrefs.SetInt("hammer", StaticScript.countHammer);
		txtHammer.text = StaticScript.countHammer.ToString();
		StaticScript.isUseHammer = false;
		btnHammer.GetComponent<Animator>().SetTrigger("isDefault");
	}

	public void UpdateUIHammerWand()
	{
		// Only copies both tool counts into their labels; nothing is saved here.
		txtHammer.text = StaticScript.countHammer.ToString();
		txtWand.text = StaticScript.countWand.ToString();
	}

	/// <summary>
	/// Maps a shape index from posBlockInScene to the scan for that shape; indices run from 0 to
	/// 32. Any other value matches no case and returns false, which CheckGameOver treats as that
	/// piece not fitting.
	/// </summary>
	private bool CanPlace(int typeBlock)
	{
		bool result = false;
		switch (typeBlock)
		{
		case 0:
			result = Block1();
			break;
		case 1:
			result = Block21();
			break;
		case 2:
			result = Block22();
			break;
		case 3:
			result = Block31();
			break;
		case 4:
			result = Block32();
			break;
		case 5:
			result = Block33();
			break;
		case 6:
			result = Block34();
			break;
		case 7:
			result = Block35();
			break;
		case 8:
			result = Block36();
			break;
		case 9:
			result = Block41();
			break;
		case 10:
			result = Block42();
			break;
		case 11:
			result = Block43();
			break;
		case 12:
			result = Block44();
			break;
		case 13:
			result = Block45();
			break;
		case 14:
			result = Block46();
			break;
		case 15:
			result = Block47();
			break;
		case 16:
			result = Block48();
			break;
		case 17:
			result = Block49();
			break;
		case 18:
			result = Block410();
			break;
		case 19:
			result = Block411();
			break;
		case 20:
			result = Block412();
			break;
		case 21:
			result = Block413();
			break;
		case 22:
			result = Block414();
			break;
		case 23:
			result = Block415();
			break;
		case 24:
			result = Block416();
			break;
		case 25:
			result = Block417();
			break;
		case 26:
			result = Block418();
			break;
		case 27:
			result = Block419();
			break;
		case 28:
			result = Block51();
			break;
		case 29:
			result = Block52();
			break;
		case 30:
			result = Block53();
			break;
		case 31:
			result = Block54();
			break;
		case 32:
			result = Block9();
			break;
		}
		return result;
	}

	/// <summary>
	/// Each Block scan below tries every anchor (i, j) at which the shape's bounding box stays
	/// inside the grid. It returns true at the first anchor whose covered cells are all 0, and
	/// false means no spot is left. This one covers a single cell, so it is true while any cell is
	/// empty.
	/// </summary>
	private bool Block1()
	{
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				if (objArray[i][j] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Checks two cells side by side along the second index; j stops at 8 so j + 1 never passes 9.
	/// </summary>
	private bool Block21()
	{
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (objArray[i][j] == 0 && objArray[i][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Checks the same pair along the first index, so i stops at 8.
	/// </summary>
	private bool Block22()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				if (objArray[i][j] == 0 && objArray[i + 1][j] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block31()
	{
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (objArray[i][j] == 0 && objArray[i][j + 1] == 0 && objArray[i][j + 2] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block32()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				if (objArray[i][j] == 0 && objArray[i + 1][j] == 0 && objArray[i + 2][j] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Each of the four three-cell shapes from here takes three corners of a 2×2 square, with
	/// anchors from 0 to 8 on both axes. This one leaves out (i + 1, j + 1).
	/// </summary>
	private bool Block33()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (objArray[i][j] == 0 && objArray[i][j + 1] == 0 && objArray[i + 1][j] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block34()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (objArray[i][j] == 0 && objArray[i][j + 1] == 0 && objArray[i + 1][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block35()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (objArray[i][j] == 0 && objArray[i + 1][j] == 0 && objArray[i + 1][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block36()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (objArray[i][j + 1] == 0 && objArray[i + 1][j] == 0 && objArray[i + 1][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Checks four cells in a line along the first index; i goes up to 6 so i + 3 stays at 9 or
	/// less.
	/// </summary>
	private bool Block41()
	{
		for (int i = 0; i < 7; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				if (objArray[i][j] == 0 && objArray[i + 1][j] == 0 && objArray[i + 2][j] == 0 && objArray[i + 3][j] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block42()
	{
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 7; j++)
			{
				if (objArray[i][j] == 0 && objArray[i][j + 1] == 0 && objArray[i][j + 2] == 0 && objArray[i][j + 3] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Checks a 2×2 square.
	/// </summary>
	private bool Block43()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (objArray[i][j] == 0 && objArray[i][j + 1] == 0 && objArray[i + 1][j] == 0 && objArray[i + 1][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The next several checks pair a row of three with one extra cell on the other row, so j stops
	/// at 7 and i at 8. This one is (i, j) above the full row i + 1.
	/// </summary>
	private bool Block44()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (objArray[i][j] == 0 && objArray[i + 1][j] == 0 && objArray[i + 1][j + 1] == 0 && objArray[i + 1][j + 2] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block45()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (objArray[i][j + 1] == 0 && objArray[i + 1][j] == 0 && objArray[i + 1][j + 1] == 0 && objArray[i + 1][j + 2] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block46()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (objArray[i][j + 2] == 0 && objArray[i + 1][j] == 0 && objArray[i + 1][j + 1] == 0 && objArray[i + 1][j + 2] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block47()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (objArray[i][j] == 0 && objArray[i][j + 1] == 0 && objArray[i][j + 2] == 0 && objArray[i + 1][j] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block48()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (objArray[i][j] == 0 && objArray[i][j + 1] == 0 && objArray[i][j + 2] == 0 && objArray[i + 1][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block49()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (objArray[i][j] == 0 && objArray[i][j + 1] == 0 && objArray[i][j + 2] == 0 && objArray[i + 1][j + 2] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The checks up to Block419 stand the shape upright: three rows by two columns, so i stops at
	/// 7 and j at 8.
	/// </summary>
	private bool Block410()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (objArray[i][j] == 0 && objArray[i + 1][j] == 0 && objArray[i + 2][j] == 0 && objArray[i + 2][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block411()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (objArray[i][j] == 0 && objArray[i + 1][j] == 0 && objArray[i + 2][j] == 0 && objArray[i + 1][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block412()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (objArray[i][j] == 0 && objArray[i + 1][j] == 0 && objArray[i + 2][j] == 0 && objArray[i][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block413()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (objArray[i][j] == 0 && objArray[i][j + 1] == 0 && objArray[i + 1][j + 1] == 0 && objArray[i + 2][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block414()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (objArray[i][j + 1] == 0 && objArray[i + 1][j] == 0 && objArray[i + 1][j + 1] == 0 && objArray[i + 2][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block415()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (objArray[i][j + 1] == 0 && objArray[i + 1][j + 1] == 0 && objArray[i + 2][j] == 0 && objArray[i + 2][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block416()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (objArray[i][j + 1] == 0 && objArray[i][j + 2] == 0 && objArray[i + 1][j] == 0 && objArray[i + 1][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block417()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (objArray[i][j] == 0 && objArray[i][j + 1] == 0 && objArray[i + 1][j + 1] == 0 && objArray[i + 1][j + 2] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block418()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (objArray[i][j] == 0 && objArray[i + 1][j] == 0 && objArray[i + 1][j + 1] == 0 && objArray[i + 2][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block419()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (objArray[i][j + 1] == 0 && objArray[i + 1][j] == 0 && objArray[i + 1][j + 1] == 0 && objArray[i + 2][j] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Checks five-cell corner shapes inside a 3×3 box, with anchors from 0 to 7 on both axes. This
	/// one is column j plus row i + 2.
	/// </summary>
	private bool Block51()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (objArray[i][j] == 0 && objArray[i + 1][j] == 0 && objArray[i + 2][j] == 0 && objArray[i + 2][j + 1] == 0 && objArray[i + 2][j + 2] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block52()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (objArray[i][j] == 0 && objArray[i][j + 1] == 0 && objArray[i][j + 2] == 0 && objArray[i + 1][j] == 0 && objArray[i + 2][j] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block53()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (objArray[i][j] == 0 && objArray[i][j + 1] == 0 && objArray[i][j + 2] == 0 && objArray[i + 1][j + 2] == 0 && objArray[i + 2][j + 2] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block54()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (objArray[i][j + 2] == 0 && objArray[i + 1][j + 2] == 0 && objArray[i + 2][j] == 0 && objArray[i + 2][j + 1] == 0 && objArray[i + 2][j + 2] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Checks a full 3×3 square; all nine cells must be empty.
	/// </summary>
	private bool Block9()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (objArray[i][j] == 0 && objArray[i][j + 1] == 0 && objArray[i][j + 2] == 0 && objArray[i + 1][j] == 0 && objArray[i + 1][j + 1] == 0 && objArray[i + 1][j + 2] == 0 && objArray[i + 2][j] == 0 && objArray[i + 2][j + 1] == 0 && objArray[i + 2][j + 2] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Coroutine that scans for a stepped shape of twelve filled cells across the consecutive
	/// first-index rows j, j + 1 and j + 2. The shape has two cells at second index i + 2 to i + 3,
	/// four at i + 1 to i + 4, and six at i to i + 5. The bounds i ≤ 4 and j ≤ 7 keep i + 5 and j +
	/// 2 within 9. Each match is cleared in place and scanning continues, and because cleared cells
	/// become 0, an overlapping window cannot match again.
	/// </summary>
	private IEnumerator CheckBlock0()
	{
		bool isChangeNewType = false;
		for (int i = 0; i <= 4; i++)
		{
			for (int j = 0; j <= 7; j++)
			{
				bool isEat = true;
				// lstEat collects the window's filled cells as [row, column] pairs. It is used
				// only when all 12 cells are filled.
				List<List<int>> lstEat = new List<List<int>>();
				for (int k = i + 2; k <= i + 3; k++)
				{
					if (objArray[j][k] == 0)
					{
						isEat = false;
					}
					else
					{
						lstEat.Add(new List<int> { j, k });
					}
				}
				for (int l = i + 1; l <= i + 4; l++)
				{
					if (objArray[j + 1][l] == 0)
					{
						isEat = false;
					}
					else
					{
						lstEat.Add(new List<int> { j + 1, l });
					}
				}
				for (int m = i; m <= i + 5; m++)
				{
					if (objArray[j + 2][m] == 0)
					{
						isEat = false;
					}
					else
					{
						lstEat.Add(new List<int> { j + 2, m });
					}
				}
				if (isEat)
				{
					// A match raises countEat, shows its combo and sets isContainEat. It also
					// marks ChangeTarget to run after the scan.
					StaticScript.AddSound(0);
					countEat++;
					ShowCombo(countEat);
					isContainEat = true;
					isChangeNewType = true;
					// leftright flips sign before each star, so star paths bend alternately by -2
					// and then +2 world units off the midpoint.
					int leftright = 2;
					for (int k = 0; k < lstEat.Count; k++)
					{
						int a = lstEat[k][0];
						int b = lstEat[k][1];
						// First every matched cell plays isEat with sprite listColor[7]. The
						// half-second wait lets that play before the cells are emptied.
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
						// Cells holding 5, 7 or 9 are queued in listCombo2, listCombo3 or
						// listCombo4 and keep their children and colour here, adding no score.
						// Every other value is cleared with a star effect and counts one point.
						switch (objArray[a][b])
						{
						case 5:
							listCombo2.Add(new List<int> { a, b });
							break;
						case 7:
							listCombo3.Add(new List<int> { a, b });
							break;
						case 9:
							listCombo4.Add(new List<int> { a, b });
							break;
						default:
							for (int m = objBlock[a][b].transform.childCount - 1; m >= 0; m--)
							{
								// A child whose name contains Refresh is unparented and flown to
								// txtChange, where addRefresh runs on arrival. It is destroyed 1.5
								// seconds later, after the 1-second move, while other children are
								// destroyed at once.
								if (objBlock[a][b].transform.GetChild(m).name.Contains("Refresh"))
								{
									GameObject objRef = objBlock[a][b].transform.GetChild(m).gameObject;
									objRef.transform.parent = null;
									iTween.MoveTo(objRef, iTween.Hash("x", txtChange.transform.position.x, "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
									Destroy(objRef, 1.5f);
								}
								else
								{
									Destroy(objBlock[a][b].transform.GetChild(m).gameObject);
								}
							}
							GameObject eff = Instantiate(objEffectStar, objBlock[a][b].transform.position, Quaternion.identity);
							eff.transform.parent = objAllEffect.transform;
							eff.transform.localScale = new Vector3(0.5f, 0.5f);
							// The sprite and particle colour are picked by the cell's colour
							// index, so colorArray must still hold it here. It is reset to -1 only
							// afterwards.
							eff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[a][b]];
							ParticleSystem.MainModule effP = eff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
							effP.startColor = listColorEffect[colorArray[a][b]];
							leftright *= -1;
							Vector3[] use = new Vector3[3];
							use[0] = eff.transform.position;
							use[2] = new Vector3(posStar.position.x, posStar.position.y);
							// The path runs from the cell to posStar through the midpoint, shifted
							// sideways by leftright. For example, a cell at (0, 0) and posStar at
							// (4, 6) give a control point of (0, 3) when leftright is -2.
							use[1] = new Vector3((use[0].x + use[2].x) / 2f + leftright, (use[0].y + use[2].y) / 2f);
							iTween.MoveTo(eff, iTween.Hash("path", use, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
							iTween.ScaleTo(eff, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
							Destroy(eff, 2f);
							colorArray[a][b] = -1;
							scoreAdd++;
							StaticScript.AddSound(15);
							yield return new WaitForSeconds(0.04f);
							break;
						}
						// Every matched cell is emptied, including the combo cells queued above.
						objArray[a][b] = 0;
					}
					yield return new WaitForSeconds(0.5f);
					// Score is added after another half second, using the star-cell count and a
					// random int from 0 to 6, because the int Random.Range excludes its upper
					// bound.
					UpdateScore(scoreAdd, Random.Range(0, 7));
				}
			}
		}
		// ChangeTarget runs once per scan, however many matches were found. isCalculate is lowered
		// at the end even when nothing matched.
		if (isChangeNewType)
		{
			ChangeTarget();
		}
		isCalculate = false;
	}
}
