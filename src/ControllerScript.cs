/*
 * Runs the game's 10×10 board. On enable it rebuilds the board and the three-piece tray from
 * PlayerPrefs; after each move it clears full rows and columns, fires chained combo blasts,
 * scores, and decides whether play can go on. Board state lives in two shared static grids,
 * objArray for cell codes and colorArray for colour indices, mirrored by the cell objects in
 * objBlock. A move enters through StartCheckBlockInScene, which runs CheckBlockInScene as a
 * coroutine: it marks full lines, sweeps them, drains a queue of combo blasts, may plant a new
 * combo block, then schedules checkCreateRefresh and calls CheckGameOver. CheckGameOver tests each
 * tray piece through CanPlace and its per-shape scanners; score changes flow through UpdateScore
 * and its tween callbacks, while SaveGame and OnGameOver write or wipe the saved state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ControllerScript : MonoBehaviour
{
    //UI
    public bool isCreateRefresh = false;

    /// <summary>
    /// Cell objects indexed [row][column], taken in OnEnable from this object's children: child i
    /// is a row and its child j is a cell. An occupied cell's child 0 is its block sprite; a
    /// refresh or combo marker, when present, is child 1.
    /// </summary>
    private GameObject[][] objBlock;
    /// <summary>
    /// Colour index of each cell, used to pick from listColor, listColorEffect and listSprEffect;
    /// -1 means no colour. It is static so other scripts can read it, and OnEnable rebuilds it from
    /// PlayerPrefs with -1 as the default.
    /// </summary>
    public static int[][] colorArray;
    /// <summary>
    /// Cell codes. 0 is empty; the odd codes 1, 3, 5, 7 and 9 are occupied cells of each kind, and
    /// the even code one above each is the same cell marked for clearing. 11 marks a cell removed
    /// during the current line sweep and is reset to 0 when the sweep ends. The CanPlace scanners
    /// treat every non-zero code as occupied.
    /// </summary>
    public static int[][] objArray = null;

    /// <summary>
    /// Shape index of the piece in each of the three tray slots, or -1 for an empty slot. When no
    /// game was saved, OnEnable reads -2 for slot 0 and deals a fresh tray.
    /// </summary>
    public static int[] posBlockInScene;
    /// <summary>
    /// Saved colours of the three tray pieces, read in OnEnable and handed to the pieces rebuilt
    /// from a save.
    /// </summary>
    private int[] colorBlockInScene;
    /// <summary>
    /// Tray piece objects in slot order, matching posBlockInScene. An entry is only touched while
    /// its slot's shape index is not -1.
    /// </summary>
    private GameObject[] listBlockInScene = new GameObject[3];

    /// <summary>
    /// Next refresh threshold in units of 500 points, saved as "countcreate". OnUpdateScore
    /// compares it with score / 500 and then raises it by a growing step: 1, 2, 3, 4, 5, then 6
    /// each time.
    /// </summary>
    public int countCreateRefresh = 1;

    //Game
    //   0 = trống
    //   1 = ô vuông
    //   2 = ô vuông không có sprite
    //   3 = yêu cầu
    //   4 = yêu cầu hết hiệu lực
    //   5 = combo 2
    //   6 = combo 2 hết hiệu lực
    //   7 = combo 3
    //   8 = combo 3 hết hiệu lực
    //   9 = combo 4
    //   10 = combo 4 hết hiệu lực

    public GameObject[] listBlock;
    /// <summary>
    /// Prefab instantiated as the sprite child of an occupied cell, both when the board is rebuilt
    /// and when a combo block is planted.
    /// </summary>
    public GameObject blockDefault;

    /// <summary>
    /// Block sprites by colour index. Random colours use indices 0-6, and index 7 is the sprite
    /// swapped in while a cell plays its clearing animation.
    /// </summary>
    public Sprite[] listColor;
    /// <summary>
    /// Particle and floating-text tints by colour index, taken from a cell's colorArray value or
    /// from a random index.
    /// </summary>
    public Color[] listColorEffect;
    /// <summary>
    /// Star sprites by colour index, for the effect that flies from a swept cell to posStar.
    /// </summary>
    public Sprite[] listSprEffect;

    /// <summary>
    /// Shows the number of tray changes left. Its position is also the target that refresh markers
    /// fly to before addRefresh runs.
    /// </summary>
    public Text txtChangeBlock;

    public Text txtScore;
    public Text txtHighScore;

    /// <summary>
    /// Shown while the change count is at its cap of 5.
    /// </summary>
    public GameObject txtMax;

    public Text txtWand;
    public Text txtHammer;

    public GameObject cvGameOver;
    public Text txtScoreDead;
    public Text txtHighDead;


    /// <summary>
    /// Shown instead of cvGameOver on every third game over while the "rate" preference is 0.
    /// </summary>
    public GameObject cvRate;

    //Effect
    public GameObject objRefresh;

    /// <summary>
    /// Star effect created for each cell removed in a line sweep. It flies to posStar and calls
    /// addScore when it arrives.
    /// </summary>
    public GameObject objEffectStar;
    public GameObject effectHeart1;
    public GameObject effectHeart2;
    /// <summary>
    /// Floating "+N" text that UpdateScore spawns under txtScore and destroys after 1.5 seconds.
    /// </summary>
    public GameObject effectAddScore;
    /// <summary>
    /// Parent for most of the particle and star effects spawned during clearing.
    /// </summary>
    public GameObject objAllEffect;
    /// <summary>
    /// Combo marker prefabs. Levels 2, 3 and 4 are parented to a cell as its child 1 for codes 5, 7
    /// and 9 respectively.
    /// </summary>
    public GameObject prefBlockCombo2;
    public GameObject prefBlockCombo3;
    public GameObject prefBlockCombo4;
    /// <summary>
    /// Scene effect objects for the line-count bonuses. CheckBlockInScene switches each one off and
    /// on again so its effect replays.
    /// </summary>
    public GameObject prefEffCombo2;
    public GameObject prefEffCombo3;
    public GameObject prefEffCombo4;
    /// <summary>
    /// Particle burst spawned on cells cleared by a combo blast, tinted with that cell's colour.
    /// </summary>
    public GameObject prefEffEatItem;
    /// <summary>
    /// Directional effect that a blast spawns four times on a cell, rotated 0, 90, 180 and 270
    /// degrees.
    /// </summary>
    public GameObject prefEffEatItem24;
    /// <summary>
    /// Destination of the star effects and spawn point of addScore's heart2 effect.
    /// </summary>
    public Transform posStar;

    /// <summary>
    /// Reference to this same component, set in OnEnable and handed to every tray piece's
    /// DragingScrpit.
    /// </summary>
    private ControllerScript controlScript;
    /// <summary>
    /// Static, so it stays set across scene reloads within the process. It lets OnApplicationPause
    /// skip its very first call.
    /// </summary>
    private static bool isFirstOpen = false;

    /// <summary>
    /// Set while CheckBlockInScene runs. It is cleared by CheckGameOver whenever play can continue,
    /// and by OnStartAnimation; it stays set once the game is over.
    /// </summary>
    public bool isCalculate = false;

    /// <summary>
    /// Sprite that OnGameOver puts on every occupied cell.
    /// </summary>
    public Sprite sprOver;

    /// <summary>
    /// Displayed score. It trails StaticScript.scoreClassic while the count-up tween runs.
    /// </summary>
    private int scoreNow = 0;

    /// <summary>
    /// panelAds opens when a stuck position reaches the popup counter. panelWand opens when wands
    /// are owned and none has been used this game, and panelAskShop opens otherwise.
    /// </summary>
    public GameObject panelAds;
    public GameObject panelWand;
    public GameObject panelAskShop;

    /// <summary>
    /// Whether a wand has been used in this game, saved as "usewand". Once it is set, the next
    /// stuck position ends the game instead of offering the wand or shop panel.
    /// </summary>
    private bool isUseWand = false;

    public Button btnChange;
    public Button btnHammer;

    public GameObject objHighScore;
    /// <summary>
    /// Stays false until this session's score reaches the best, at which point OnFinishScore shows
    /// objHighScore once. OnEnable starts it false when the current score is below the best or no
    /// best exists yet.
    /// </summary>
    private bool isShowHighScore = true;

    void OnEnable()
    {
        // Example: with score 0 and best 300 the banner stays pending and appears when the score
        // first reaches 300. A best of 0 also leaves it pending.
        if (StaticScript.scoreClassic < StaticScript.bestClassic || StaticScript.bestClassic == 0)
        {
            isShowHighScore = false;
        }
        // A wand used earlier in a saved game still counts as used after a restart.
        if (PlayerPrefs.GetInt("usewand") == 1)
        {
            isUseWand = true;
        }

        // The displayed score starts at the saved total, so the first tween doesn't count up from
        // zero.
        scoreNow = StaticScript.scoreClassic;

        // The default of 1 puts the first refresh at 500 points.
        countCreateRefresh = PlayerPrefs.GetInt("countcreate", 1);

        txtChangeBlock.text = StaticScript.countChangeClassic.ToString();

        // 5 is the cap that addRefresh enforces.
        if (StaticScript.countChangeClassic == 5)
        {
            txtMax.SetActive(true);
        }
        else
        {
            txtMax.SetActive(false);
        }

        txtWand.text = StaticScript.countWand.ToString();
        txtHammer.text = StaticScript.countHammer.ToString();

        // A pending refresh request is not restored from a save; only the counter in "countcreate"
        // is.
        isCreateRefresh = false;

        UpdateScore(0, 0);

        controlScript = this.GetComponent<ControllerScript>();

        // Expects 10 rows of 10 cells under this object; GetChild throws if there are fewer.
        objBlock = new GameObject[10][];
        for (int i = 0; i < objBlock.Length; i++)
        {
            objBlock[i] = new GameObject[10];
            for (int j = 0; j < 10; j++)
            {
                objBlock[i][j] = this.transform.GetChild(i).GetChild(j).gameObject;
            }
        }

        colorArray = new int[10][];
        for (int i = 0; i < colorArray.Length; i++)
        {
            colorArray[i] = new int[10];
            for (int j = 0; j < 10; j++)
            {
                // Keys are built by string concatenation, so row 1, column 2 is "colorArray12".
                // With single-digit indices each of the 100 keys is distinct, and a missing key
                // reads -1, meaning no colour.
                colorArray[i][j] = PlayerPrefs.GetInt("colorArray" + i + j, -1);
            }
        }

        objArray = new int[10][];
        for (int i = 0; i < objArray.Length; i++)
        {
            objArray[i] = new int[10];
            for (int j = 0; j < 10; j++)
            {
                // A missing key reads 0, an empty cell. SaveGame turns marked codes back to their
                // odd form and swept cells to 0, so only 0 and odd codes come back here.
                objArray[i][j] = PlayerPrefs.GetInt("objArray" + i + j);

                if (objArray[i][j] != 0)
                {
                    // Occupied cells keep their collider off, and cleared cells get it back;
                    // DisableHammer restores the same rule.
                    objBlock[i][j].GetComponent<BoxCollider2D>().enabled = false;

                    // The sprite is created at the cell's position before being parented, so it
                    // sits centred on the cell.
                    GameObject obj = Instantiate(blockDefault, objBlock[i][j].transform.position, Quaternion.identity);
                    obj.transform.parent = objBlock[i][j].transform;
                    // Expects a non-zero cell to have been saved with a colour of 0 or more,
                    // because the value indexes listColor.
                    obj.GetComponent<SpriteRenderer>().sprite = listColor[colorArray[i][j]];

                    // Code 3 gets the refresh marker, and 5, 7 and 9 get their combo markers, each
                    // as child 1 after the sprite.
                    if (objArray[i][j] == 3)
                    {
                        GameObject objR = Instantiate(objRefresh, objBlock[i][j].transform.position, Quaternion.identity);
                        objR.transform.parent = objBlock[i][j].transform;
                    }

                    if (objArray[i][j] == 5)
                    {
                        GameObject objC2 = Instantiate(prefBlockCombo2, objBlock[i][j].transform.position, Quaternion.identity);
                        objC2.transform.parent = objBlock[i][j].transform;
                    }

                    if (objArray[i][j] == 7)
                    {
                        GameObject objC2 = Instantiate(prefBlockCombo3, objBlock[i][j].transform.position, Quaternion.identity);
                        objC2.transform.parent = objBlock[i][j].transform;
                    }

                    if (objArray[i][j] == 9)
                    {
                        GameObject objC2 = Instantiate(prefBlockCombo4, objBlock[i][j].transform.position, Quaternion.identity);
                        objC2.transform.parent = objBlock[i][j].transform;
                    }
                }
            }
        }

        // Only slot 0 defaults to -2, the sign that nothing was saved. Slots 1 and 2 default to 0
        // but are only used when slot 0 was saved. A saved -1 means the slot was empty.
        posBlockInScene = new int[3] { PlayerPrefs.GetInt("block1", -2), PlayerPrefs.GetInt("block2"), PlayerPrefs.GetInt("block3") };
        colorBlockInScene = new int[3] { PlayerPrefs.GetInt("color1", -1), PlayerPrefs.GetInt("color2", -1), PlayerPrefs.GetInt("color3", -1) };

        // -2 starts a fresh game with three random pieces. Otherwise each saved non-empty slot is
        // rebuilt with its saved shape and colour.
        if (posBlockInScene[0] == -2)
        {
            // All three slots are dealt in order: slot 1 avoids slot 0's shape and slot 2 avoids
            // both, so the first tray holds three different shapes.
            CreateBlockInScene(1, 1, 1);
        }
        else
        {
            // A saved -1 leaves that slot empty, and its listBlockInScene entry stays unset.
            if (posBlockInScene[0] != -1)
            {
                CreateBlockPos1(posBlockInScene[0]);
            }

            if (posBlockInScene[1] != -1)
            {
                CreateBlockPos2(posBlockInScene[1]);
            }

            if (posBlockInScene[2] != -1)
            {
                CreateBlockPos3(posBlockInScene[2]);
            }
        }
    }

    /// <summary>
    /// Runs after OnEnable has built the board and the tray. Passing true lets CheckGameOver start
    /// the intro animation 0.2 seconds later when some piece fits.
    /// </summary>
    void Start()
    {
        CheckGameOver(true);

        // Redraws the score and best texts without adding points.
        UpdateScore(0, 0);
    }

    /// <summary>
    /// Called by Invoke from CheckGameOver(true). It clears the busy, pause and hammer flags, then
    /// sends "isStart" to every occupied cell sprite and to each tray piece that isn't in its
    /// no-fit animation.
    /// </summary>
    public void OnStartAnimation()
    {
        StaticScript.AddSound(1);

        isCalculate = false;
        StaticScript.isPause = false;
        StaticScript.isUseHammer = false;

        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                // Only occupied cells (odd codes) have a sprite child to animate.
                if (objArray[i][j] == 1 || objArray[i][j] == 3 || objArray[i][j] == 5 || objArray[i][j] == 7 || objArray[i][j] == 9)
                {
                    objBlock[i][j].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isStart");
                }
            }
        }
        // Pieces already in the no-fit state keep it; the others get the intro trigger.
        for (int i = 0; i < 3; i++)
        {
            if (posBlockInScene[i] >= 0)
            {
                if (!listBlockInScene[i].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
                {
                    listBlockInScene[i].GetComponent<Animator>().SetTrigger("isStart");
                }
            }
        }
    }

    /// <summary>
    /// With a positive score, adds it to StaticScript.scoreClassic at once and tweens the displayed
    /// value from scoreNow to the new total over 0.5 seconds. Each tween step calls OnUpdateScore,
    /// and the end calls OnFinishScore. With zero or less, only both texts are redrawn. color
    /// indexes listColorEffect for the floating text.
    /// </summary>
    public void UpdateScore(int score, int color)
    {
        if (score > 0)
        {
            StaticScript.AddSound(3);
            // The popup is parented to the score text and centred on it horizontally, keeping the
            // prefab's own height.
            GameObject eff = Instantiate(effectAddScore);
            eff.transform.parent = txtScore.transform;
            eff.transform.localPosition = new Vector3(0, eff.transform.localPosition.y);
            eff.transform.localScale = Vector3.one;
            eff.GetComponent<Text>().color = listColorEffect[color];
            eff.GetComponent<Text>().text = "+" + score;
            // 20, 60 and 120 are the line-count bonuses CheckBlockInScene awards, so they get the
            // larger font.
            if (score == 20 || score == 60 || score == 120)
            {
                eff.GetComponent<Text>().fontSize = 80;
            }
            // Destroyed after 1.5 seconds, three times the length of the 0.5-second count-up.
            Destroy(eff, 1.5f);
            // The stored total changes immediately and only the shown number is animated, so a
            // save during the tween keeps the full score.
            StaticScript.scoreClassic += score;
            iTween.ValueTo(gameObject, iTween.Hash("from", scoreNow, "to", StaticScript.scoreClassic, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic, "onupdate", "OnUpdateScore", "onupdatetarget", gameObject, "oncomplete", "OnFinishScore", "oncompletetarget", gameObject));
        }
        else
        {
            // "#,##0" groups thousands with the culture's separator, and Replace turns commas into
            // dots. With comma grouping, 12345 shows as "12.345".
            txtScore.text = StaticScript.scoreClassic.ToString("#,##0").Replace(',', '.');
            txtHighScore.text = StaticScript.bestClassic.ToString("#,##0").Replace(',', '.');
        }
    }

    /// <summary>
    /// Tween step callback; iTween passes the interpolated value. It updates the display, raises
    /// and saves the best as soon as the shown score passes it, and checks the refresh threshold.
    /// </summary>
    private void OnUpdateScore(float score)
    {
        // The cast truncates: a tween value of 123.9 shows as 123.
        scoreNow = (int)score;

        txtScore.text = scoreNow.ToString("#,##0").Replace(',', '.');

        // The best follows the shown score, so it climbs with the animation rather than jumping
        // straight to the final total.
        if (StaticScript.bestClassic < scoreNow)
        {
            StaticScript.bestClassic = scoreNow;
            PlayerPrefs.SetInt("highscore", StaticScript.bestClassic);

            txtHighScore.text = StaticScript.bestClassic.ToString("#,##0").Replace(',', '.');
        }

        // Integer division is compared with the counter: with countCreateRefresh at 1, any total
        // from 500 to 999 matches. The final total is tested, not the shown one, so the match can
        // happen on the first tween step. The counter then goes 1, 2, 4, 7, 11, 16, 22..., so
        // refreshes come at 500, 1000, 2000, 3500, 5500, 8000 and 11000 points. The test is an
        // equality and matches only while the quotient equals the counter.
        if (StaticScript.scoreClassic / 500 == countCreateRefresh)
        {
            if (countCreateRefresh == 1)
            {
                countCreateRefresh++;
            }
            else if (countCreateRefresh == 2)
            {
                countCreateRefresh += 2;
            }
            else if (countCreateRefresh == 4)
            {
                countCreateRefresh += 3;
            }
            else if (countCreateRefresh == 7)
            {
                countCreateRefresh += 4;
            }
            else if (countCreateRefresh == 11)
            {
                countCreateRefresh += 5;
            }
            else
            {
                countCreateRefresh += 6;
            }

            // This only requests a refresh. checkCreateRefresh acts on it 0.5 seconds after a
            // move's check finishes.
            isCreateRefresh = true;

            // Saved immediately so that a restart doesn't repeat the same threshold.
            PlayerPrefs.SetInt("countcreate", countCreateRefresh);

            StaticScript.isEnableVideo10 = false;
            StaticScript.isEnableVideo32 = false;

            PlayerPrefs.SetInt("video", 0);
        }
    }

    /// <summary>
    /// Tween completion callback. It shows the new-best banner once, when the final total equals a
    /// positive best and the banner hasn't been shown. OnUpdateScore raising the best as the shown
    /// score climbs is how the two come to match.
    /// </summary>
    private void OnFinishScore()
    {
        if (StaticScript.scoreClassic == StaticScript.bestClassic && StaticScript.bestClassic > 0 && !isShowHighScore)
        {
            isShowHighScore = true;
            objHighScore.SetActive(true);
        }
    }

    /// <summary>
    /// Unity calls this when the application pauses or resumes. The method takes no parameter, so
    /// it can't tell the two apart and saves on both. The first call of the process only sets the
    /// static flag.
    /// </summary>
    void OnApplicationPause()
    {
        if (!isFirstOpen)
        {
            isFirstOpen = true;
        }
        else
        {
            SaveGame();
        }
    }

    //save
    public void SaveGame()
    {
        // Writes the whole session: best score, score, refresh counter, all 100 cell codes and
        // colours under keys such as "objArray37", then each tray slot's shape and, for occupied
        // slots, its colour. OnEnable reads the same keys back.
        PlayerPrefs.SetInt("highscore", StaticScript.bestClassic);
        PlayerPrefs.SetInt("score", StaticScript.scoreClassic);
        PlayerPrefs.SetInt("countcreate", countCreateRefresh);
        for (int i = 0; i < objArray.Length; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                // A save during a clear keeps none of its marks: a cell already cleared (colour -1)
                // is saved empty, a marked block (2, 4, 6, 8, 10) as the block it was.
                int code = colorArray[i][j] == -1 ? 0 : objArray[i][j];
                // Example: a marked combo cell 8 is saved as 7, a marked plain cell 2 as 1, and a
                // cell at 11 with colour -1 as 0.
                PlayerPrefs.SetInt("objArray" + i + j, code > 0 && code % 2 == 0 ? code - 1 : code);
                PlayerPrefs.SetInt("colorArray" + i + j, colorArray[i][j]);
            }
        }

        PlayerPrefs.SetInt("block1", posBlockInScene[0]);
        PlayerPrefs.SetInt("block2", posBlockInScene[1]);
        PlayerPrefs.SetInt("block3", posBlockInScene[2]);

        // Colour keys of empty slots aren't rewritten, so old values can remain. OnEnable only
        // uses a colour when the slot's shape is not -1.
        if (posBlockInScene[0] != -1)
        {
            // The colour is read from the piece's DragingScrpit, so the saved value matches the
            // piece on screen.
            PlayerPrefs.SetInt("color1", listBlockInScene[0].GetComponent<DragingScrpit>().color);
        }

        if (posBlockInScene[1] != -1)
        {
            PlayerPrefs.SetInt("color2", listBlockInScene[1].GetComponent<DragingScrpit>().color);
        }

        if (posBlockInScene[2] != -1)
        {
            PlayerPrefs.SetInt("color3", listBlockInScene[2].GetComponent<DragingScrpit>().color);
        }
    }


    //Change Block
    public void ButtonChangeBlock()
    {
        // Redeals the tray: every occupied slot's piece is destroyed and a random one drawn in its
        // place, empty slots stay empty, and CheckGameOver then tests the new pieces. The change
        // count is only redrawn here, not altered.
        txtChangeBlock.text = StaticScript.countChangeClassic.ToString();

        txtMax.SetActive(false);

        int ob1 = 0;
        int ob2 = 0;
        int ob3 = 0;

        // The ob flags mark occupied slots, and only those get a new piece.
        if (posBlockInScene[0] != -1)
        {
            ob1 = 1;
            // Destroy takes effect at the end of the frame, while the replacement pieces are
            // created within this same call.
            Destroy(listBlockInScene[0]);
        }
        if (posBlockInScene[1] != -1)
        {
            ob2 = 1;
            Destroy(listBlockInScene[1]);
        }
        if (posBlockInScene[2] != -1)
        {
            ob3 = 1;
            Destroy(listBlockInScene[2]);
        }

        // A flag of 1 refills that slot. Slots fill in order 0, 1, 2, so the later ones can avoid
        // the earlier shapes.
        CreateBlockInScene(ob1, ob2, ob3);

        CheckGameOver();
    }

    //Create Block
    public void CreateBlockInScene(int a, int b, int c)
    {
        // Each argument equal to 1 deals a new random piece into slot 1, 2 or 3 respectively; any
        // other value leaves that slot alone.
        if (a == 1)
        {
            CreateBlockPos1(-1);
        }
        if (b == 1)
        {
            CreateBlockPos2(-1);
        }
        if (c == 1)
        {
            CreateBlockPos3(-1);
        }
    }

    /// <summary>
    /// Puts a piece into slot 0. A check of -1 deals a random shape; any other value rebuilds a
    /// saved piece with that shape, restores its saved colour and plays "isBegin". Either way the
    /// piece spawns at y -7 and tweens up to y -4 at x -0.75 over 0.5 seconds.
    /// </summary>
    private void CreateBlockPos1(int check)
    {
        StaticScript.AddSound(6);

        bool isLoad = false;
        if (check == -1)
        {
            // Draws one of the 33 piece shapes, whose index matches CanPlace's cases 0-32 and
            // listBlock.
            check = Random.Range(0, 33);
        }
        else
        {
            isLoad = true;
        }

        // Stored before the piece spawns, so draws for the later slots and CanPlace see it.
        posBlockInScene[0] = check;

        GameObject blo1 = Instantiate(listBlock[check], new Vector3(-0.75f, -7), Quaternion.identity);
        iTween.MoveTo(blo1, new Vector3(-0.75f, -4f), 0.5f);
        listBlockInScene[0] = blo1;
        // Each piece gets a reference back to this controller.
        blo1.GetComponent<DragingScrpit>().controlScript = controlScript;

        // Only a rebuilt piece gets its colour set here; a newly dealt piece's colour is not set
        // in this method.
        if (isLoad)
        {
            blo1.GetComponent<DragingScrpit>().color = colorBlockInScene[0];
            blo1.GetComponent<Animator>().SetTrigger("isBegin");
        }
    }

    /// <summary>
    /// Same as CreateBlockPos1, for slot 1 at x 0.95. A random draw repeats until it differs from
    /// slot 0's current shape; with one shape of 33 excluded, each draw succeeds with chance 32/33,
    /// and an empty slot's -1 excludes nothing.
    /// </summary>
    private void CreateBlockPos2(int check)
    {
        StaticScript.AddSound(6);

        bool isLoad = false;
        if (check == -1)
        {
            check = Random.Range(0, 33);
            while (check == posBlockInScene[0])
            {
                check = Random.Range(0, 33);
            }
        }
        else
        {
            isLoad = true;
        }
        posBlockInScene[1] = check;

        GameObject blo2 = Instantiate(listBlock[check], new Vector3(0.95f, -7), Quaternion.identity);
        iTween.MoveTo(blo2, new Vector3(0.95f, -4f), 0.5f);
        listBlockInScene[1] = blo2;
        blo2.GetComponent<DragingScrpit>().controlScript = controlScript;

        if (isLoad)
        {
            blo2.GetComponent<DragingScrpit>().color = colorBlockInScene[1];
            blo2.GetComponent<Animator>().SetTrigger("isBegin");
        }
    }

    /// <summary>
    /// Same as CreateBlockPos1, for slot 2 at x 2.65, redrawing until the shape differs from both
    /// other slots. Slot 0 avoids no shape, so refilling slot 0 alone can repeat a shape still in
    /// slot 1 or 2.
    /// </summary>
    private void CreateBlockPos3(int check)
    {
        StaticScript.AddSound(6);

        bool isLoad = false;
        if (check == -1)
        {
            check = Random.Range(0, 33);
            while (check == posBlockInScene[0] || check == posBlockInScene[1])
            {
                check = Random.Range(0, 33);
            }
        }
        else
        {
            isLoad = true;
        }
        posBlockInScene[2] = check;

        GameObject blo3 = Instantiate(listBlock[check], new Vector3(2.65f, -7), Quaternion.identity);
        iTween.MoveTo(blo3, new Vector3(2.65f, -4f), 0.5f);
        listBlockInScene[2] = blo3;
        blo3.GetComponent<DragingScrpit>().controlScript = controlScript;

        if (isLoad)
        {
            blo3.GetComponent<DragingScrpit>().color = colorBlockInScene[2];
            blo3.GetComponent<Animator>().SetTrigger("isBegin");
        }
    }

    //Create Refresh
    private IEnumerator CreateRefreshInScene()
    {
        // Turns one random plain block into a refresh block. The request flag is cleared first, so
        // a later checkCreateRefresh doesn't start a second conversion for the same threshold.
        isCreateRefresh = false;

        bool chek = false;
        // Retries random cells until it finds a plain block (code 1); checkCreateRefresh starts
        // this only while the board holds one.
        while (!chek)
        {
            // Each try picks a row and a column from 0-9; cells that aren't code 1 are simply
            // drawn again.
            int i = Random.Range(0, 10);
            int j = Random.Range(0, 10);

            if (objArray[i][j] == 1)
            {
                // The code changes before the one-second wait, and the marker is only added after
                // it.
                objArray[i][j] = 3;

                // The animator is enabled before the trigger, so a sprite whose animator was off
                // still plays "isRefresh".
                objBlock[i][j].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                objBlock[i][j].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isRefresh");

                // The "isRefresh" animation gets a second to play before the marker appears.
                yield return new WaitForSeconds(1);

                // The marker becomes the cell's child 1, where the clearing code looks for it when
                // a code 3 or code 4 cell is removed.
                GameObject obj = Instantiate(objRefresh, objBlock[i][j].transform.position, Quaternion.identity);
                obj.transform.parent = objBlock[i][j].transform;

                objBlock[i][j].GetComponent<BoxCollider2D>().enabled = false;

                chek = true;
            }
        }
    }

    //Check
    public void StartCheckBlockInScene(string str)
    {
        // Public entry point for a move's check. str holds cell coordinates as row and column
        // numbers joined by '-' with one trailing character, such as "3-4-3-5-" for cells (3,4)
        // and (3,5). It is only parsed when a line-count bonus needs a cell for the new combo
        // block.
        StartCoroutine(CheckBlockInScene(str));
    }

    /// <summary>
    /// Runs the clearing for one move (isHammer false) or one hammer hit at (xH, yH). Steps: mark
    /// full rows and columns, wait, award the line-count bonus, sweep full columns and then full
    /// rows with per-cell effects and points, reset 11 to 0, drain the combo queue, plant a combo
    /// block if a bonus was earned, then schedule the refresh check and test for game over. Waits
    /// pace the effects, so the coroutine spans many frames while isCalculate stays set.
    /// </summary>
    private IEnumerator CheckBlockInScene(string str, bool isHammer = false, int xH = 0, int yH = 0)
    {
        // Whether any full line was found; together with isHammer it decides whether the clearing
        // path runs at all.
        bool isEat = false;
        // Adds 10 per full line, because a cell where a row and a column cross is counted for each
        // of them. Two lines give 20, three give 30, four give 40.
        int countBlockEat = 0;

        // At most one of these is set, by the bonus check below. Combo blasts later multiply their
        // points by 2, 3 or 4 to match.
        bool isEatCombo2 = false;
        bool isEatCombo3 = false;
        bool isEatCombo4 = false;

        isCalculate = true;

        if (!isHammer)
        {
            //row
            for (int i = 0; i < 10; i++)
            {
                // IndexOf returning -1 means the row holds no 0, so every one of its cells is
                // occupied.
                if (System.Array.IndexOf(objArray[i], 0) == -1)
                {
                    StaticScript.AddSound(0);
                    for (int j = 0; j < 10; j++)
                    {
                        switch (objArray[i][j])
                        {
                            case 1:
                                objArray[i][j] = 2;
                                break;
                            case 3:
                                objArray[i][j] = 4;
                                break;
                            case 5:
                                objArray[i][j] = 6;
                                break;
                            case 7:
                                objArray[i][j] = 8;
                                break;
                            case 9:
                                objArray[i][j] = 10;
                                break;
                        }

                        // Counted once per line, before knowing how many lines cross here.
                        countBlockEat++;

                        // The collider comes back on, and the sprite switches to listColor[7] with
                        // the "isEat" trigger. In objArray the cell stays non-zero until the sweep
                        // below.
                        objBlock[i][j].GetComponent<BoxCollider2D>().enabled = true;
                        objBlock[i][j].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                        objBlock[i][j].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                        objBlock[i][j].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                        isEat = true;
                    }
                }
            }

            //column
            for (int j = 0; j < 10; j++)
            {
                bool b = true;
                for (int i = 0; i < 10; i++)
                {
                    // Marked cells are non-zero, so a column crossing a full row still counts as
                    // full.
                    if (objArray[i][j] == 0)
                    {
                        b = false;
                    }
                }
                if (b)
                {
                    StaticScript.AddSound(0);

                    for (int i = 0; i < 10; i++)
                    {
                        // Cells already marked by a full row have no case here and stay marked,
                        // though they still add to countBlockEat.
                        switch (objArray[i][j])
                        {
                            case 1:
                                objArray[i][j] = 2;
                                break;
                            case 3:
                                objArray[i][j] = 4;
                                break;
                            case 5:
                                objArray[i][j] = 6;
                                break;
                            case 7:
                                objArray[i][j] = 8;
                                break;
                            case 9:
                                objArray[i][j] = 10;
                                break;
                        }

                        countBlockEat++;

                        objBlock[i][j].GetComponent<BoxCollider2D>().enabled = true;
                        objBlock[i][j].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                        objBlock[i][j].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                        objBlock[i][j].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                        isEat = true;
                    }
                }
            }
        }

        // A hammer hit skips line detection but shares the combo queue and the tail of this path.
        if (isEat || isHammer)
        {
            // Queue of pending blasts, each entry [row, column, type], where types 2, 3 and 4
            // stand for codes 5/6, 7/8 and 9/10. A blast can add entries, so chains keep running
            // until the queue is empty.
            List<List<int>> listCombo = new List<List<int>>();

            if (!isHammer)
            {
                // The marking animation gets 0.3 seconds before any cell is removed.
                yield return new WaitForSeconds(0.3f);

                //combo
                if (countBlockEat == 20)
                {
                    // Two lines earn a bonus of 20; three lines (30) earn 60, and four or more (40
                    // and up) earn 120. The bonus text gets a random tint from 0-6.
                    isEatCombo2 = true;
                    prefEffCombo2.SetActive(false);
                    prefEffCombo2.SetActive(true);
                    StaticScript.AddSound(9);
                    // This is one of the bonus values UpdateScore shows in its larger font.
                    UpdateScore(20, Random.Range(0, 7));
                }
                else if (countBlockEat == 28 || countBlockEat == 29 || countBlockEat == 30)
                {
                    isEatCombo3 = true;
                    prefEffCombo3.SetActive(false);
                    prefEffCombo3.SetActive(true);
                    StaticScript.AddSound(10);
                    UpdateScore(60, Random.Range(0, 7));
                }
                else if (countBlockEat > 35)
                {
                    isEatCombo4 = true;
                    prefEffCombo4.SetActive(false);
                    prefEffCombo4.SetActive(true);
                    StaticScript.AddSound(11);
                    UpdateScore(120, Random.Range(0, 7));
                }

                //Check
                //refresh
                //col
                for (int j = 0; j < 10; j++)
                {
                    // Column pass: each column with no 0 is removed cell by cell. Nothing is set
                    // back to 0 before the row pass, so both passes find the same full lines as
                    // the marking step.
                    bool check = false;
                    for (int i = 0; i < 10; i++)
                    {
                        if (objArray[i][j] == 0)
                        {
                            check = true;
                            break;
                        }
                    }
                    if (!check)
                    {
                        // Points for this column only.
                        int scoreAdd = 0;

                        for (int i = 0; i < 10; i++)
                        {
                            // A marked refresh block sends its marker (child 1) flying to the
                            // change counter. addRefresh runs when it lands, the marker is
                            // destroyed after 1.5 seconds, and the cell itself is removed by the
                            // else branch below.
                            if (objArray[i][j] == 4)
                            {
                                GameObject obj = objBlock[i][j].transform.GetChild(1).gameObject;

                                // Detaching the marker keeps it alive while the cell's sprite is
                                // destroyed.
                                obj.transform.parent = null;

                                iTween.MoveTo(obj, iTween.Hash("x", txtChangeBlock.transform.position.x, "y", txtChangeBlock.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                Destroy(obj, 1.5f);
                            }

                            // Marked combo cells are not removed here. They are queued for a blast
                            // and keep their code and colour until the blast handles them.
                            if (objArray[i][j] == 6)
                            {
                                listCombo.Add(new List<int> { i, j, 2 });
                            }
                            else if (objArray[i][j] == 8)
                            {
                                listCombo.Add(new List<int> { i, j, 3 });
                            }
                            else if (objArray[i][j] == 10)
                            {
                                listCombo.Add(new List<int> { i, j, 4 });
                            }
                            else
                            {
                                // Particle and star colours are read from colorArray before the
                                // cell's colour is reset further down.
                                Destroy(objBlock[i][j].transform.GetChild(0).gameObject);

                                GameObject heart1 = Instantiate(effectHeart1, objBlock[i][j].transform.position, Quaternion.identity);
                                heart1.transform.parent = objAllEffect.transform;
                                var heart1Particle = heart1.GetComponent<ParticleSystem>().main;
                                heart1Particle.startColor = listColorEffect[colorArray[i][j]];
                                Destroy(heart1, 2f);

                                GameObject eff = Instantiate(objEffectStar, objBlock[i][j].transform.position, Quaternion.identity);
                                eff.transform.parent = objAllEffect.transform;
                                eff.transform.localScale = new Vector3(0.5f, 0.5f);
                                eff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[i][j]];

                                var effP = eff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                effP.startColor = listColorEffect[colorArray[i][j]];

                                // Stars from even rows bend 2 units to the left of the straight
                                // path and stars from odd rows 2 units to the right, through a
                                // middle path point. Example: start x 0 and posStar x 4 on row 3
                                // give a middle x of 2 + 2 = 4.
                                int leftright = 2;
                                if (i % 2 == 0)
                                {
                                    leftright = -2;
                                }
                                Vector3[] use = new Vector3[3];
                                use[0] = eff.transform.position;
                                use[2] = new Vector3(posStar.position.x, posStar.position.y);
                                use[1] = new Vector3((use[0].x + use[2].x) / 2 + leftright, (use[0].y + use[2].y) / 2);

                                // The path runs from the cell through the bent midpoint to posStar
                                // over 1.5 seconds, and addScore is called on arrival.
                                iTween.MoveTo(eff, iTween.Hash("path", use, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                // The star grows from half size to 1.5 while it flies, and is
                                // destroyed 0.5 seconds after landing.
                                iTween.ScaleTo(eff, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
                                Destroy(eff, 2f);

                                // 11 keeps the cell non-zero so that crossing rows still read as
                                // full in the row pass; it becomes 0 after both passes.
                                objArray[i][j] = 11;
                                colorArray[i][j] = -1;
                                // One point per removed cell; queued combo cells earn nothing
                                // here.
                                scoreAdd++;
                                StaticScript.AddSound(15);

                                // A 0.04-second pause per cell makes the column empty in sequence.
                                yield return new WaitForSeconds(0.04f);
                            }
                        }
                        // Points are added per column; for example, a column of ten plain blocks
                        // adds 10.
                        UpdateScore(scoreAdd, Random.Range(0, 7));
                        // Pause between columns.
                        yield return new WaitForSeconds(0.15f);
                    }
                }

                //row
                for (int i = 0; i < 10; i++)
                {
                    if (System.Array.IndexOf(objArray[i], 0) == -1)
                    {
                        // Points are tallied per row. Example: a row of ten plain blocks crossing
                        // one already swept column earns 9, since the crossing cell was counted
                        // with its column.
                        int scoreAdd = 0;

                        for (int j = 0; j < 10; j++)
                        {
                            // A cell whose sprite child was already destroyed by a crossing column
                            // is skipped. This check uses the child count, not the code, because
                            // Destroy takes effect at the end of the frame and the count can still
                            // include the child. A combo cell the column already queued is skipped too.
                            if (objBlock[i][j].transform.childCount > 0 && !listCombo.Exists(c => c[0] == i && c[1] == j))
                            {
                                if (objArray[i][j] == 4)
                                {
                                    GameObject obj = objBlock[i][j].transform.GetChild(1).gameObject;

                                    obj.transform.parent = null;

                                    iTween.MoveTo(obj, iTween.Hash("x", txtChangeBlock.transform.position.x, "y", txtChangeBlock.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                    Destroy(obj, 1.5f);
                                }

                                if (objArray[i][j] == 6)
                                {
                                    listCombo.Add(new List<int> { i, j, 2 });
                                }
                                else if (objArray[i][j] == 8)
                                {
                                    listCombo.Add(new List<int> { i, j, 3 });
                                }
                                else if (objArray[i][j] == 10)
                                {
                                    listCombo.Add(new List<int> { i, j, 4 });
                                }
                                else
                                {
                                    Destroy(objBlock[i][j].transform.GetChild(0).gameObject);

                                    GameObject heart1 = Instantiate(effectHeart1, objBlock[i][j].transform.position, Quaternion.identity);
                                    heart1.transform.parent = objAllEffect.transform;
                                    var heart1P = heart1.GetComponent<ParticleSystem>().main;
                                    heart1P.startColor = listColorEffect[colorArray[i][j]];
                                    Destroy(heart1, 2f);

                                    GameObject eff = Instantiate(objEffectStar, objBlock[i][j].transform.position, Quaternion.identity);
                                    eff.transform.parent = objAllEffect.transform;
                                    eff.transform.localScale = new Vector3(0.5f, 0.5f);
                                    eff.GetComponent<SpriteRenderer>().sprite = listSprEffect[colorArray[i][j]];

                                    var effP = eff.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().main;
                                    effP.startColor = listColorEffect[colorArray[i][j]];

                                    Vector3[] use = new Vector3[3];
                                    use[0] = eff.transform.position;
                                    use[2] = new Vector3(posStar.position.x, posStar.position.y);
                                    // Row stars aim at a middle point at the start's own x,
                                    // halfway to posStar in height.
                                    use[1] = new Vector3(use[0].x, (use[0].y + use[2].y) / 2);

                                    iTween.MoveTo(eff, iTween.Hash("path", use, "movetopath", true, "time", 1.5f, "oncomplete", "addScore", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                    iTween.ScaleTo(eff, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
                                    Destroy(eff, 2f);

                                    objArray[i][j] = 11;
                                    colorArray[i][j] = -1;
                                    scoreAdd++;
                                    StaticScript.AddSound(15);

                                    yield return new WaitForSeconds(0.04f);
                                }
                            }
                        }
                        // The row's points are added after its last cell.
                        UpdateScore(scoreAdd, Random.Range(0, 7));
                    }
                }

                // Every swept cell goes back to empty only after both passes, so the rows still
                // found their crossing cells occupied.
                for (int i = 0; i < 10; i++)
                {
                    for (int j = 0; j < 10; j++)
                    {
                        if (objArray[i][j] == 11)
                        {
                            objArray[i][j] = 0;
                        }
                    }
                }
            }
            else
            {
                // Hammer hit. A plain block (1) or refresh block (3) shrinks away over 0.3 seconds
                // and is destroyed after 0.5, and a refresh marker also flies to the counter. A
                // combo block (5, 7, 9) is queued so that it blasts. Whatever the cell held, it is
                // then set to 0. Outside a blast, a hammer hit earns no points.
                switch (objArray[xH][yH])
                {
                    case 1:
                        colorArray[xH][yH] = -1;
                        for (int i = objBlock[xH][yH].transform.childCount - 1; i >= 0; i--)
                        {
                            iTween.ScaleTo(objBlock[xH][yH].transform.GetChild(i).gameObject, Vector3.zero, 0.3f);
                            Destroy(objBlock[xH][yH].transform.GetChild(i).gameObject, 0.5f);
                        }
                        break;
                    case 3:
                        // The marker is detached before the loop below, so that loop only shrinks
                        // the remaining children.
                        GameObject objRH = objBlock[xH][yH].transform.GetChild(1).gameObject;

                        objRH.transform.parent = null;

                        iTween.MoveTo(objRH, iTween.Hash("x", txtChangeBlock.transform.position.x, "y", txtChangeBlock.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                        Destroy(objRH, 1.5f);

                        colorArray[xH][yH] = -1;
                        for (int i = objBlock[xH][yH].transform.childCount - 1; i >= 0; i--)
                        {
                            iTween.ScaleTo(objBlock[xH][yH].transform.GetChild(i).gameObject, Vector3.zero, 0.3f);
                            Destroy(objBlock[xH][yH].transform.GetChild(i).gameObject, 0.5f);
                        }
                        break;
                    case 5:
                        listCombo.Add(new List<int> { xH, yH, 2 });
                        break;
                    case 7:
                        listCombo.Add(new List<int> { xH, yH, 3 });
                        break;
                    case 9:
                        listCombo.Add(new List<int> { xH, yH, 4 });
                        break;
                }
                objArray[xH][yH] = 0;
            }

            // Blasts run one at a time in queue order. Each blast zeroes the cells it sweeps, so a
            // combo cell that has been swept can't be queued again by a later sweep.
            while (listCombo.Count > 0)
            {
                int x0 = listCombo[0][0];
                int y0 = listCombo[0][1];
                int _type = listCombo[0][2];
                // Removed before processing, so entries this blast adds wait behind those already
                // queued.
                listCombo.RemoveAt(0);
                // Type 2 clears the blast cell plus its whole row x0 and column y0. Plain and
                // refresh blocks on that cross are removed for a point each, and combo blocks are
                // marked and queued for their own blast.
                if (_type == 2)
                {
                    StaticScript.AddSound(12);

                    int scoreCombo2 = 0;

                    // The centre is zeroed first, so the sweep below passes over it.
                    objArray[x0][y0] = 0;
                    GameObject eff3 = Instantiate(prefEffEatItem, objBlock[x0][y0].transform.position, Quaternion.identity);
                    eff3.transform.parent = objAllEffect.transform;
                    var eff3P = eff3.GetComponent<ParticleSystem>().main;
                    // The tint is read before colorArray is reset further down.
                    eff3P.startColor = listColorEffect[colorArray[x0][y0]];
                    Destroy(eff3, 1.5f);

                    // Four copies of the directional effect, at 0, 90, 180 and 270 degrees.
                    Instantiate(prefEffEatItem24, objBlock[x0][y0].transform.position, Quaternion.identity);
                    GameObject effEat1 = Instantiate(prefEffEatItem24, objBlock[x0][y0].transform.position, Quaternion.identity);
                    effEat1.transform.parent = objAllEffect.transform;
                    effEat1.transform.eulerAngles = new Vector3(0, 0, 90);

                    GameObject effEat2 = Instantiate(prefEffEatItem24, objBlock[x0][y0].transform.position, Quaternion.identity);
                    effEat2.transform.parent = objAllEffect.transform;
                    effEat2.transform.eulerAngles = new Vector3(0, 0, 180);

                    GameObject effEat3 = Instantiate(prefEffEatItem24, objBlock[x0][y0].transform.position, Quaternion.identity);
                    effEat3.transform.parent = objAllEffect.transform;
                    effEat3.transform.eulerAngles = new Vector3(0, 0, 270);

                    colorArray[x0][y0] = -1;
                    // Same marking as in a line clear, before the children are destroyed.
                    objBlock[x0][y0].GetComponent<BoxCollider2D>().enabled = true;
                    objBlock[x0][y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                    objBlock[x0][y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                    objBlock[x0][y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                    // Every child of the centre, sprite and marker alike, is destroyed after 0.5
                    // seconds.
                    for (int i = objBlock[x0][y0].transform.childCount - 1; i >= 0; i--)
                    {
                        Destroy(objBlock[x0][y0].transform.GetChild(i).gameObject, 0.5f);
                    }
                    // The centre is worth one point.
                    scoreCombo2++;

                    // One loop index covers both lines: (i, y0) walks the column and (x0, i) walks
                    // the row.
                    for (int i = 0; i < 10; i++)
                    {
                        switch (objArray[i][y0])
                        {
                            case 1:
                                GameObject eff = Instantiate(prefEffEatItem, objBlock[i][y0].transform.position, Quaternion.identity);
                                eff.transform.parent = objAllEffect.transform;
                                var effP = eff.GetComponent<ParticleSystem>().main;
                                effP.startColor = listColorEffect[colorArray[i][y0]];
                                Destroy(eff, 1.5f);

                                colorArray[i][y0] = -1;
                                objBlock[i][y0].GetComponent<BoxCollider2D>().enabled = true;
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[i][y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                Destroy(objBlock[i][y0].transform.GetChild(0).gameObject, 0.5f);
                                scoreCombo2++;
                                break;
                            case 3:
                                GameObject eff2 = Instantiate(prefEffEatItem, objBlock[i][y0].transform.position, Quaternion.identity);
                                eff2.transform.parent = objAllEffect.transform;
                                var effP2 = eff2.GetComponent<ParticleSystem>().main;
                                effP2.startColor = listColorEffect[colorArray[i][y0]];
                                Destroy(eff2, 1.5f);

                                colorArray[i][y0] = -1;
                                objBlock[i][y0].GetComponent<BoxCollider2D>().enabled = true;
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[i][y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");

                                GameObject objR1 = objBlock[i][y0].transform.GetChild(1).gameObject;

                                objR1.transform.parent = null;

                                iTween.MoveTo(objR1, iTween.Hash("x", txtChangeBlock.transform.position.x, "y", txtChangeBlock.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                Destroy(objR1, 1.5f);

                                Destroy(objBlock[i][y0].transform.GetChild(0).gameObject, 0.5f);
                                scoreCombo2++;
                                break;
                            case 5:
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[i][y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                // A chained combo cell keeps its colour and children until its own
                                // queued blast handles them.
                                listCombo.Add(new List<int> { i, y0, 2 });
                                break;
                            case 7:
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[i][y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                listCombo.Add(new List<int> { i, y0, 3 });
                                break;
                            case 9:
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[i][y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                listCombo.Add(new List<int> { i, y0, 4 });
                                break;
                        }

                        switch (objArray[x0][i])
                        {
                            case 1:
                                GameObject eff = Instantiate(prefEffEatItem, objBlock[x0][i].transform.position, Quaternion.identity);
                                eff.transform.parent = objAllEffect.transform;
                                var effP = eff.GetComponent<ParticleSystem>().main;
                                effP.startColor = listColorEffect[colorArray[x0][i]];
                                Destroy(eff, 1.5f);

                                colorArray[x0][i] = -1;
                                objBlock[x0][i].GetComponent<BoxCollider2D>().enabled = true;
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[x0][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                Destroy(objBlock[x0][i].transform.GetChild(0).gameObject, 0.5f);
                                scoreCombo2++;
                                break;
                            case 3:
                                GameObject eff2 = Instantiate(prefEffEatItem, objBlock[x0][i].transform.position, Quaternion.identity);
                                eff2.transform.parent = objAllEffect.transform;
                                var effP2 = eff2.GetComponent<ParticleSystem>().main;
                                effP2.startColor = listColorEffect[colorArray[x0][i]];
                                Destroy(eff2, 1.5f);

                                colorArray[x0][i] = -1;
                                objBlock[x0][i].GetComponent<BoxCollider2D>().enabled = true;
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[x0][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");

                                GameObject objR2 = objBlock[x0][i].transform.GetChild(1).gameObject;

                                objR2.transform.parent = null;

                                iTween.MoveTo(objR2, iTween.Hash("x", txtChangeBlock.transform.position.x, "y", txtChangeBlock.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                Destroy(objR2, 1.5f);

                                Destroy(objBlock[x0][i].transform.GetChild(0).gameObject, 0.5f);
                                scoreCombo2++;
                                break;
                            case 5:
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[x0][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                listCombo.Add(new List<int> { x0, i, 2 });
                                break;
                            case 7:
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[x0][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                listCombo.Add(new List<int> { x0, i, 3 });
                                break;
                            case 9:
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[x0][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                listCombo.Add(new List<int> { x0, i, 4 });
                                break;
                        }

                        // Swept cells are zeroed whatever they held, including chained combo cells
                        // that are already queued.
                        objArray[i][y0] = 0;
                        objArray[x0][i] = 0;
                    }

                    // This move's line-count bonus multiplies the blast's points. Example: the
                    // centre plus 12 plain blocks is 13 points, or 26 after a two-line bonus.
                    // Hammer hits set no bonus, so their blasts score plainly.
                    if (isEatCombo2)
                    {
                        scoreCombo2 = scoreCombo2 * 2;
                    }
                    else if (isEatCombo3)
                    {
                        scoreCombo2 = scoreCombo2 * 3;
                    }
                    else if (isEatCombo4)
                    {
                        scoreCombo2 = scoreCombo2 * 4;
                    }

                    // A short pause before each blast's score popup.
                    yield return new WaitForSeconds(0.1f);
                    UpdateScore(scoreCombo2, Random.Range(0, 7));
                }
                else if (_type == 3)
                {
                    // Type 3 clears the blast cell, then after 0.1 seconds every cell within one
                    // step (a 3×3 square), then after 0.2 seconds every cell within two steps (a
                    // 5×5 square), clipped at the board edges. Example: at (0,0) the squares cover
                    // rows and columns 0-1 and then 0-2.
                    StaticScript.AddSound(13);

                    int scoreCombo3 = 0;

                    objArray[x0][y0] = 0;
                    GameObject eff = Instantiate(prefEffEatItem, objBlock[x0][y0].transform.position, Quaternion.identity);
                    eff.transform.parent = objAllEffect.transform;
                    var effP = eff.GetComponent<ParticleSystem>().main;
                    effP.startColor = listColorEffect[colorArray[x0][y0]];
                    Destroy(eff, 1.5f);
                    colorArray[x0][y0] = -1;
                    objBlock[x0][y0].GetComponent<BoxCollider2D>().enabled = true;
                    objBlock[x0][y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                    objBlock[x0][y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                    objBlock[x0][y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");

                    // Both child 1 (the combo marker) and child 0 (the sprite) of the centre are
                    // destroyed after 0.5 seconds.
                    Destroy(objBlock[x0][y0].transform.GetChild(1).gameObject, 0.5f);
                    Destroy(objBlock[x0][y0].transform.GetChild(0).gameObject, 0.5f);
                    scoreCombo3++;


                    yield return new WaitForSeconds(0.1f);

                    for (int i = -1; i < 2; i++)
                    {
                        for (int j = -1; j < 2; j++)
                        {
                            // Keeps the offset cell on the board, in rows and columns 0-9.
                            if ((i + x0 >= 0 && j + y0 >= 0) && (i + x0 <= 9 && j + y0 <= 9))
                            {
                                if(i != 0 && j != 0)
                                {
                                    GameObject obs1 = Instantiate(prefEffEatItem, objBlock[i + x0][j + y0].transform.position, Quaternion.identity);
                                    obs1.transform.parent = objAllEffect.transform;
                                    // A cell that has no colour left gets a random tint from the
                                    // whole listColorEffect range.
                                    int ras = Random.Range(0, listColorEffect.Length);
                                    if (colorArray[i + x0][j + y0] >= 0)
                                    {
                                        ras = colorArray[i + x0][j + y0];
                                    }
                                    var effPs = obs1.GetComponent<ParticleSystem>().main;
                                    effPs.startColor = listColorEffect[ras];
                                    Destroy(obs1, 1.5f);
                                }

                                // Blocks in the inner square are destroyed after only 0.1 seconds.
                                switch (objArray[i + x0][j + y0])
                                {
                                    case 1:
                                        colorArray[i + x0][j + y0] = -1;
                                        objBlock[i + x0][j + y0].GetComponent<BoxCollider2D>().enabled = true;
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                        Destroy(objBlock[i + x0][j + y0].transform.GetChild(0).gameObject, 0.1f);
                                        scoreCombo3++;
                                        break;
                                    case 3:
                                        colorArray[i + x0][j + y0] = -1;
                                        objBlock[i + x0][j + y0].GetComponent<BoxCollider2D>().enabled = true;
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");

                                        GameObject objR3 = objBlock[i + x0][j + y0].transform.GetChild(1).gameObject;

                                        objR3.transform.parent = null;

                                        iTween.MoveTo(objR3, iTween.Hash("x", txtChangeBlock.transform.position.x, "y", txtChangeBlock.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                        Destroy(objR3, 1.5f);

                                        Destroy(objBlock[i + x0][j + y0].transform.GetChild(0).gameObject, 0.1f);
                                        scoreCombo3++;
                                        break;
                                    case 5:
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                        listCombo.Add(new List<int> { i + x0, j + y0, 2 });
                                        break;
                                    case 7:
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                        listCombo.Add(new List<int> { i + x0, j + y0, 3 });
                                        break;
                                    case 9:
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                        listCombo.Add(new List<int> { i + x0, j + y0, 4 });
                                        break;
                                }
                                // Zeroed so that the 5×5 pass below finds the inner cells empty
                                // and clears only the outer ring.
                                objArray[i + x0][j + y0] = 0;
                            }
                        }
                    }

                    yield return new WaitForSeconds(0.2f);

                    for (int i = -2; i < 3; i++)
                    {
                        for (int j = -2; j < 3; j++)
                        {
                            if ((i + x0 >= 0 && j + y0 >= 0) && (i + x0 <= 9 && j + y0 <= 9))
                            {
                                // Particles appear only on the outer ring of the 5×5 square, where
                                // i or j is ±2.
                                if (i == 2 || j == 2 || i == -2 || j == -2)
                                {
                                    GameObject obs1 = Instantiate(prefEffEatItem, objBlock[i + x0][j + y0].transform.position, Quaternion.identity);
                                    obs1.transform.parent = objAllEffect.transform;
                                    int ras = Random.Range(0, listColorEffect.Length);
                                    if (colorArray[i + x0][j + y0] >= 0)
                                    {
                                        ras = colorArray[i + x0][j + y0];
                                    }
                                    var effPs = obs1.GetComponent<ParticleSystem>().main;
                                    effPs.startColor = listColorEffect[ras];
                                    Destroy(obs1, 1.5f);
                                }

                                switch (objArray[i + x0][j + y0])
                                {
                                    case 1:
                                        colorArray[i + x0][j + y0] = -1;
                                        objBlock[i + x0][j + y0].GetComponent<BoxCollider2D>().enabled = true;
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                        Destroy(objBlock[i + x0][j + y0].transform.GetChild(0).gameObject, 0.1f);
                                        scoreCombo3++;
                                        break;
                                    case 3:
                                        colorArray[i + x0][j + y0] = -1;
                                        objBlock[i + x0][j + y0].GetComponent<BoxCollider2D>().enabled = true;
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");

                                        GameObject objR3 = objBlock[i + x0][j + y0].transform.GetChild(1).gameObject;

                                        objR3.transform.parent = null;

                                        iTween.MoveTo(objR3, iTween.Hash("x", txtChangeBlock.transform.position.x, "y", txtChangeBlock.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                        Destroy(objR3, 1.5f);

                                        Destroy(objBlock[i + x0][j + y0].transform.GetChild(0).gameObject, 0.1f);
                                        scoreCombo3++;
                                        break;
                                    case 5:
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                        listCombo.Add(new List<int> { i + x0, j + y0, 2 });
                                        break;
                                    case 7:
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                        listCombo.Add(new List<int> { i + x0, j + y0, 3 });
                                        break;
                                    case 9:
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                        objBlock[i + x0][j + y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                        listCombo.Add(new List<int> { i + x0, j + y0, 4 });
                                        break;
                                }
                                objArray[i + x0][j + y0] = 0;
                            }
                        }
                    }

                    // Same bonus multiplier as for type 2 blasts.
                    if (isEatCombo2)
                    {
                        scoreCombo3 = scoreCombo3 * 2;
                    }
                    else if (isEatCombo3)
                    {
                        scoreCombo3 = scoreCombo3 * 3;
                    }
                    else if (isEatCombo4)
                    {
                        scoreCombo3 = scoreCombo3 * 4;
                    }

                    yield return new WaitForSeconds(0.1f);
                    UpdateScore(scoreCombo3, Random.Range(0, 7));
                }
                else if (_type == 4)
                {
                    // Type 4 first clears the 3×3 square around the blast cell, then sweeps three
                    // full rows (x0-1 to x0+1) and three full columns (y0-1 to y0+1), skipping any
                    // line off the board. Combo blocks inside the square are left to the line
                    // sweep, which queues them.
                    StaticScript.AddSound(14);
                    int scoreCombo4 = 0;
                    for (int i = -1; i < 2; i++)
                    {
                        for (int j = -1; j < 2; j++)
                        {
                            // Clips the 3×3 square at the board edge.
                            if ((x0 + i >= 0 && x0 + i <= 9) && (y0 + j >= 0 && y0 + j <= 9))
                            {
                                // The centre is zeroed at the top of its branch, so the code 1 and
                                // code 3 checks below skip it.
                                if (i == 0 && j == 0)
                                {
                                    objArray[x0 + i][y0 + j] = 0;
                                    GameObject eff4 = Instantiate(prefEffEatItem, objBlock[x0 + i][y0 + j].transform.position, Quaternion.identity);
                                    eff4.transform.parent = objAllEffect.transform;
                                    var effP4 = eff4.GetComponent<ParticleSystem>().main;
                                    effP4.startColor = listColorEffect[colorArray[x0 + i][y0 + j]];
                                    Destroy(eff4, 1.5f);

                                    objBlock[x0 + i][y0 + j].GetComponent<BoxCollider2D>().enabled = true;
                                    objBlock[x0 + i][y0 + j].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[x0 + i][y0 + j].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[x0 + i][y0 + j].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    // All of the centre's children, sprite and marker alike, go
                                    // after 0.5 seconds.
                                    for (int ii = objBlock[x0 + i][y0 + j].transform.childCount - 1; ii >= 0; ii--)
                                    {
                                        Destroy(objBlock[x0 + i][y0 + j].transform.GetChild(ii).gameObject, 0.5f);
                                    }
                                    colorArray[x0 + i][y0 + j] = -1;
                                    scoreCombo4++;
                                }
                                if (objArray[x0 + i][y0 + j] == 1)
                                {
                                    objArray[x0 + i][y0 + j] = 0;
                                    GameObject eff4 = Instantiate(prefEffEatItem, objBlock[x0 + i][y0 + j].transform.position, Quaternion.identity);
                                    eff4.transform.parent = objAllEffect.transform;
                                    var effP4 = eff4.GetComponent<ParticleSystem>().main;
                                    effP4.startColor = listColorEffect[colorArray[x0 + i][y0 + j]];
                                    Destroy(eff4, 1.5f);

                                    objBlock[x0 + i][y0 + j].GetComponent<BoxCollider2D>().enabled = true;
                                    objBlock[x0 + i][y0 + j].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[x0 + i][y0 + j].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[x0 + i][y0 + j].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");

                                    Destroy(objBlock[x0 + i][y0 + j].transform.GetChild(0).gameObject, 0.5f);
                                    colorArray[x0 + i][y0 + j] = -1;
                                    scoreCombo4++;
                                }

                                if (objArray[x0 + i][y0 + j] == 3)
                                {
                                    objArray[x0 + i][y0 + j] = 0;
                                    GameObject eff4 = Instantiate(prefEffEatItem, objBlock[x0 + i][y0 + j].transform.position, Quaternion.identity);
                                    eff4.transform.parent = objAllEffect.transform;
                                    var effP4 = eff4.GetComponent<ParticleSystem>().main;
                                    effP4.startColor = listColorEffect[colorArray[x0 + i][y0 + j]];
                                    Destroy(eff4, 1.5f);

                                    objBlock[x0 + i][y0 + j].GetComponent<BoxCollider2D>().enabled = true;
                                    objBlock[x0 + i][y0 + j].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[x0 + i][y0 + j].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[x0 + i][y0 + j].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");

                                    GameObject objR4 = objBlock[x0 + i][y0 + j].transform.GetChild(1).gameObject;

                                    objR4.transform.parent = null;

                                    iTween.MoveTo(objR4, iTween.Hash("x", txtChangeBlock.transform.position.x, "y", txtChangeBlock.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                    Destroy(objR4, 1.5f);

                                    Destroy(objBlock[x0 + i][y0 + j].transform.GetChild(0).gameObject, 0.5f);
                                    colorArray[x0 + i][y0 + j] = -1;
                                    scoreCombo4++;
                                }

                                // The four directional effects are spawned on every cell of the
                                // square, empty ones included.
                                Instantiate(prefEffEatItem24, objBlock[x0 + i][y0 + j].transform.position, Quaternion.identity);
                                GameObject effEat1 = Instantiate(prefEffEatItem24, objBlock[x0 + i][y0 + j].transform.position, Quaternion.identity);
                                effEat1.transform.eulerAngles = new Vector3(0, 0, 90);

                                GameObject effEat2 = Instantiate(prefEffEatItem24, objBlock[x0 + i][y0 + j].transform.position, Quaternion.identity);
                                effEat2.transform.eulerAngles = new Vector3(0, 0, 180);

                                GameObject effEat3 = Instantiate(prefEffEatItem24, objBlock[x0 + i][y0 + j].transform.position, Quaternion.identity);
                                effEat3.transform.eulerAngles = new Vector3(0, 0, 270);
                            }
                        }
                    }

                    // i runs along whole lines: column y0 and row x0 first, then the neighbouring
                    // columns and rows where they exist.
                    for (int i = 0; i < 10; i++)
                    {
                        switch (objArray[i][y0])
                        {
                            case 1:
                                GameObject eff = Instantiate(prefEffEatItem, objBlock[i][y0].transform.position, Quaternion.identity);
                                eff.transform.parent = objAllEffect.transform;
                                var effP = eff.GetComponent<ParticleSystem>().main;
                                effP.startColor = listColorEffect[colorArray[i][y0]];
                                Destroy(eff, 1.5f);

                                colorArray[i][y0] = -1;
                                objBlock[i][y0].GetComponent<BoxCollider2D>().enabled = true;
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[i][y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                Destroy(objBlock[i][y0].transform.GetChild(0).gameObject, 0.5f);
                                scoreCombo4++;
                                break;
                            case 3:
                                GameObject eff4 = Instantiate(prefEffEatItem, objBlock[i][y0].transform.position, Quaternion.identity);
                                eff4.transform.parent = objAllEffect.transform;
                                var effP4 = eff4.GetComponent<ParticleSystem>().main;
                                effP4.startColor = listColorEffect[colorArray[i][y0]];
                                Destroy(eff4, 1.5f);


                                colorArray[i][y0] = -1;
                                objBlock[i][y0].GetComponent<BoxCollider2D>().enabled = true;
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[i][y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");

                                GameObject objR1 = objBlock[i][y0].transform.GetChild(1).gameObject;
                                objR1.transform.parent = null;
                                iTween.MoveTo(objR1, iTween.Hash("x", txtChangeBlock.transform.position.x, "y", txtChangeBlock.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                Destroy(objR1, 1.5f);

                                Destroy(objBlock[i][y0].transform.GetChild(0).gameObject, 0.5f);
                                scoreCombo4++;
                                break;
                            case 5:
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[i][y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                listCombo.Add(new List<int> { i, y0, 2 });
                                break;
                            case 7:
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[i][y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                listCombo.Add(new List<int> { i, y0, 3 });
                                break;
                            case 9:
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[i][y0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[i][y0].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                listCombo.Add(new List<int> { i, y0, 4 });
                                break;
                        }

                        // Each swept cell is zeroed at once, so a cell where two swept lines cross
                        // is removed and scored only once.
                        objArray[i][y0] = 0;

                        switch (objArray[x0][i])
                        {
                            case 1:
                                GameObject eff = Instantiate(prefEffEatItem, objBlock[x0][i].transform.position, Quaternion.identity);
                                eff.transform.parent = objAllEffect.transform;
                                var effP = eff.GetComponent<ParticleSystem>().main;
                                effP.startColor = listColorEffect[colorArray[x0][i]];
                                Destroy(eff, 1.5f);

                                colorArray[x0][i] = -1;
                                objBlock[x0][i].GetComponent<BoxCollider2D>().enabled = true;
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[x0][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                Destroy(objBlock[x0][i].transform.GetChild(0).gameObject, 0.5f);
                                scoreCombo4++;
                                break;
                            case 3:
                                GameObject eff4 = Instantiate(prefEffEatItem, objBlock[x0][i].transform.position, Quaternion.identity);
                                eff4.transform.parent = objAllEffect.transform;
                                var effP4 = eff4.GetComponent<ParticleSystem>().main;
                                effP4.startColor = listColorEffect[colorArray[x0][i]];
                                Destroy(eff4, 1.5f);

                                colorArray[x0][i] = -1;
                                objBlock[x0][i].GetComponent<BoxCollider2D>().enabled = true;
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[x0][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");

                                GameObject objR2 = objBlock[x0][i].transform.GetChild(1).gameObject;
                                objR2.transform.parent = null;
                                iTween.MoveTo(objR2, iTween.Hash("x", txtChangeBlock.transform.position.x, "y", txtChangeBlock.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                Destroy(objR2, 1.5f);

                                Destroy(objBlock[x0][i].transform.GetChild(0).gameObject, 0.5f);
                                scoreCombo4++;
                                break;
                            case 5:
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[x0][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                listCombo.Add(new List<int> { x0, i, 2 });
                                break;
                            case 7:
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[x0][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                listCombo.Add(new List<int> { x0, i, 3 });
                                break;
                            case 9:
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                objBlock[x0][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                objBlock[x0][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                listCombo.Add(new List<int> { x0, i, 4 });
                                break;
                        }

                        objArray[x0][i] = 0;

                        // Column y0-1 is swept only when y0 is not 0; the next three blocks do the
                        // same for y0+1, x0-1 and x0+1.
                        if (y0 > 0)
                        {
                            switch (objArray[i][y0 - 1])
                            {
                                case 1:
                                    GameObject eff = Instantiate(prefEffEatItem, objBlock[i][y0 - 1].transform.position, Quaternion.identity);
                                    eff.transform.parent = objAllEffect.transform;
                                    var effP = eff.GetComponent<ParticleSystem>().main;
                                    effP.startColor = listColorEffect[colorArray[i][y0 - 1]];
                                    Destroy(eff, 1.5f);

                                    colorArray[i][y0 - 1] = -1;
                                    objBlock[i][y0 - 1].GetComponent<BoxCollider2D>().enabled = true;
                                    objBlock[i][y0 - 1].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[i][y0 - 1].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[i][y0 - 1].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    Destroy(objBlock[i][y0 - 1].transform.GetChild(0).gameObject, 0.5f);
                                    scoreCombo4++;
                                    break;
                                case 3:
                                    GameObject eff4 = Instantiate(prefEffEatItem, objBlock[i][y0 - 1].transform.position, Quaternion.identity);
                                    eff4.transform.parent = objAllEffect.transform;
                                    var effP4 = eff4.GetComponent<ParticleSystem>().main;
                                    effP4.startColor = listColorEffect[colorArray[i][y0 - 1]];
                                    Destroy(eff4, 1.5f);

                                    colorArray[i][y0 - 1] = -1;
                                    objBlock[i][y0 - 1].GetComponent<BoxCollider2D>().enabled = true;
                                    objBlock[i][y0 - 1].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[i][y0 - 1].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[i][y0 - 1].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");

                                    GameObject objR3 = objBlock[i][y0 - 1].transform.GetChild(1).gameObject;
                                    objR3.transform.parent = null;
                                    iTween.MoveTo(objR3, iTween.Hash("x", txtChangeBlock.transform.position.x, "y", txtChangeBlock.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                    Destroy(objR3, 1.5f);

                                    Destroy(objBlock[i][y0 - 1].transform.GetChild(0).gameObject, 0.5f);
                                    scoreCombo4++;
                                    break;
                                case 5:
                                    objBlock[i][y0 - 1].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[i][y0 - 1].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[i][y0 - 1].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    listCombo.Add(new List<int> { i, y0 - 1, 2 });
                                    break;
                                case 7:
                                    objBlock[i][y0 - 1].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[i][y0 - 1].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[i][y0 - 1].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    listCombo.Add(new List<int> { i, y0 - 1, 3 });
                                    break;
                                case 9:
                                    objBlock[i][y0 - 1].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[i][y0 - 1].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[i][y0 - 1].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    listCombo.Add(new List<int> { i, y0 - 1, 4 });
                                    break;
                            }
                            objArray[i][y0 - 1] = 0;
                        }
                        if (y0 < 9)
                        {
                            switch (objArray[i][y0 + 1])
                            {
                                case 1:
                                    GameObject eff = Instantiate(prefEffEatItem, objBlock[i][y0 + 1].transform.position, Quaternion.identity);
                                    eff.transform.parent = objAllEffect.transform;
                                    var effP = eff.GetComponent<ParticleSystem>().main;
                                    effP.startColor = listColorEffect[colorArray[i][y0 + 1]];
                                    Destroy(eff, 1.5f);

                                    colorArray[i][y0 + 1] = -1;
                                    objBlock[i][y0 + 1].GetComponent<BoxCollider2D>().enabled = true;
                                    objBlock[i][y0 + 1].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[i][y0 + 1].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[i][y0 + 1].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    Destroy(objBlock[i][y0 + 1].transform.GetChild(0).gameObject, 0.5f);
                                    scoreCombo4++;
                                    break;
                                case 3:
                                    GameObject eff4 = Instantiate(prefEffEatItem, objBlock[i][y0 + 1].transform.position, Quaternion.identity);
                                    eff4.transform.parent = objAllEffect.transform;
                                    var effP4 = eff4.GetComponent<ParticleSystem>().main;
                                    effP4.startColor = listColorEffect[colorArray[i][y0 + 1]];
                                    Destroy(eff4, 1.5f);

                                    colorArray[i][y0 + 1] = -1;
                                    objBlock[i][y0 + 1].GetComponent<BoxCollider2D>().enabled = true;
                                    objBlock[i][y0 + 1].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[i][y0 + 1].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[i][y0 + 1].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");

                                    GameObject objR4 = objBlock[i][y0 + 1].transform.GetChild(1).gameObject;
                                    objR4.transform.parent = null;
                                    iTween.MoveTo(objR4, iTween.Hash("x", txtChangeBlock.transform.position.x, "y", txtChangeBlock.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                    Destroy(objR4, 1.5f);

                                    Destroy(objBlock[i][y0 + 1].transform.GetChild(0).gameObject, 0.5f);
                                    scoreCombo4++;
                                    break;
                                case 5:
                                    objBlock[i][y0 + 1].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[i][y0 + 1].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[i][y0 + 1].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    listCombo.Add(new List<int> { i, y0 + 1, 2 });
                                    break;
                                case 7:
                                    objBlock[i][y0 + 1].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[i][y0 + 1].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[i][y0 + 1].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    listCombo.Add(new List<int> { i, y0 + 1, 3 });
                                    break;
                                case 9:
                                    objBlock[i][y0 + 1].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[i][y0 + 1].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[i][y0 + 1].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    listCombo.Add(new List<int> { i, y0 + 1, 4 });
                                    break;
                            }
                            objArray[i][y0 + 1] = 0;
                        }

                        if (x0 > 0)
                        {
                            switch (objArray[x0 - 1][i])
                            {
                                case 1:
                                    GameObject eff = Instantiate(prefEffEatItem, objBlock[x0 - 1][i].transform.position, Quaternion.identity);
                                    eff.transform.parent = objAllEffect.transform;
                                    var effP = eff.GetComponent<ParticleSystem>().main;
                                    effP.startColor = listColorEffect[colorArray[x0 - 1][i]];
                                    Destroy(eff, 1.5f);

                                    colorArray[x0 - 1][i] = -1;
                                    objBlock[x0 - 1][i].GetComponent<BoxCollider2D>().enabled = true;
                                    objBlock[x0 - 1][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[x0 - 1][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[x0 - 1][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    Destroy(objBlock[x0 - 1][i].transform.GetChild(0).gameObject, 0.5f);
                                    scoreCombo4++;
                                    break;
                                case 3:
                                    GameObject eff4 = Instantiate(prefEffEatItem, objBlock[x0 - 1][i].transform.position, Quaternion.identity);
                                    eff4.transform.parent = objAllEffect.transform;
                                    var effP4 = eff4.GetComponent<ParticleSystem>().main;
                                    effP4.startColor = listColorEffect[colorArray[x0 - 1][i]];
                                    Destroy(eff4, 1.5f);

                                    colorArray[x0 - 1][i] = -1;
                                    objBlock[x0 - 1][i].GetComponent<BoxCollider2D>().enabled = true;
                                    objBlock[x0 - 1][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[x0 - 1][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[x0 - 1][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");

                                    GameObject objR3 = objBlock[x0 - 1][i].transform.GetChild(1).gameObject;
                                    objR3.transform.parent = null;
                                    iTween.MoveTo(objR3, iTween.Hash("x", txtChangeBlock.transform.position.x, "y", txtChangeBlock.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                    Destroy(objR3, 1.5f);

                                    Destroy(objBlock[x0 - 1][i].transform.GetChild(0).gameObject, 0.5f);
                                    scoreCombo4++;
                                    break;
                                case 5:
                                    objBlock[x0 - 1][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[x0 - 1][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[x0 - 1][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    listCombo.Add(new List<int> { x0 - 1, i, 2 });
                                    break;
                                case 7:
                                    objBlock[x0 - 1][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[x0 - 1][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[x0 - 1][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    listCombo.Add(new List<int> { x0 - 1, i, 3 });
                                    break;
                                case 9:
                                    objBlock[x0 - 1][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[x0 - 1][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[x0 - 1][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    listCombo.Add(new List<int> { x0 - 1, i, 4 });
                                    break;
                            }
                            objArray[x0 - 1][i] = 0;
                        }
                        if (x0 < 9)
                        {
                            switch (objArray[x0 + 1][i])
                            {
                                case 1:
                                    GameObject eff = Instantiate(prefEffEatItem, objBlock[x0 + 1][i].transform.position, Quaternion.identity);
                                    eff.transform.parent = objAllEffect.transform;
                                    var effP = eff.GetComponent<ParticleSystem>().main;
                                    effP.startColor = listColorEffect[colorArray[x0 + 1][i]];
                                    Destroy(eff, 1.5f);

                                    colorArray[x0 + 1][i] = -1;
                                    objBlock[x0 + 1][i].GetComponent<BoxCollider2D>().enabled = true;
                                    objBlock[x0 + 1][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[x0 + 1][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[x0 + 1][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    Destroy(objBlock[x0 + 1][i].transform.GetChild(0).gameObject, 0.5f);
                                    scoreCombo4++;
                                    break;
                                case 3:
                                    GameObject eff4 = Instantiate(prefEffEatItem, objBlock[x0 + 1][i].transform.position, Quaternion.identity);
                                    eff4.transform.parent = objAllEffect.transform;
                                    var effP4 = eff4.GetComponent<ParticleSystem>().main;
                                    effP4.startColor = listColorEffect[colorArray[x0 + 1][i]];
                                    Destroy(eff4, 1.5f);

                                    colorArray[x0 + 1][i] = -1;
                                    objBlock[x0 + 1][i].GetComponent<BoxCollider2D>().enabled = true;
                                    objBlock[x0 + 1][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[x0 + 1][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[x0 + 1][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");

                                    GameObject objR4 = objBlock[x0 + 1][i].transform.GetChild(1).gameObject;
                                    objR4.transform.parent = null;
                                    iTween.MoveTo(objR4, iTween.Hash("x", txtChangeBlock.transform.position.x, "y", txtChangeBlock.transform.position.y, "time", 1, "oncomplete", "addRefresh", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
                                    Destroy(objR4, 1.5f);

                                    Destroy(objBlock[x0 + 1][i].transform.GetChild(0).gameObject, 0.5f);
                                    scoreCombo4++;
                                    break;
                                case 5:
                                    objBlock[x0 + 1][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[x0 + 1][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[x0 + 1][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    listCombo.Add(new List<int> { x0 + 1, i, 2 });
                                    break;
                                case 7:
                                    objBlock[x0 + 1][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[x0 + 1][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[x0 + 1][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    listCombo.Add(new List<int> { x0 + 1, i, 3 });
                                    break;
                                case 9:
                                    objBlock[x0 + 1][i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                                    objBlock[x0 + 1][i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listColor[7];
                                    objBlock[x0 + 1][i].transform.GetChild(0).GetComponent<Animator>().SetTrigger("isEat");
                                    listCombo.Add(new List<int> { x0 + 1, i, 4 });
                                    break;
                            }
                            objArray[x0 + 1][i] = 0;
                        }
                    }
                    // Same bonus multiplier as the other blasts.
                    if (isEatCombo2)
                    {
                        scoreCombo4 = scoreCombo4 * 2;
                    }
                    else if (isEatCombo3)
                    {
                        scoreCombo4 = scoreCombo4 * 3;
                    }
                    else if (isEatCombo4)
                    {
                        scoreCombo4 = scoreCombo4 * 4;
                    }

                    yield return new WaitForSeconds(0.1f);
                    UpdateScore(scoreCombo4, Random.Range(0, 7));
                }
            }

            //Create Refresh
            if (isEatCombo2 || isEatCombo3 || isEatCombo4)
            {
                // A line-count bonus plants a new combo block of the matching level: 5 after two
                // lines, 7 after three, 9 after four or more. It goes on a random cell from str
                // that is empty now that clearing has ended.
                yield return new WaitForSeconds(0.05f);

                // Drops the trailing separator, splits on '-', and takes the numbers two at a
                // time: "3-4-3-5-" gives (3,4) and (3,5).
                str = str.Remove(str.Length - 1);
                string[] arr = str.Split('-');
                // One entry per coordinate pair.
                int[][] arr2 = new int[arr.Length / 2][];
                int countI = 0;
                for (int i = 0; i < arr.Length; i = i + 2)
                {
                    arr2[countI] = new int[2];
                    arr2[countI][0] = int.Parse(arr[i]);
                    arr2[countI][1] = int.Parse(arr[i + 1]);
                    countI++;
                }

                List<List<int>> arr3 = new List<List<int>>();
                for (int i = 0; i < arr2.Length; i++)
                {
                    // Only listed cells that ended up empty are candidates.
                    if (objArray[arr2[i][0]][arr2[i][1]] == 0)
                    {
                        arr3.Add(new List<int> { arr2[i][0], arr2[i][1] });
                    }
                }

                // With integer bounds Random.Range excludes the upper bound, so it yields a valid
                // index into arr3.
                int rdPos = Random.Range(0, arr3.Count);
                // The colour is drawn from 0-6, the random range used throughout, and stored in
                // colorArray for saves and particle tints.
                int rdColor = Random.Range(0, 7);

                GameObject objDefault = Instantiate(blockDefault);
                objDefault.GetComponent<Animator>().SetTrigger("isRefresh");
                objDefault.GetComponent<SpriteRenderer>().sprite = listColor[rdColor];
                // Parented to the cell first, then placed at its local origin.
                objDefault.transform.parent = objBlock[arr3[rdPos][0]][arr3[rdPos][1]].transform;
                objDefault.transform.localPosition = new Vector3(0, 0);
                colorArray[arr3[rdPos][0]][arr3[rdPos][1]] = rdColor;

                // Exactly one bonus flag is set, so one marker prefab is created and one code
                // written.
                GameObject objCombo = null;
                if (isEatCombo2)
                {
                    objCombo = Instantiate(prefBlockCombo2);
                    objArray[arr3[rdPos][0]][arr3[rdPos][1]] = 5;
                }
                if (isEatCombo3)
                {
                    objCombo = Instantiate(prefBlockCombo3);
                    objArray[arr3[rdPos][0]][arr3[rdPos][1]] = 7;
                }
                if (isEatCombo4)
                {
                    objCombo = Instantiate(prefBlockCombo4);
                    objArray[arr3[rdPos][0]][arr3[rdPos][1]] = 9;
                }
                objCombo.transform.parent = objBlock[arr3[rdPos][0]][arr3[rdPos][1]].transform;
                objCombo.transform.localPosition = new Vector3(0, 0);

                // The cell is occupied again, so its collider goes off.
                objBlock[arr3[rdPos][0]][arr3[rdPos][1]].GetComponent<BoxCollider2D>().enabled = false;
            }

            if (isHammer)
            {
                // Restores the tray and board colliders that EnableHammer changed.
                DisableHammer();
            }
        }
        // Any pending call is cancelled first, so moves in quick succession leave a single check,
        // run 0.5 seconds after the last one.
        CancelInvoke("checkCreateRefresh");
        Invoke("checkCreateRefresh", 0.5f);

        // Runs after every check, whether or not anything was cleared.
        CheckGameOver();
    }

    /// <summary>
    /// iTween completion callback of each star effect, reached by name. It spawns the heart2 effect
    /// at posStar for 4 seconds and plays a sound; the points were already added by the sweep.
    /// </summary>
    void addScore()
    {
        GameObject heart2 = Instantiate(effectHeart2, new Vector3(posStar.position.x, posStar.position.y), Quaternion.identity);
        heart2.transform.parent = objAllEffect.transform;
        Destroy(heart2, 4f);

        StaticScript.AddSound(3);
    }

    /// <summary>
    /// Completion callback of each refresh marker's flight. It raises the change count by one up to
    /// a cap of 5 and redraws it; for example, 4 becomes 5 and shows the max label. At 5, a landing
    /// marker does nothing.
    /// </summary>
    public void addRefresh()
    {
        if (StaticScript.countChangeClassic < 5)
        {
            StaticScript.AddSound(16);

            StaticScript.countChangeClassic++;
            // Saved at once under "countreset"; OnGameOver later resets this key to 3.
            PlayerPrefs.SetInt("countreset", StaticScript.countChangeClassic);

            txtChangeBlock.text = StaticScript.countChangeClassic.ToString();
            if (StaticScript.countChangeClassic == 5)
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
    /// Called by name through Invoke at the end of CheckBlockInScene.
    /// </summary>
    private void checkCreateRefresh()
    {
        // With no plain block on the board the request stays pending for a later move.
        if (isCreateRefresh && objArray.Any(row => row.Contains(1)))
        {
            StartCoroutine(CreateRefreshInScene());
        }
    }

    //Game Over
    public void CheckGameOver(bool isFirst = false)
    {
        // gameOver starts true and is cleared by any occupied slot whose shape still fits
        // somewhere. Each piece's animator reflects this: "isOver" when it doesn't fit and isn't
        // already in GroupBlockOverAnimation, and "isDefault" to leave that state once it fits
        // again.
        bool gameOver = true;

        // Slots are checked independently: one fitting piece keeps play going, but every occupied
        // slot's animation is still updated.
        if (posBlockInScene[0] != -1)
        {
            if (CanPlace(posBlockInScene[0]))
            {
                gameOver = false;
                if (listBlockInScene[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
                {
                    listBlockInScene[0].GetComponent<Animator>().SetTrigger("isDefault");
                }
            }
            else
            {
                if (!listBlockInScene[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
                {
                    listBlockInScene[0].GetComponent<Animator>().SetTrigger("isOver");
                }
            }
        }

        if (posBlockInScene[1] != -1)
        {
            if (CanPlace(posBlockInScene[1]))
            {
                gameOver = false;
                if (listBlockInScene[1].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
                {
                    listBlockInScene[1].GetComponent<Animator>().SetTrigger("isDefault");
                }
            }
            else
            {
                if (!listBlockInScene[1].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
                {
                    listBlockInScene[1].GetComponent<Animator>().SetTrigger("isOver");
                }
            }
        }

        if (posBlockInScene[2] != -1)
        {
            if (CanPlace(posBlockInScene[2]))
            {
                gameOver = false;
                if (listBlockInScene[2].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
                {
                    listBlockInScene[2].GetComponent<Animator>().SetTrigger("isDefault");
                }
            }
            else
            {
                if (!listBlockInScene[2].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GroupBlockOverAnimation"))
                {
                    listBlockInScene[2].GetComponent<Animator>().SetTrigger("isOver");
                }
            }
        }

        // Stuck with no changes left. If StaticScript.reward reports loaded and isEnableDeadVideo
        // is not set, a counter decides whether this time opens panelAds; otherwise the wand
        // panel, the shop panel or the game over follows. With changes left, play continues
        // through the else branch.
        if (gameOver && StaticScript.countChangeClassic == 0)
        {
            if (StaticScript.reward.IsLoaded() && !StaticScript.isEnableDeadVideo)
            {
                // panelAds opens on the countShowPopupAddChange-th stuck position. The next
                // threshold is then drawn from lstShowPopupAddChange and removed from it, so
                // values don't repeat until the list is refilled.
                StaticScript.countPopupAddChange++;
                if (StaticScript.countPopupAddChange == StaticScript.countShowPopupAddChange)
                {
                    StaticScript.countPopupAddChange = 0;
                    int rd = Random.Range(0, StaticScript.lstShowPopupAddChange.Count);
                    StaticScript.countShowPopupAddChange = StaticScript.lstShowPopupAddChange[rd];
                    StaticScript.lstShowPopupAddChange.RemoveAt(rd);
                    if (StaticScript.lstShowPopupAddChange.Count == 0)
                    {
                        // An empty list is refilled with 1, 2 and 3 in random order: draws from
                        // 1-3 are kept only when new, until the list holds three.
                        while (StaticScript.lstShowPopupAddChange.Count < 3)
                        {
                            int ik = Random.Range(1, 4);
                            if (!StaticScript.lstShowPopupAddChange.Contains(ik))
                            {
                                StaticScript.lstShowPopupAddChange.Add(ik);
                            }
                            Debug.Log("a");
                        }
                    }
                    // Sets the flag in memory and as "deadvideo", so later stuck positions take
                    // the other branch until OnGameOver clears it.
                    PlayerPrefs.SetInt("deadvideo", 1);
                    StaticScript.isEnableDeadVideo = true;

                    panelAds.SetActive(true);
                }
                else
                {
                    // Without the ad panel, a stuck position offers the wand when wands are owned
                    // and the shop otherwise. Once a wand has been used this game, it ends the
                    // game.
                    if (!isUseWand)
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
            }
            else
            {
                if (!isUseWand)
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
        }
        else
        {
            // Playable, or stuck with changes left: isCalculate is cleared and, on the check right
            // after loading, the intro animation is scheduled.
            isCalculate = false;
            if (isFirst)
            {
                // Delayed 0.2 seconds. OnStartAnimation also clears the pause and hammer flags.
                Invoke("OnStartAnimation", 0.2f);
            }
        }
    }

    /// <summary>
    /// Ends the game. It paints every occupied cell with sprOver one by one, waits 0.5 seconds, and
    /// fills the final score texts. It then resets the per-game flags and deletes the saved board,
    /// tray, score and per-game keys, so the next OnEnable deals a fresh game. Finally it shows the
    /// rate prompt or the game-over canvas.
    /// </summary>
    public IEnumerator OnGameOver()
    {
        StaticScript.DisableSound();

        StaticScript.AddSound(7);
        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                // childCount > 0 selects cells that still hold a sprite, whatever their code; each
                // one costs a 0.01-second pause.
                if (objBlock[i][j].transform.childCount > 0)
                {
                    // Only child 0, the sprite, is replaced; markers stay as they are.
                    objBlock[i][j].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = sprOver;
                    yield return new WaitForSeconds(0.01f);
                }
            }
        }

        yield return new WaitForSeconds(0.5f);

        txtScoreDead.text = StaticScript.scoreClassic.ToString("#,##0").Replace(',', '.');
        txtHighDead.text = StaticScript.bestClassic.ToString("#,##0").Replace(',', '.');

        // Per-game video flags are reset for the next game.
        StaticScript.isEnableDeadVideo = false;

        StaticScript.isEnableVideo10 = false;
        StaticScript.isEnableVideo32 = false;

        // With "countcreate" gone, the next game's refresh thresholds start at 500 again.
        PlayerPrefs.DeleteKey("video");
        PlayerPrefs.DeleteKey("deadvideo");
        PlayerPrefs.DeleteKey("usewand");
        PlayerPrefs.DeleteKey("countcreate");

        for (int i = 0; i < objArray.Length; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                // Removes the 100 cell keys, using the same names SaveGame writes.
                PlayerPrefs.DeleteKey("objArray" + i + j);
                PlayerPrefs.DeleteKey("colorArray" + i + j);
            }
        }

        PlayerPrefs.DeleteKey("block1");
        PlayerPrefs.DeleteKey("block2");
        PlayerPrefs.DeleteKey("block3");

        PlayerPrefs.DeleteKey("color1");
        PlayerPrefs.DeleteKey("color2");
        PlayerPrefs.DeleteKey("color3");

        // The best score stays saved under "highscore".
        PlayerPrefs.DeleteKey("score");

        // The saved change count is set to 3 for the next game.
        PlayerPrefs.SetInt("countreset", 3);

        StaticScript.countRate++;
        // While "rate" is 0, every third game over counted in StaticScript.countRate shows the
        // rate prompt instead of the game-over canvas.
        if (PlayerPrefs.GetInt("rate") == 0 && StaticScript.countRate % 3 == 0)
        {
            cvRate.SetActive(true);
        }
        else
        {
            cvGameOver.SetActive(true);
        }
    }

    //Used Wand
    public IEnumerator OnUsedWand()
    {
        // Wipes the whole board for the wand. Every occupied cell shrinks out and is destroyed,
        // with a 0.05-second pause per occupied cell, and every code becomes 0 and every colour
        // -1. isPlay is set for the duration. The wand's use is recorded for this game, so the
        // next stuck position ends it. The wand count is only redrawn here.
        StaticScript.isPlay = true;

        txtWand.text = StaticScript.countWand.ToString();

        isUseWand = true;
        PlayerPrefs.SetInt("usewand", 1);

        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                if (objArray[i][j] != 0)
                {
                    // Cleared cells get their collider back, as they do after a line clear.
                    objBlock[i][j].GetComponent<BoxCollider2D>().enabled = true;

                    for (int ii = objBlock[i][j].transform.childCount - 1; ii >= 0; ii--)
                    {
                        iTween.ScaleTo(objBlock[i][j].transform.GetChild(ii).gameObject, Vector3.zero, 0.3f);
                        Destroy(objBlock[i][j].transform.GetChild(ii).gameObject, 0.5f);
                    }
                    StaticScript.AddSound(15);
                    // Empty cells pass without a pause, so the wipe's length follows the number of
                    // occupied cells.
                    yield return new WaitForSeconds(0.05f);
                }
                objArray[i][j] = 0;
                colorArray[i][j] = -1;
            }
        }

        // Every shape fits an empty board, so CheckGameOver finds a move.
        CheckGameOver();

        StaticScript.isPlay = false;
    }

    //Used HammerPan
    public void EnableHammer()
    {
        // Hammer mode: the change button is disabled and dimmed, and tray pieces lose their
        // collider and animator and turn half transparent. Board colliders are flipped so that
        // only occupied cells have one.
        btnChange.interactable = false;
        btnChange.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        for (int i = 0; i < 3; i++)
        {
            // Only occupied slots have a piece to lock.
            if (posBlockInScene[i] != -1)
            {
                listBlockInScene[i].GetComponent<BoxCollider2D>().enabled = false;
                listBlockInScene[i].GetComponent<Animator>().enabled = false;
                for (int j = 0; j < listBlockInScene[i].transform.childCount; j++)
                {
                    // Every child of the piece is drawn at half opacity.
                    listBlockInScene[i].transform.GetChild(j).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
                }
            }
        }

        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                if (objArray[i][j] != 0)
                {
                    objBlock[i][j].GetComponent<BoxCollider2D>().enabled = true;
                }
                else
                {
                    objBlock[i][j].GetComponent<BoxCollider2D>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Undoes EnableHammer: the button is active and opaque again, tray colliders and animators
    /// come back on, and board colliders return to the normal rule of empty cells on and occupied
    /// cells off.
    /// </summary>
    public void DisableHammer()
    {
        btnChange.interactable = true;
        btnChange.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
        for (int i = 0; i < 3; i++)
        {
            if (posBlockInScene[i] != -1)
            {
                listBlockInScene[i].GetComponent<BoxCollider2D>().enabled = true;
                listBlockInScene[i].GetComponent<Animator>().enabled = true;
            }
        }

        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                if (objArray[i][j] != 0)
                {
                    objBlock[i][j].GetComponent<BoxCollider2D>().enabled = false;
                }
                else
                {
                    objBlock[i][j].GetComponent<BoxCollider2D>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Applies a hammer hit at (x, y). The coroutine runs up to its first wait before this method
    /// continues, so for a plain or refresh block the hit, DisableHammer and CheckGameOver all
    /// finish before the count is lowered; a combo block's blast carries on over later frames. The
    /// count is then reduced, saved as "hammer" and redrawn.
    /// </summary>
    public void UsedHammer(int x, int y)
    {
        StartCoroutine(CheckBlockInScene("", true, x, y));

        StaticScript.countHammer--;
        PlayerPrefs.SetInt("hammer", StaticScript.countHammer);
        txtHammer.text = StaticScript.countHammer.ToString();
        // The hammer flag and button animation go back to normal after one hit.
        StaticScript.isUseHammer = false;

        btnHammer.GetComponent<Animator>().SetTrigger("isDefault");
    }

    //help
    public void UpdateUIHammerWand()
    {
        // Redraws both item counts from StaticScript without changing them.
        txtHammer.text = StaticScript.countHammer.ToString();
        txtWand.text = StaticScript.countWand.ToString();
    }

    //Check
    private bool CanPlace(int typeBlock)
    {
        // An index outside 0-32 returns false. Each scanner tries every anchor (r, c) whose
        // bounding box fits on the board and returns true at the first one where all the shape's
        // cells are 0. Offsets below are (row, column) from that anchor.
        bool isCheck = false;
        switch (typeBlock)
        {
            case 0:
                isCheck = Block1();
                break;
            case 1:
                isCheck = Block21();
                break;
            case 2:
                isCheck = Block22();
                break;
            case 3:
                isCheck = Block31();
                break;
            case 4:
                isCheck = Block32();
                break;
            case 5:
                isCheck = Block33();
                break;
            case 6:
                isCheck = Block34();
                break;
            case 7:
                isCheck = Block35();
                break;
            case 8:
                isCheck = Block36();
                break;
            case 9:
                isCheck = Block41();
                break;
            case 10:
                isCheck = Block42();
                break;
            case 11:
                isCheck = Block43();
                break;
            case 12:
                isCheck = Block44();
                break;
            case 13:
                isCheck = Block45();
                break;
            case 14:
                isCheck = Block46();
                break;
            case 15:
                isCheck = Block47();
                break;
            case 16:
                isCheck = Block48();
                break;
            case 17:
                isCheck = Block49();
                break;
            case 18:
                isCheck = Block410();
                break;
            case 19:
                isCheck = Block411();
                break;
            case 20:
                isCheck = Block412();
                break;
            case 21:
                isCheck = Block413();
                break;
            case 22:
                isCheck = Block414();
                break;
            case 23:
                isCheck = Block415();
                break;
            case 24:
                isCheck = Block416();
                break;
            case 25:
                isCheck = Block417();
                break;
            case 26:
                isCheck = Block418();
                break;
            case 27:
                isCheck = Block419();
                break;
            case 28:
                isCheck = Block51();
                break;
            case 29:
                isCheck = Block52();
                break;
            case 30:
                isCheck = Block53();
                break;
            case 31:
                isCheck = Block54();
                break;
            case 32:
                isCheck = Block9();
                break;
        }
        return isCheck;
    }

    //Check Block [1]
    private bool Block1()
    {
        // Single cell: any empty cell will do.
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

    //Check Block [2]
    private bool Block21()
    {
        // Two cells side by side, (0,0) and (0,1); c stops at 8 so c+1 stays on the board.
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

    private bool Block22()
    {
        // Two cells stacked, (0,0) and (1,0); r stops at 8.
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

    //Check Block [3]
    private bool Block31()
    {
        // Three in a row; c runs 0-7.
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
        // Three in a column; r runs 0-7.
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

    private bool Block33()
    {
        // Three cells of a 2×2 square, (0,0), (0,1) and (1,0); r and c run 0-8.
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
        // (0,0), (0,1) and (1,1).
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
        // (0,0), (1,0) and (1,1).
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
        // (0,1), (1,0) and (1,1): the square without its (0,0) cell.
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

    //Check Block [4]
    private bool Block41()
    {
        // Four in a column; r runs 0-6.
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
        // Four in a row; c runs 0-6.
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

    private bool Block43()
    {
        // Full 2×2 square.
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

    private bool Block44()
    {
        // (0,0) above the left end of (1,0)-(1,2). Anchors r 0-8 and c 0-7 keep the 2×3 box
        // inside.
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
        // (0,1) above the middle of (1,0)-(1,2).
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
        // (0,2) above the right end of (1,0)-(1,2).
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
        // Row (0,0)-(0,2) with (1,0) under its left end.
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
        // Row (0,0)-(0,2) with (1,1) under its middle.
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
        // Row (0,0)-(0,2) with (1,2) under its right end.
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

    private bool Block410()
    {
        // Column (0,0)-(2,0) with (2,1) beside its bottom. Anchors r 0-7 and c 0-8 keep the 3×2
        // box inside.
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
        // Column (0,0)-(2,0) with (1,1) beside its middle.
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
        // Column (0,0)-(2,0) with (0,1) beside its top.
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
        // (0,0) beside the top of column (0,1)-(2,1).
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
        // (1,0) beside the middle of column (0,1)-(2,1).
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
        // (2,0) beside the bottom of column (0,1)-(2,1).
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
        // (0,1) and (0,2) over (1,0) and (1,1): two pairs offset by one column.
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
        // (0,0) and (0,1) over (1,1) and (1,2): offset the other way.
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
        // (0,0), (1,0), (1,1) and (2,1): two vertical pairs offset by one row.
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
        // (0,1), (1,1), (1,0) and (2,0): offset the other way.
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

    //Check Block [5]
    private bool Block51()
    {
        // Column (0,0)-(2,0) and row (2,0)-(2,2), sharing (2,0). Anchors 0-7 keep the 3×3 box
        // inside.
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
        // Row (0,0)-(0,2) and column (0,0)-(2,0), sharing (0,0).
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
        // Row (0,0)-(0,2) and column (0,2)-(2,2), sharing (0,2).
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
        // Column (0,2)-(2,2) and row (2,0)-(2,2), sharing (2,2).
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

    //Check Block [9]
    private bool Block9()
    {
        // Full 3×3 square; anchors run 0-7.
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
}
