/*
 * Runs the challenge mode of a 10×10 block-placing board. When enabled, it restores the board,
 * three draggable pieces, the score and counters from PlayerPrefs, and SaveGame writes them back.
 * Each cell is held twice: as a GameObject in objBlock, and as a code and colour in the static,
 * public objArray and colorArray. Pieces spawn into three slots recorded in posBlockInScene, and
 * each carries a reference back to this controller. CheckBlock23 finds a filled 3×4 area, animates
 * and clears it, queues combo cells, passes points to UpdateScore and changes the target.
 * UpdateScore tweens the display, tracks the best score and schedules refresh rewards, while a
 * first-play tutorial limits which colliders are on until ButtonGetIt releases them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class ControllerChallengeScript : MonoBehaviour 
{
	
	
	/// <summary>
	/// Cell GameObjects indexed [row][column], taken in OnEnable from this object's children: child
	/// i is a row and its child j a cell, so the hierarchy must hold 10 rows of 10 cells.
	/// </summary>
	private GameObject[][] objBlock;
	/// <summary>
	/// Colour index per cell, -1 for empty or cleared; any other value indexes listColor for the
	/// block sprite and listSprEffect and listColorEffect for the clear effect.
	/// </summary>
	public static int[][] colorArray;
	// The board, as in ControllerScript: 0 empty, 1 block, 3 refresh, 5/7/9 combo blocks.
	public static int[][] objArray;
	/// <summary>
	/// Index into listBlock for each of the three slots, -1 once a slot is empty; -2 appears only
	/// as the load default of Cblock1 and marks a game with no saved pieces.
	/// </summary>
	public static int[]posBlockInScene;
	/// <summary>
	/// Saved piece colours, applied only when a slot is restored from a saved index; random new
	/// pieces keep their own component's colour.
	/// </summary>
	private int[]colorBlockInScene;
	/// <summary>
	/// Live piece instances in slot order, replaced by CreateBlockPos1/2/3.
	/// </summary>
	private GameObject[]listBlockInScene = new GameObject[3];
	public GameObject[]listBlock;
	public GameObject blockDefault;

	public Sprite[] listColor;
	public Color[] listColorEffect;
	public Sprite[] listSprEffect;

	public Text txtScore;
	public Text txtHighScore;

	public GameObject cvGameOver;

	public Text txtScoreDead;
	public Text txtHighDead;
	public GameObject cvRate;

	public GameObject objEffectStar;
	public GameObject effectHeart1;
	public GameObject effectHeart2;

	public GameObject effectAddScore;
	public GameObject objAllEffect;

	public GameObject prefBlockCombo2;
	public GameObject prefBlockCombo3;
	public GameObject prefBlockCombo4;
	public GameObject[]prefEffCombo;
	public GameObject prefEffEatItem;
	public GameObject prefEffEatItem24;

	public GameObject objTarget;

	public Sprite sprOver;

	public Transform posStar;

	public Text txtChange;
	public GameObject txtMax;
	public Text txtWand;
	public Text txtHammer;

	public GameObject objRefresh;
	/// <summary>
	/// Next 500-point band that grants a refresh; UpdateScore advances it.
	/// </summary>
	private int countCreateRefresh = 1;

	public bool isCalculate = false;
	private int scoreNow = 0;

	private bool isContainEat = false;
	/// <summary>
	/// Target areas cleared so far; CheckBlock23 adds one per match and ShowCombo picks its effect
	/// from the count, which is not reset in this class.
	/// </summary>
	private int countEat = 0;

	/// <summary>
	/// Set in OnEnable to this same component and handed to each spawned piece's DragingScrpit.
	/// </summary>
	private ControllerChallengeScript controlScript;

	/// <summary>
	/// False means the new-best banner may still be shown; OnEnable clears it when the stored score
	/// is below the best or no best exists, and OnFinishScore shows the banner once and sets it.
	/// </summary>
	private bool isShowHighScore = true;

	void OnEnable() {

		if (StaticScript.scoreChallenge < StaticScript.bestChallenge || StaticScript.bestChallenge == 0) {
			isShowHighScore = false;
		}

		if (PlayerPrefs.GetInt ("Cusewand") == 1) {
			isUseWand = true;
		}
			
		scoreNow = StaticScript.scoreChallenge;
		countEatTarget = PlayerPrefs.GetInt ("counttarget");
		// Default 1 makes the first refresh arrive at 500 points in a fresh game.
		countCreateRefresh = PlayerPrefs.GetInt ("Ccountcreate", 1);
		txtChange.text = StaticScript.countChangeChallenge.ToString ();
		if (StaticScript.countChangeChallenge == 5) {
			txtMax.SetActive (true);
		} else {
			txtMax.SetActive (false);
		}
		txtWand.text = StaticScript.countWand.ToString ();
		txtHammer.text = StaticScript.countHammer.ToString ();
		UpdateScore (0, 0);
		controlScript = GetComponent<ControllerChallengeScript> ();
		objBlock = new GameObject[10][];
		for (int i = 0; i < 10; i++) {
			objBlock [i] = new GameObject[10];
			for (int j = 0; j < 10; j++) {
				objBlock [i] [j] = transform.GetChild (i).GetChild (j).gameObject;
			}
		}

		colorArray = new int[10][];
		for (int i = 0; i < 10; i++) {
			colorArray [i] = new int[10];
			for (int j = 0; j < 10; j++) {
				// Keys join row and column digits, e.g. row 1 column 2 reads "CcolorArray12"; with
				// single digits every cell gets its own key.
				colorArray [i] [j] = PlayerPrefs.GetInt ("CcolorArray" + i + j, -1);
			}
		}
		objArray = new int[10][];
		for (int i = 0; i < 10; i++) {
			objArray [i] = new int[10];
			for (int j = 0; j < 10; j++) {
				objArray [i] [j] = PlayerPrefs.GetInt ("CobjArray" + i + j);
				if (objArray [i] [j] != 0) {
					// Filled cells have their collider turned off and only empty cells keep
					// theirs, the same split ButtonGetIt restores.
					objBlock [i] [j].GetComponent<BoxCollider2D> ().enabled = false;
					GameObject obj = Instantiate (blockDefault, objBlock [i] [j].transform.position, Quaternion.identity);
					obj.transform.parent = objBlock [i] [j].transform;
					obj.GetComponent<SpriteRenderer> ().sprite = listColor [colorArray [i] [j]];
					// Codes 3, 5, 7 and 9 get an extra overlay prefab as another child of the cell
					// beside the plain block.
					if (objArray [i] [j] == 3) {
						GameObject effRefresh = Instantiate (objRefresh, objBlock [i] [j].transform.position, Quaternion.identity);
						effRefresh.transform.parent = objBlock [i] [j].transform;
					}
					if (objArray [i] [j] == 5) {
						GameObject effBlock = Instantiate (prefBlockCombo2, objBlock [i] [j].transform.position, Quaternion.identity);
						effBlock.transform.parent = objBlock [i] [j].transform;
					}
					if (objArray [i] [j] == 7) {
						GameObject effBlock = Instantiate (prefBlockCombo3, objBlock [i] [j].transform.position, Quaternion.identity);
						effBlock.transform.parent = objBlock [i] [j].transform;
					}
					if (objArray [i] [j] == 9) {
						GameObject effBlock = Instantiate (prefBlockCombo4, objBlock [i] [j].transform.position, Quaternion.identity);
						effBlock.transform.parent = objBlock [i] [j].transform;
					}
				}
			}
		}

		// Cblock1 defaults to -2 so a missing save can be told apart from a slot saved as empty
		// (-1).
		posBlockInScene = new int[3] { PlayerPrefs.GetInt ("Cblock1", -2), PlayerPrefs.GetInt ("Cblock2"), PlayerPrefs.GetInt ("Cblock3") };
		colorBlockInScene = new int[3] { PlayerPrefs.GetInt ("Ccolor1", -1), PlayerPrefs.GetInt ("Ccolor2", -1), PlayerPrefs.GetInt ("Ccolor3", -1) };
		// No saved pieces: deal three random ones, except on first play, where slot 1 gets prefab
		// 32 for the tutorial.
		if (posBlockInScene [0] == -2) {
			if (!StaticScript.isFirstPlayer) {
				CreateBlockPos1 (-1, true);
			} else {
				posBlockInScene [0] = 32;
				CreateBlockPos1 (32, true);
			}
			CreateBlockPos2 (-1);
			CreateBlockPos3 (-1);
		} else {
			// Saved indexes are rebuilt with their saved colours; empty slots (-1) get a fresh
			// random piece.
			if (posBlockInScene [0] != -1) {
				CreateBlockPos1 (posBlockInScene [0]);
			} else {
				CreateBlockPos1 (-1);
			}
			if (posBlockInScene [1] != -1) {
				CreateBlockPos2 (posBlockInScene [1]);
			} else {
				CreateBlockPos2 (-1);
			}
			if (posBlockInScene [2] != -1) {
				CreateBlockPos3 (posBlockInScene [2]);
			} else {
				CreateBlockPos3 (-1);
			}
		}
		// First play: target 4, only slot 1 draggable, and only cells in rows 3–5, columns 4–6
		// keep colliders until the tutorial steps enable more.
		if (StaticScript.isFirstPlayer) {
			StaticScript.typeTarget = 4;
			listBlockInScene [1].GetComponent<BoxCollider2D> ().enabled = false;
			listBlockInScene [2].GetComponent<BoxCollider2D> ().enabled = false;
			for (int i = 0; i < 10; i++) {
				for (int j = 0; j < 10; j++) {
					if ((i == 3 || i == 4 || i == 5) && (j == 4 || j == 5 || j == 6)) {
						continue;
					}
					objBlock [i] [j].GetComponent<BoxCollider2D> ().enabled = false;
				}
			}
			btnChange.interactable = false;
			btnHammer.interactable = false;
		}
		objTarget.GetComponent<Animator> ().SetTrigger ("isActive");
	}

	public GameObject panelTutorials0;
	/// <summary>
	/// Shows or hides the first child of the tutorial panel.
	/// </summary>
	public void Hand0(bool active) {
		if (active) {
			panelTutorials0.transform.GetChild (0).gameObject.SetActive (true);
		} else {
			panelTutorials0.transform.GetChild (0).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Hides the first tutorial panel and turns on colliders for rows 1–2, columns 4–6, in addition
	/// to the 3×3 area OnEnable left on.
	/// </summary>
	public void EndTutorial0() {
		panelTutorials0.GetComponent<Animator> ().SetTrigger ("isHide");
		for (int i = 1; i < 3; i++) {
			for (int j = 4; j < 7; j++) {
				objBlock [i] [j].GetComponent<BoxCollider2D> ().enabled = true;
			}
		}
	}

	public GameObject panelTutorials1;
	public void Hand1(bool active) {
		if (active) {
			panelTutorials1.transform.GetChild (0).gameObject.SetActive (true);
		} else {
			panelTutorials1.transform.GetChild (0).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Locks slot 1's piece and hides the panel; the coroutine then scores the tutorial move.
	/// </summary>
	public void EndTutorial1(int score, int color, string str) {
		listBlockInScene [0].GetComponent<BoxCollider2D> ().enabled = false;
		panelTutorials1.GetComponent<Animator> ().SetTrigger ("isHide");
		StartCoroutine (EndTutorial1Continue (score, color, str));
	}

	/// <summary>
	/// After 0.75 s scores the move and starts CheckBlockInScene with str; 3 s later opens the last
	/// tutorial panel.
	/// </summary>
	IEnumerator EndTutorial1Continue(int score, int color, string str) {
		yield return new WaitForSeconds (0.75f);
		UpdateScore (score, color);
		StartCheckBlockInScene (str);
		yield return new WaitForSeconds (3f);
		panelTutorials2.SetActive (true);
	}

	public GameObject panelTutorials2;
	/// <summary>
	/// Ends the tutorial: clears isFirstPlayer, re-enables both buttons, all three pieces and the
	/// collider of every empty cell, while filled cells stay off.
	/// </summary>
	public void ButtonGetIt(GameObject objBtn) {
		objBtn.SetActive (false);
		panelTutorials2.GetComponent<Animator> ().SetTrigger ("isHide");
		StaticScript.isFirstPlayer = false;
		btnChange.interactable = true;
		btnHammer.interactable = true;
		for (int i = 0; i < 3; i++) {
			listBlockInScene [i].GetComponent<BoxCollider2D> ().enabled = true;
		}
		for (int i = 0; i < 10; i++) {
			for (int j = 0; j < 10; j++) {
				if (objArray [i] [j] == 0) {
					objBlock [i] [j].GetComponent<BoxCollider2D> ().enabled = true;
				}
			}
		}
	}

	// Use this for initialization
	void Start () {
		// Start runs after this object's OnEnable, so the check sees the restored board and
		// pieces.
		CheckGameOver (true);
		UpdateScore (0, 0);
	}

	public void OnStartAnimation() {
		StaticScript.AddSound (1);
		for (int i = 0; i < 10; i++) {
			for (int j = 0; j < 10; j++) {
				// Every non-empty code gets the start trigger on its block child.
				if (objArray [i] [j] == 1 || objArray [i] [j] == 3 || objArray [i] [j] == 5 || objArray [i] [j] == 7 || objArray[i][j] == 9) {
					objBlock [i] [j].transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("isStart");
				}
			}
		}
		for (int i = 0; i < 3; i++) {
			// Pieces already in GroupBlockOverAnimation are left in that state instead of
			// restarting.
			if (!listBlockInScene [i].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("GroupBlockOverAnimation")) {
				listBlockInScene [i].GetComponent<Animator> ().SetTrigger ("isStart");
			}
		}

		// Clears the calculation, pause and hammer flags so play can begin; on first play also
		// saves "first" and opens tutorial 0.
		isCalculate = false;
		StaticScript.isPause = false;
		StaticScript.isUseHammer = false;
		if (StaticScript.isFirstPlayer) {
			PlayerPrefs.SetInt ("first", 1);
			panelTutorials0.SetActive (true);
		}
	}

	public void UpdateScore(int score, int color) {
		// A positive score spawns a floating "+score" label tinted by color, adds to the total and
		// tweens the shown number from scoreNow over 0.5 s through OnUpdateScore and
		// OnFinishScore; zero only redraws both labels.
		if (score > 0) {
			StaticScript.AddSound (3);
			GameObject obj = Instantiate (effectAddScore);
			obj.transform.parent = txtScore.transform;
			obj.transform.localPosition = new Vector3 (0f, obj.transform.localPosition.y);
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<Text> ().color = listColorEffect [color];
			obj.GetComponent<Text> ().text = "+" + score;
			// These exact amounts get a larger 80-point font.
			if (score == 40 || score == 120 || score == 240 || score == 480 || score == 960 || score == 1920) {
				obj.GetComponent<Text> ().fontSize = 80;
			}
			Destroy (obj, 1.5f);
			StaticScript.scoreChallenge += score;
			iTween.ValueTo (gameObject, iTween.Hash ("from", scoreNow, "to", StaticScript.scoreChallenge, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic, "onupdate", "OnUpdateScore", "onupdatetarget", gameObject, "oncomplete", "OnFinishScore", "oncompletetarget", gameObject));
		} else {
			// Formats with group separators and swaps commas for dots, e.g. 12345 becomes "12,345"
			// then "12.345" where the culture groups with commas.
			txtScore.text = StaticScript.scoreChallenge.ToString ("#,##0").Replace (',', '.');
			txtHighScore.text = StaticScript.bestChallenge.ToString ("#,##0").Replace (',', '.');
		}
		// The count runs 1, 2, 4, 7, 11, 16, then +6 each time, so refreshes come at 500, 1000,
		// 2000, 3500, 5500, 8000, 11000 points and so on. The test is equality on total/500, so it
		// matches only while the total lies in that band, e.g. 2000–2499 for count 4.
		if (StaticScript.scoreChallenge / 500 == countCreateRefresh) {
			// Clears both video flags and saved "videoC", raises isCreateRefresh, then saves the
			// next band.
			StaticScript.isEnableVideo10C = false;
			StaticScript.isEnableVideo32C = false;
			PlayerPrefs.SetInt ("videoC", 0);
			isCreateRefresh = true;
			if (countCreateRefresh == 1) {
				countCreateRefresh++;
			} else if (countCreateRefresh == 2) {
				countCreateRefresh += 2;
			} else if (countCreateRefresh == 4) {
				countCreateRefresh += 3;
			} else if (countCreateRefresh == 7) {
				countCreateRefresh += 4;
			} else if (countCreateRefresh == 11) {
				countCreateRefresh += 5;
			} else {
				countCreateRefresh += 6;
			}
			PlayerPrefs.SetInt ("Ccountcreate", countCreateRefresh);
		}
	}

	/// <summary>
	/// Called every tween frame with the eased value; a new best is stored and saved at once, so it
	/// can rise before the tween ends.
	/// </summary>
	private void OnUpdateScore(float score) {
		scoreNow = (int)score;
		txtScore.text = scoreNow.ToString ("#,##0").Replace (',', '.');
		if (StaticScript.bestChallenge < scoreNow) {
			StaticScript.bestChallenge = scoreNow;
			PlayerPrefs.SetInt ("highscoreC", StaticScript.bestChallenge);
			txtHighScore.text = StaticScript.bestChallenge.ToString ("#,##0").Replace (',', '.');
		}
	}
	/// <summary>
	/// Shows the new-best banner once when the finished total equals a positive best.
	/// </summary>
	private void OnFinishScore() {
		if (StaticScript.scoreChallenge == StaticScript.bestChallenge && StaticScript.bestChallenge > 0 && !isShowHighScore) {
			isShowHighScore = true;
			objHighScore.SetActive (true);
		}
	}
	public GameObject objHighScore;

	private static bool isFirstOpen;
	private bool isCreateRefresh;
	/// <summary>
	/// isFirstOpen is static, so only the first call in the whole process is skipped; every later
	/// one saves.
	/// </summary>
	private void OnApplicationPause() {
		if (!isFirstOpen) {
			isFirstOpen = true;
		} else {
			SaveGame();
		}
	}

	/// <summary>
	/// Writes what OnEnable reads back; the refresh band and target count are saved where they
	/// change.
	/// </summary>
	public void SaveGame() {
		PlayerPrefs.SetInt ("typetarget", StaticScript.typeTarget);
		PlayerPrefs.SetInt ("highscoreC", StaticScript.bestChallenge);
		PlayerPrefs.SetInt ("scoreC", StaticScript.scoreChallenge);

		for (int i = 0; i < 10; i++) {
			for (int j = 0; j < 10; j++) {
				// A cell being cleared loses its colour before its code, and is saved empty.
				PlayerPrefs.SetInt ("CobjArray" + i + j, colorArray [i][j] == -1 ? 0 : objArray [i][j]);
				PlayerPrefs.SetInt ("CcolorArray" + i + j, colorArray [i][j]);
			}
		}
		PlayerPrefs.SetInt ("Cblock1", posBlockInScene [0]);
		PlayerPrefs.SetInt ("Cblock2", posBlockInScene [1]);
		PlayerPrefs.SetInt ("Cblock3", posBlockInScene [2]);
		// Colours are written only for occupied slots; an empty slot keeps its last saved colour,
		// which OnEnable ignores because the slot is -1.
		if (posBlockInScene [0] != -1) {
			PlayerPrefs.SetInt ("Ccolor1", listBlockInScene [0].GetComponent<DragingScrpit> ().color);
		}
		if (posBlockInScene [1] != -1) {
			PlayerPrefs.SetInt ("Ccolor2", listBlockInScene [1].GetComponent<DragingScrpit> ().color);
		}
		if (posBlockInScene [2] != -1) {
			PlayerPrefs.SetInt ("Ccolor3", listBlockInScene [2].GetComponent<DragingScrpit> ().color);
		}
	}

	/// <summary>
	/// check -1 deals a random prefab; any other value restores that prefab and, when _isFirst, its
	/// saved colour and the isBegin trigger.
	/// </summary>
	public void CreateBlockPos1(int check, bool _isFirst = true) {
		StaticScript.AddSound (6);
		bool isCheck = false;

		if (check == -1) {
			// Range(0, 33) gives 0–32; the loop rejects 28–31 and the shapes in the other two
			// slots, leaving 0–27 and 32 minus those.
			check = Random.Range (0, 33);
			while (check == posBlockInScene [1] || check == posBlockInScene [2] || check == 28 || check == 29 || check == 30 || check == 31) {
				check = Random.Range (0, 33);
			}
		} else {
			isCheck = true;
		}
		posBlockInScene [0] = check;
		// Spawns below the view at y -7 and slides to y -4 in 0.5 s; the three slots sit at x
		// -0.75, 0.95 and 2.65.
		GameObject block = Instantiate (listBlock [check], new Vector3 (-0.75f, -7f), Quaternion.identity);
		iTween.MoveTo (block, new Vector3 (-0.75f, -4f), 0.5f);
		listBlockInScene [0] = block;
		block.GetComponent<DragingScrpit> ().controlChallengerScript = controlScript;
		if (isCheck && _isFirst) {
			block.GetComponent<DragingScrpit> ().color = colorBlockInScene [0];
			block.GetComponent<Animator> ().SetTrigger ("isBegin");
		}
	}
	/// <summary>
	/// Slot 2 counterpart of CreateBlockPos1; a restored piece always takes its saved colour.
	/// </summary>
	public void CreateBlockPos2(int check) {
		StaticScript.AddSound (6);
		bool isCheck = false;
		if (check == -1) {
			check = Random.Range (0, 33);
			while (check == posBlockInScene [0] || check == posBlockInScene [2] || check == 28 || check == 29 || check == 30 || check == 31) {
				check = Random.Range (0, 33);
			}
		} else {
			isCheck = true;
		}
		posBlockInScene [1] = check;
		GameObject block = Instantiate (listBlock [check], new Vector3 (0.95f, -7f), Quaternion.identity);
		iTween.MoveTo (block, new Vector3 (0.95f, -4f), 0.5f);
		listBlockInScene [1] = block;
		block.GetComponent<DragingScrpit> ().controlChallengerScript = controlScript;
		if (isCheck) {
			block.GetComponent<DragingScrpit> ().color = colorBlockInScene [1];
			block.GetComponent<Animator> ().SetTrigger ("isBegin");
		}
	}
	/// <summary>
	/// Slot 3 counterpart; it avoids the shapes in slots 1 and 2.
	/// </summary>
	public void CreateBlockPos3(int check) {
		StaticScript.AddSound (6);
		bool isCheck = false;
		if (check == -1) {
			check = Random.Range (0, 33);
			while (check == posBlockInScene [0] || check == posBlockInScene [1] || check == 28 || check == 29 || check == 30 || check == 31) {
				check = Random.Range (0, 33);
			}
		} else {
			isCheck = true;
		}
		posBlockInScene [2] = check;
		GameObject block = Instantiate (listBlock [check], new Vector3 (2.65f, -7f), Quaternion.identity);
		iTween.MoveTo (block, new Vector3 (2.65f, -4f), 0.5f);
		listBlockInScene [2] = block;
		block.GetComponent<DragingScrpit> ().controlChallengerScript = controlScript;
		if (isCheck) {
			block.GetComponent<DragingScrpit> ().color = colorBlockInScene [2];
			block.GetComponent<Animator> ().SetTrigger ("isBegin");
		}
	}

	/// <summary>
	/// [row, column] pairs of combo codes 5, 7 and 9 found in cleared areas; CheckBlock23 only adds
	/// to them.
	/// </summary>
	private List<List<int>> listCombo2 = new List<List<int>>();
	private List<List<int>> listCombo3 = new List<List<int>>();
	private List<List<int>> listCombo4 = new List<List<int>>();

	/// <summary>
	/// Starts CheckBlockInScene with str and the fixed arguments false, 0, 0.
	/// </summary>
	public void StartCheckBlockInScene(string str) {
		StartCoroutine (CheckBlockInScene (str, false, 0, 0));
	}

	public GameObject panelAds;
	public GameObject panelWand;
	public GameObject panelAskShop;

	private bool isUseWand = false;

	public Button btnChange;
	public Button btnHammer;

	private int countEatTarget;

	/// <summary>
	/// Shows the combo effect for n target shapes cleared in this move: from 2 on, the matching
	/// prefEffCombo entry (n-2, the last one for higher counts) restarts and its sound plays.
	/// </summary>
	void ShowCombo(int n) {
		if (n < 2) {
			return;
		}
		// With three effect entries: n 2 gives k 0 and sound 9; n 6 clamps to k 2 and sound 11.
		int k = n - 2 < prefEffCombo.Length ? n - 2 : prefEffCombo.Length - 1;
		// Turning the object off and on restarts it even while it is still showing.
		prefEffCombo [k].SetActive (false);
		prefEffCombo [k].SetActive (true);
		StaticScript.AddSound (9 + k);
	}

	/// <summary>
	/// Picks a new target in 0..23, never the current one, counts and saves the cleared target, and
	/// plays the target animation, whose EndAnimationTarget event shows the new picture.
	/// </summary>
	void ChangeTarget() {
		int newTarget = Random.Range (0, 24);
		while (newTarget == StaticScript.typeTarget) {
			newTarget = Random.Range (0, 24);
		}
		StaticScript.typeTarget = newTarget;
		countEatTarget++;
		// Saved at once and read back as "counttarget" in OnEnable.
		PlayerPrefs.SetInt ("counttarget", countEatTarget);
		objTarget.GetComponent<Animator> ().SetTrigger ("isActive");
	}

	/// <summary>
	/// Replaces the three pieces after a refresh was spent; the caller has already lowered the count.
	/// </summary>
	public void ButtonChangeBlock() {
		// Only redraws the counter and hides the max label.
		txtChange.text = StaticScript.countChangeChallenge.ToString ();
		txtMax.SetActive (false);
		for (int i = 0; i < 3; i++) {
			Destroy (listBlockInScene [i]);
		}
		// Old shapes are still in posBlockInScene while slots 1 and 2 are picked, so slot 1 avoids
		// the old slot 2 and 3 shapes, slot 2 the new slot 1 and old slot 3 shape, and slot 3 the
		// two new ones.
		CreateBlockPos1 (-1, true);
		CreateBlockPos2 (-1);
		CreateBlockPos3 (-1);
		CheckGameOver ();
	}

	/// <summary>
	/// Matches a solid block of three rows of four cells, 12 cells: rows j to j+2, columns i to i+3.
	/// i stops at 6 and j at 7, so i+3 and j+2 reach 9.
	/// </summary>
	IEnumerator CheckBlock23() {
		// Set by any match; the target changes once after the whole scan, however many areas
		// matched.
		bool isChangeNewType = false;
		for (int i = 0; i <= 6; i++) {
			for (int j = 0; j <= 7; j++) {
				// i is the left column and j the top row of the window.
				bool isEat = true;
				List<List<int>> lstEat = new List<List<int>> ();
				for (int r = j; r <= j + 2; r++) {
					for (int c = i; c <= i + 3; c++) {
						// An empty cell fails the window but the loop still collects the rest, so
						// lstEat is used only when all 12 are filled.
						if (objArray [r] [c] == 0) {
							isEat = false;
						} else {
							lstEat.Add (new List<int> () { r, c });
						}
					}
				}
				if (isEat) {
					StaticScript.AddSound (0);
					// The first match of a scan skips ShowCombo only while countEat is below 2; a
					// second match makes 2 and shows the first combo effect.
					countEat += 1;
					ShowCombo (countEat);
					isContainEat = true;
					isChangeNewType = true;
					int leftright = 2;
					for (int k = 0; k < lstEat.Count; k++) {
						int a = lstEat [k] [0];
						int b = lstEat [k] [1];
						// Collider back on, block animator enabled and its sprite set to
						// listColor[7] before the eat trigger, then a 0.5 s wait.
						objBlock [a] [b].GetComponent<BoxCollider2D> ().enabled = true;
						objBlock [a] [b].transform.GetChild (0).GetComponent<Animator> ().enabled = true;
						objBlock [a] [b].transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = listColor [7];
						objBlock [a] [b].transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("isEat");
					}
					yield return new WaitForSeconds (0.5f);
					int scoreAdd = 0;
					for (int k = 0; k < lstEat.Count; k++) {
						int a = lstEat [k] [0];
						int b = lstEat [k] [1];
						// Combo cells are only queued, keeping children and colour, yet their
						// objArray code is still zeroed after the switch.
						switch (objArray [a] [b]) {
						case 5: listCombo2.Add (new List<int> () { a, b }); break;
						case 7: listCombo3.Add (new List<int> () { a, b }); break;
						case 9: listCombo4.Add (new List<int> () { a, b }); break;
						default:
							// Back to front because the detached refresh child leaves the cell at
							// once, which would shift later indexes.
							for (int m = objBlock [a] [b].transform.childCount - 1; m >= 0; m--) {
								if (objBlock [a] [b].transform.GetChild (m).name.Contains ("Refresh")) {
									GameObject objRef = objBlock [a] [b].transform.GetChild (m).gameObject;
									objRef.transform.parent = null;
									// The refresh overlay flies to the txtChange counter in 1 s,
									// calls addRefresh on this object on arrival, and is destroyed
									// after 1.5 s.
									iTween.MoveTo (objRef, iTween.Hash ("x", txtChange.transform.position.x, "y", txtChange.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
									Destroy (objRef, 1.5f);
								} else {
									Destroy (objBlock [a] [b].transform.GetChild (m).gameObject);
								}
							}
							GameObject eff = Instantiate (objEffectStar, objBlock [a] [b].transform.position, Quaternion.identity);
							eff.transform.parent = objAllEffect.transform;
							eff.transform.localScale = new Vector3 (0.5f, 0.5f);
							eff.GetComponent<SpriteRenderer> ().sprite = listSprEffect [colorArray [a] [b]];
							var effP = eff.transform.GetChild (0).gameObject.GetComponent<ParticleSystem> ().main;
							effP.startColor = listColorEffect [colorArray [a] [b]];
							// leftright starts at 2 and flips per plain cell, so the curve bends
							// by -2 then +2 alternately. Example: cell (0,0), star (4,6) gives
							// midpoint (2,3) and a first control point of (0,3).
							leftright *= -1;
							Vector3[] use = new Vector3[3];
							use [0] = eff.transform.position;
							use [2] = new Vector3 (posStar.position.x, posStar.position.y);
							use [1] = new Vector3 ((use [0].x + use [2].x) / 2 + leftright, (use [0].y + use [2].y) / 2);
							// Each star calls addScore on this object when it reaches posStar.
							iTween.MoveTo (eff, iTween.Hash ("path", use, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
							iTween.ScaleTo (eff, iTween.Hash ("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
							Destroy (eff, 2);
							// Set before the 0.04 s wait, so a save during it stores this cell as
							// empty.
							colorArray [a] [b] = -1;
							// One point per plain cell; combo cells add nothing here, so a window
							// of 12 plain cells scores 12.
							scoreAdd++;
							StaticScript.AddSound (15);
							yield return new WaitForSeconds (0.04f);
							break;
						}
						// Zeroing during the scan means a cleared cell cannot complete a later
						// overlapping window in the same scan.
						objArray [a] [b] = 0;
					}
					yield return new WaitForSeconds (0.5f);
					// The label tint is a random colour index from 0 to 6.
					UpdateScore (scoreAdd, Random.Range (0, 7));
				}
			}
		}
		if (isChangeNewType) {
			ChangeTarget ();
		}
		// Cleared only after the whole scan, including all its waits.
		isCalculate = false;
	}
}
