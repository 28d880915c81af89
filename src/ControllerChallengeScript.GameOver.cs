using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class ControllerChallengeScript : MonoBehaviour
{
	private void addScore()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.effectHeart2, new Vector3(this.posStar.position.x, this.posStar.position.y), Quaternion.identity);
		gameObject.transform.parent = this.objAllEffect.transform;
		UnityEngine.Object.Destroy(gameObject, 4f);
		StaticScript.AddSound(3);
	}

	public void addRefresh()
	{
		if (StaticScript.countChangeChallenge < 5)
		{
			StaticScript.AddSound(16);
			StaticScript.countChangeChallenge++;
			PlayerPrefs.SetInt("countresetC", StaticScript.countChangeChallenge);
			this.txtChange.text = StaticScript.countChangeChallenge.ToString();
			if (StaticScript.countChangeChallenge == 5)
			{
				this.txtMax.SetActive(true);
			}
			else
			{
				this.txtMax.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Sets each of the three offered pieces to its normal or greyed "over" animation by whether it
	/// still fits, and ends the run only when none fits and no change is left. The trigger is sent
	/// only when the state actually differs, so a repeat check does not restart the animation.
	/// </summary>
	public void CheckGameOver(bool isOpen = false)
	{
		bool flag = true;
		if (this.CheckDead(ControllerChallengeScript.posBlockInScene[0]))
		{
			flag = false;
			if (this.listBlockInScene[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
			{
				this.listBlockInScene[0].GetComponent<Animator>().SetTrigger("isDefault");
			}
		}
		else if (!this.listBlockInScene[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
		{
			this.listBlockInScene[0].GetComponent<Animator>().SetTrigger("isOver");
		}
		if (this.CheckDead(ControllerChallengeScript.posBlockInScene[1]))
		{
			flag = false;
			if (this.listBlockInScene[1].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
			{
				this.listBlockInScene[1].GetComponent<Animator>().SetTrigger("isDefault");
			}
		}
		else if (!this.listBlockInScene[1].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
		{
			this.listBlockInScene[1].GetComponent<Animator>().SetTrigger("isOver");
		}
		if (this.CheckDead(ControllerChallengeScript.posBlockInScene[2]))
		{
			flag = false;
			if (this.listBlockInScene[2].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
			{
				this.listBlockInScene[2].GetComponent<Animator>().SetTrigger("isDefault");
			}
		}
		else if (!this.listBlockInScene[2].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
		{
			this.listBlockInScene[2].GetComponent<Animator>().SetTrigger("isOver");
		}
		// Game over needs both conditions: no offered piece fits anywhere, and the change counter
		// is at zero. While changes remain, the player can still swap pieces, so play continues.
		if (flag && StaticScript.countChangeChallenge == 0)
		{
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				StaticScript.countPopupAddChange,
				"-",
				StaticScript.countShowPopupAddChange,
				"-",
				StaticScript.isEnableDeadVideo
			}));
			// The ad offer is shown at most once per run: isEnableDeadVideoC is set when it is
			// shown and is only reset in OnGameOver. Without a loaded ad, the flow falls straight
			// to the wand or shop choice.
			if (StaticScript.reward.IsLoaded() && !StaticScript.isEnableDeadVideoC)
			{
				StaticScript.countPopupAddChange++;
				// The offer is shown only every Nth eligible game over, where N is drawn from
				// lstShowPopupAddChange. For example, if N is 2, the first eligible death skips
				// the ad and the second shows it.
				if (StaticScript.countPopupAddChange == StaticScript.countShowPopupAddChange)
				{
					StaticScript.countPopupAddChange = 0;
					// N is drawn without replacement, so each value in the list is used once
					// before the list is refilled.
					int index = UnityEngine.Random.Range(0, StaticScript.lstShowPopupAddChange.Count);
					StaticScript.countShowPopupAddChange = StaticScript.lstShowPopupAddChange[index];
					StaticScript.lstShowPopupAddChange.RemoveAt(index);
					if (StaticScript.lstShowPopupAddChange.Count == 0)
					{
						// Refills the list with three distinct values from 1 to 3. Range's upper
						// bound is exclusive, so exactly 1, 2 and 3 exist and the loop always
						// ends. A bound above 3 would still end, but a range with fewer than three
						// values would loop forever.
						while (StaticScript.lstShowPopupAddChange.Count < 3)
						{
							UnityEngine.Debug.Log("a");
							int num = UnityEngine.Random.Range(1, 4);
							if (!StaticScript.lstShowPopupAddChange.Contains(num))
							{
								StaticScript.lstShowPopupAddChange.Add(num);
							}
							UnityEngine.Debug.Log("b");
						}
					}
					// The flag is persisted so that reloading a saved run cannot offer the ad a
					// second time.
					PlayerPrefs.SetInt("deadvideoC", 1);
					StaticScript.isEnableDeadVideoC = true;
					this.panelAds.SetActive(true);
				}
				else if (!this.isUseWand)
				{
					if (StaticScript.countWand > 0)
					{
						this.panelWand.SetActive(true);
					}
					else
					{
						this.panelAskShop.SetActive(true);
					}
				}
				else
				{
					base.StartCoroutine(this.OnGameOver());
				}
			}
			else if (!this.isUseWand)
			{
				if (StaticScript.countWand > 0)
				{
					this.panelWand.SetActive(true);
				}
				else
				{
					this.panelAskShop.SetActive(true);
				}
			}
			else
			{
				base.StartCoroutine(this.OnGameOver());
			}
		}
		else
		{
			// The board is still playable, so the calculation lock is released here. On the
			// game-over path it stays set, and input stays blocked behind the panels.
			this.isCalculate = false;
			if (isOpen)
			{
				base.Invoke("OnStartAnimation", 0.1f);
			}
		}
	}

	/// <summary>
	/// Greys out every filled cell one by one, then shows the result and deletes all saved
	/// challenge state. The next launch therefore starts a fresh run instead of resuming a finished
	/// one.
	/// </summary>
	public IEnumerator OnGameOver()
	{
		StaticScript.DisableSound();
		StaticScript.AddSound(7);
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				if (this.objBlock[i][j].transform.childCount > 0)
				{
					this.objBlock[i][j].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = this.sprOver;
					yield return new WaitForSeconds(0.01f);
				}
			}
		}
		yield return new WaitForSeconds(0.5f);
		// The default format gives "1,234", and commas are swapped for dots, so the value shows as
		// "1.234".
		this.txtScoreDead.text = StaticScript.scoreChallenge.ToString("#,##0").Replace(',', '.');
		this.txtHighDead.text = StaticScript.bestChallenge.ToString("#,##0").Replace(',', '.');
		StaticScript.isEnableDeadVideoC = false;
		StaticScript.isEnableVideo10C = false;
		StaticScript.isEnableVideo32C = false;
		PlayerPrefs.DeleteKey("videoC");
		PlayerPrefs.DeleteKey("deadvideoC");
		PlayerPrefs.DeleteKey("Cusewand");
		PlayerPrefs.DeleteKey("counttarget");
		PlayerPrefs.DeleteKey("Ccountcreate");
		// The grid is saved per cell under key + row + column. For example, row 1, column 2
		// becomes "CobjArray12". Every one of the 100 keys has to be cleared.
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
		PlayerPrefs.SetInt("countresetC", 3);
		StaticScript.scoreChallenge = 0;
		StaticScript.countRate++;
		// The rating prompt replaces the game-over screen on every third game over, until the
		// "rate" preference is set to something other than 0.
		if (PlayerPrefs.GetInt("rate") == 0 && StaticScript.countRate % 3 == 0)
		{
			this.cvRate.SetActive(true);
		}
		else
		{
			this.cvGameOver.SetActive(true);
		}
		yield break;
	}

	/// <summary>
	/// Clears the whole board cell by cell with a short delay per filled cell. Empty cells are
	/// reset as well, so objArray and colorArray end fully cleared with colour -1.
	/// </summary>
	public IEnumerator OnUsedWand()
	{
		// isPlay is held true during the animation and released only after the re-check.
		StaticScript.isPlay = true;
		this.txtWand.text = StaticScript.countWand.ToString();
		this.isUseWand = true;
		// Persisted so a resumed run knows the wand has already been used.
		PlayerPrefs.SetInt("Cusewand", 1);
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				// Every cell becomes empty here, so every cell collider is enabled again for
				// placing pieces.
				this.objBlock[i][j].GetComponent<BoxCollider2D>().enabled = true;
				if (ControllerChallengeScript.objArray[i][j] != 0)
				{
					for (int k = this.objBlock[i][j].transform.childCount - 1; k >= 0; k--)
					{
						iTween.ScaleTo(this.objBlock[i][j].transform.GetChild(k).gameObject, Vector3.zero, 0.3f);
						UnityEngine.Object.Destroy(this.objBlock[i][j].transform.GetChild(k).gameObject, 0.3f);
					}
					StaticScript.AddSound(15);
					yield return new WaitForSeconds(0.05f);
				}
				ControllerChallengeScript.objArray[i][j] = 0;
				ControllerChallengeScript.colorArray[i][j] = -1;
			}
		}
		yield return new WaitForSeconds(0.3f);
		// After the wipe every shape fits, so this mainly resets the pieces' greyed animations and
		// clears isCalculate.
		this.CheckGameOver(false);
		StaticScript.isPlay = false;
		yield break;
	}

	/// <summary>
	/// Switches input to hammer mode. The offered pieces and the change button are dimmed and made
	/// untouchable, and only occupied cells keep colliders, so a tap can only hit a filled block.
	/// </summary>
	public void EnableHammer()
	{
		this.btnChange.interactable = false;
		for (int i = 0; i < 3; i++)
		{
			this.listBlockInScene[i].GetComponent<BoxCollider2D>().enabled = false;
			this.btnChange.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
			this.listBlockInScene[i].GetComponent<Animator>().enabled = false;
			for (int j = 0; j < this.listBlockInScene[i].transform.childCount; j++)
			{
				this.listBlockInScene[i].transform.GetChild(j).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
			}
		}
		for (int k = 0; k < 10; k++)
		{
			for (int l = 0; l < 10; l++)
			{
				// This is the opposite of normal play, where only empty cells take input.
				if (ControllerChallengeScript.objArray[k][l] != 0)
				{
					this.objBlock[k][l].GetComponent<BoxCollider2D>().enabled = true;
				}
				else
				{
					this.objBlock[k][l].GetComponent<BoxCollider2D>().enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Restores normal input: the pieces can be dragged again, and only empty cells accept a drop.
	/// </summary>
	public void DisableHammer()
	{
		this.btnChange.interactable = true;
		this.btnChange.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		for (int i = 0; i < 3; i++)
		{
			this.listBlockInScene[i].GetComponent<BoxCollider2D>().enabled = true;
			this.listBlockInScene[i].GetComponent<Animator>().enabled = true;
		}
		for (int j = 0; j < 10; j++)
		{
			for (int k = 0; k < 10; k++)
			{
				if (ControllerChallengeScript.objArray[j][k] != 0)
				{
					this.objBlock[j][k].GetComponent<BoxCollider2D>().enabled = false;
				}
				else
				{
					this.objBlock[j][k].GetComponent<BoxCollider2D>().enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// The hammer count is spent and saved right away, while the block removal runs as a coroutine
	/// afterwards.
	/// </summary>
	public void UsedHammer(int x, int y)
	{
		base.StartCoroutine(this.StartCheckBlockInScene(string.Empty, true, x, y));
		StaticScript.countHammer--;
		PlayerPrefs.SetInt("hammer", StaticScript.countHammer);
		this.txtHammer.text = StaticScript.countHammer.ToString();
		StaticScript.isUseHammer = false;
		this.btnHammer.GetComponent<Animator>().SetTrigger("isDefault");
	}

	public void UpdateUIHammerWand()
	{
		this.txtHammer.text = StaticScript.countHammer.ToString();
		this.txtWand.text = StaticScript.countWand.ToString();
	}

	/// <summary>
	/// Returns true if the piece type fits at least once on the current board. The type index must
	/// match the order of the shape checks below; any other value returns false, and that counts as
	/// "does not fit".
	/// </summary>
	private bool CheckDead(int typeBlock)
	{
		bool result = false;
		// In every shape check below, objArray is indexed [row][column], 0 means empty, and the
		// loop bounds keep the shape inside the 10x10 board. For example, a 3-wide shape only
		// starts at columns 0 to 7.
		switch (typeBlock)
		{
		case 0:
			result = this.Block1();
			break;
		case 1:
			result = this.Block21();
			break;
		case 2:
			result = this.Block22();
			break;
		case 3:
			result = this.Block31();
			break;
		case 4:
			result = this.Block32();
			break;
		case 5:
			result = this.Block33();
			break;
		case 6:
			result = this.Block34();
			break;
		case 7:
			result = this.Block35();
			break;
		case 8:
			result = this.Block36();
			break;
		case 9:
			result = this.Block41();
			break;
		case 10:
			result = this.Block42();
			break;
		case 11:
			result = this.Block43();
			break;
		case 12:
			result = this.Block44();
			break;
		case 13:
			result = this.Block45();
			break;
		case 14:
			result = this.Block46();
			break;
		case 15:
			result = this.Block47();
			break;
		case 16:
			result = this.Block48();
			break;
		case 17:
			result = this.Block49();
			break;
		case 18:
			result = this.Block410();
			break;
		case 19:
			result = this.Block411();
			break;
		case 20:
			result = this.Block412();
			break;
		case 21:
			result = this.Block413();
			break;
		case 22:
			result = this.Block414();
			break;
		case 23:
			result = this.Block415();
			break;
		case 24:
			result = this.Block416();
			break;
		case 25:
			result = this.Block417();
			break;
		case 26:
			result = this.Block418();
			break;
		case 27:
			result = this.Block419();
			break;
		case 28:
			result = this.Block51();
			break;
		case 29:
			result = this.Block52();
			break;
		case 30:
			result = this.Block53();
			break;
		case 31:
			result = this.Block54();
			break;
		case 32:
			result = this.Block9();
			break;
		}
		return result;
	}

	/// <summary>
	/// A single cell fits if any cell is empty.
	/// </summary>
	private bool Block1()
	{
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				if (ControllerChallengeScript.objArray[i][j] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block21()
	{
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block22()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0)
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
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i][j + 2] == 0)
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
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 2][j] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block33()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0)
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
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0)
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
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// This shape has no cell at its top-left corner, so only the three other cells of the 2x2 box
	/// are tested.
	/// </summary>
	private bool Block36()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block41()
	{
		for (int i = 0; i < 7; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 2][j] == 0 && ControllerChallengeScript.objArray[i + 3][j] == 0)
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
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i][j + 2] == 0 && ControllerChallengeScript.objArray[i][j + 3] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block43()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block44()
	{
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0 && ControllerChallengeScript.objArray[i + 1][j + 2] == 0)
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
				if (ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0 && ControllerChallengeScript.objArray[i + 1][j + 2] == 0)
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
				if (ControllerChallengeScript.objArray[i][j + 2] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0 && ControllerChallengeScript.objArray[i + 1][j + 2] == 0)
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
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i][j + 2] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0)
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
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i][j + 2] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0)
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
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i][j + 2] == 0 && ControllerChallengeScript.objArray[i + 1][j + 2] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block410()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 2][j] == 0 && ControllerChallengeScript.objArray[i + 2][j + 1] == 0)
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
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 2][j] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0)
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
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 2][j] == 0 && ControllerChallengeScript.objArray[i][j + 1] == 0)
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
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0 && ControllerChallengeScript.objArray[i + 2][j + 1] == 0)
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
				if (ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0 && ControllerChallengeScript.objArray[i + 2][j + 1] == 0)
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
				if (ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0 && ControllerChallengeScript.objArray[i + 2][j] == 0 && ControllerChallengeScript.objArray[i + 2][j + 1] == 0)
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
				if (ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i][j + 2] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0)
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
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0 && ControllerChallengeScript.objArray[i + 1][j + 2] == 0)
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
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0 && ControllerChallengeScript.objArray[i + 2][j + 1] == 0)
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
				if (ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0 && ControllerChallengeScript.objArray[i + 2][j] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool Block51()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 2][j] == 0 && ControllerChallengeScript.objArray[i + 2][j + 1] == 0 && ControllerChallengeScript.objArray[i + 2][j + 2] == 0)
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
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i][j + 2] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 2][j] == 0)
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
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i][j + 2] == 0 && ControllerChallengeScript.objArray[i + 1][j + 2] == 0 && ControllerChallengeScript.objArray[i + 2][j + 2] == 0)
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
				if (ControllerChallengeScript.objArray[i][j + 2] == 0 && ControllerChallengeScript.objArray[i + 1][j + 2] == 0 && ControllerChallengeScript.objArray[i + 2][j] == 0 && ControllerChallengeScript.objArray[i + 2][j + 1] == 0 && ControllerChallengeScript.objArray[i + 2][j + 2] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// A 3x3 square needs a fully empty 3x3 area, so it can start only at rows and columns 0 to 7.
	/// </summary>
	private bool Block9()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (ControllerChallengeScript.objArray[i][j] == 0 && ControllerChallengeScript.objArray[i][j + 1] == 0 && ControllerChallengeScript.objArray[i][j + 2] == 0 && ControllerChallengeScript.objArray[i + 1][j] == 0 && ControllerChallengeScript.objArray[i + 1][j + 1] == 0 && ControllerChallengeScript.objArray[i + 1][j + 2] == 0 && ControllerChallengeScript.objArray[i + 2][j] == 0 && ControllerChallengeScript.objArray[i + 2][j + 1] == 0 && ControllerChallengeScript.objArray[i + 2][j + 2] == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Looks for the target shape: a pyramid of 2, 4 and 6 cells over three rows, centred in a
	/// 6-wide box. Each match is cleared with effects and scored. When a row starts at offset i,
	/// the cells are columns i+2 to i+3, then i+1 to i+4, then i to i+5.
	/// </summary>
	private IEnumerator CheckBlock0()
	{
		bool isChangeNewType = false;
		// The outer loop runs over the column offset and the inner loop over the starting row.
		// Both stop early enough that a 6-wide, 3-tall box stays on the board: i goes up to 4 and
		// j up to 7.
		for (int i = 0; i <= 4; i++)
		{
			for (int j = 0; j <= 7; j++)
			{
				bool isEat = true;
				// Filled cells are collected even after a miss, but the list is used only when all
				// 12 cells are filled.
				List<List<int>> lstEat = new List<List<int>>();
				for (int k = i + 2; k <= i + 3; k++)
				{
					if (ControllerChallengeScript.objArray[j][k] == 0)
					{
						isEat = false;
					}
					else
					{
						lstEat.Add(new List<int>
						{
							j,
							k
						});
					}
				}
				for (int l = i + 1; l <= i + 4; l++)
				{
					if (ControllerChallengeScript.objArray[j + 1][l] == 0)
					{
						isEat = false;
					}
					else
					{
						lstEat.Add(new List<int>
						{
							j + 1,
							l
						});
					}
				}
				for (int m = i; m <= i + 5; m++)
				{
					if (ControllerChallengeScript.objArray[j + 2][m] == 0)
					{
						isEat = false;
					}
					else
					{
						lstEat.Add(new List<int>
						{
							j + 2,
							m
						});
					}
				}
				if (isEat)
				{
					StaticScript.AddSound(0);
					this.countEat++;
					this.ShowCombo(this.countEat);
					this.isContainEat = true;
					isChangeNewType = true;
					// The sign flips before each cleared cell flies off, so the effects curve
					// alternately about two units to the right and left of the midpoint on their
					// way to the star.
					int leftright = 2;
					for (int n2 = 0; n2 < lstEat.Count; n2++)
					{
						int a = lstEat[n2][0];
						int b = lstEat[n2][1];
						this.objBlock[a][b].GetComponent<BoxCollider2D>().enabled = true;
						this.objBlock[a][b].transform.GetChild(0).GetComponent<Animator>().enabled = true;
						this.objBlock[a][b].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = this.listColor[7];
						this.objBlock[a][b].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
					}
					yield return new WaitForSeconds(0.5f);
					int scoreAdd = 0;
					for (int i2 = 0; i2 < lstEat.Count; i2++)
					{
						int a = lstEat[i2][0];
						int b = lstEat[i2][1];
						// Cells with values 5, 7 or 9 are not cleared here. They are queued in
						// combo lists and handled later, and they add no points in this pass.
						switch (ControllerChallengeScript.objArray[a][b])
						{
						case 5:
							this.listCombo2.Add(new List<int>
							{
								a,
								b
							});
							break;
						case 7:
							this.listCombo3.Add(new List<int>
							{
								a,
								b
							});
							break;
						case 9:
							this.listCombo4.Add(new List<int>
							{
								a,
								b
							});
							break;
						default:
							for (int j2 = this.objBlock[a][b].transform.childCount - 1; j2 >= 0; j2--)
							{
								// A Refresh pickup is detached before its cell is emptied so that
								// it outlives the cell, flies to the change counter, and adds one
								// change when it arrives.
								if (this.objBlock[a][b].transform.GetChild(j2).name.Contains("Refresh"))
								{
									GameObject gameObject = this.objBlock[a][b].transform.GetChild(j2).gameObject;
									gameObject.transform.parent = null;
									iTween.MoveTo(gameObject, iTween.Hash(new object[]
									{
										"x",
										this.txtChange.transform.position.x,
										"y",
										this.txtChange.transform.position.y,
										"time",
										1,
										"oncomplete",
										"addRefresh",
										"oncompletetarget",
										base.gameObject,
										"easetype",
										iTween.EaseType.easeOutQuad
									}));
									UnityEngine.Object.Destroy(gameObject, 1.5f);
								}
								else
								{
									UnityEngine.Object.Destroy(this.objBlock[a][b].transform.GetChild(j2).gameObject);
								}
							}
							GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(this.objEffectStar, this.objBlock[a][b].transform.position, Quaternion.identity);
							gameObject2.transform.parent = this.objAllEffect.transform;
							gameObject2.transform.localScale = new Vector3(0.5f, 0.5f);
							// colorArray is read here for the effect's sprite and colour before it
							// is reset to -1 below. Doing these steps in the other order would
							// index the lists with -1.
							gameObject2.GetComponent<SpriteRenderer>().sprite = this.listSprEffect[ControllerChallengeScript.colorArray[a][b]];
							ParticleSystem.MainModule main = gameObject2.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
							main.startColor = this.listColorEffect[ControllerChallengeScript.colorArray[a][b]];
							leftright *= -1;
							Vector3[] use = new Vector3[3];
							use[0] = gameObject2.transform.position;
							use[2] = new Vector3(this.posStar.position.x, this.posStar.position.y);
							use[1] = new Vector3((use[0].x + use[2].x) / 2f + (float)leftright, (use[0].y + use[2].y) / 2f);
							iTween.MoveTo(gameObject2, iTween.Hash(new object[]
							{
								"path",
								use,
								"movetopath",
								true,
								"time",
								1.5f,
								"oncomplete",
								"addScore",
								"oncompletetarget",
								base.gameObject,
								"easetype",
								iTween.EaseType.easeOutQuad
							}));
							iTween.ScaleTo(gameObject2, iTween.Hash(new object[]
							{
								"x",
								1.5f,
								"y",
								1.5f,
								"time",
								1.5f,
								"easetype",
								iTween.EaseType.easeInCubic
							}));
							UnityEngine.Object.Destroy(gameObject2, 2f);
							ControllerChallengeScript.colorArray[a][b] = -1;
							scoreAdd++;
							StaticScript.AddSound(15);
							yield return new WaitForSeconds(0.04f);
							break;
						}
						// Every matched cell is marked empty, including the queued combo cells.
						ControllerChallengeScript.objArray[a][b] = 0;
					}
					yield return new WaitForSeconds(0.5f);
					this.UpdateScore(scoreAdd, UnityEngine.Random.Range(0, 7));
				}
			}
		}
		// The target changes only after the whole scan, so one pass can clear several matches of
		// the same shape.
		if (isChangeNewType)
		{
			this.ChangeTarget();
		}
		// Releases the lock only after all clear animations have finished.
		this.isCalculate = false;
		yield break;
	}
}
