/*
 * Routes the play scene's UI buttons to the shared static game state and to the board controller
 * for the current mode. OnEnable fits the camera and canvas scaler to the screen's aspect ratio
 * and picks the classic or challenge controller from StaticScript.typePlay. Every handler that
 * reaches a controller branches on that same value, so if typePlay changed while this object is
 * active, the call would reach the unassigned, null controller. Handlers play a click sound, open
 * or hide panels through Animator triggers and persist counters in PlayerPrefs. Refresh, hammer,
 * wand, save and game-over effects are handed to the controller, and ads, leaderboards, the store
 * page and the share sheet are reached through StaticScript and platform calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using GooglePlayGames;

public class ButtonScript : MonoBehaviour
{
    /// <summary>
    /// Panels opened by the handlers; the handlers hide them by firing an "isHide" animator trigger
    /// rather than deactivating them directly.
    /// </summary>
    public GameObject cvPause;
    public GameObject cvGameOver;
    public GameObject cvRate;
    public GameObject cvAds;
    public GameObject cvAdsDone;
    public GameObject cvWand;
    public GameObject cvAskShop;
    public GameObject cvAskHammer;
    public GameObject cvShop;
    /// <summary>
    /// Text on the ads-done panel; it is cleared before each rewarded ad, and ButtonCloseAds grants
    /// a refresh only when it holds the congratulation message.
    /// </summary>
    public Text txtAdsDone;
    /// <summary>
    /// Rewarded-video offer; while it is active in the hierarchy, the refresh button won't open it
    /// a second time.
    /// </summary>
    public GameObject objReward;

    public GameObject btnSound;
    /// <summary>
    /// The stored "sound" value 0 selects soundOn; any other value selects soundOff.
    /// </summary>
    public Sprite soundOn;
    public Sprite soundOff;

    public GameObject objMap;
    /// <summary>
    /// OnEnable assigns only one of these two, matching typePlay; the other stays null.
    /// </summary>
    private ControllerScript controller;
    private ControllerChallengeScript controllerChallenge;

    /// <summary>
    /// Its first child is the icon animated by the refresh button.
    /// </summary>
    public GameObject btnChange;
    public Canvas cv;

    void Start ()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            btnSound.GetComponent<Image>().sprite = soundOn;
        }
        else
        {
            btnSound.GetComponent<Image>().sprite = soundOff;
        }
    }

    void OnEnable()
    {
        // Exact match for a 37:18 screen, e.g. 2220x1080 gives 60 on both sides; such screens get
        // a taller camera view and a canvas matched to width.
        if (Screen.currentResolution.height / 37.0f == Screen.currentResolution.width / 18.0f)
        {
            GetComponent<Camera>().orthographicSize = 7.35f;
            cv.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
        else if (Screen.currentResolution.height / 812.0f == Screen.currentResolution.width / 375.0f)
        {
            GetComponent<Camera>().orthographicSize = 7.75f;
            cv.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
        else
        {
            GetComponent<Camera>().orthographicSize = 6.4f;
            cv.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
        }

        // typePlay 0 is classic mode; any other value uses the challenge controller.
        if (StaticScript.typePlay == 0)
        {
            controller = objMap.GetComponent<ControllerScript>();
        }
        else
        {
            controllerChallenge = objMap.GetComponent<ControllerChallengeScript>();
        }
    }

    public void ButtonPlayPause()
    {
        StaticScript.AddSound(2);
        // The pause panel opens only while isPlay is false.
        if (!StaticScript.isPlay)
        {
            cvPause.SetActive(true);
            StaticScript.isPause = true;
        }
    }

    public void ButtonPlayChange()
    {
        StaticScript.AddSound(2);
        // Spends one classic refresh, persists it under "countreset" and spins the icon 360° over
        // 0.5 s. iTween then calls ChangeSuccess on this object by its name, so the block change
        // happens only after the animation ends.
        if (StaticScript.countChangeClassic > 0 && StaticScript.typePlay == 0)
        {
            StaticScript.countChangeClassic--;
            PlayerPrefs.SetInt("countreset", StaticScript.countChangeClassic);
            iTween.RotateAdd(btnChange.transform.GetChild(0).gameObject, iTween.Hash(
                "amount", new Vector3(0, 0, 360),
                "time", 0.5f,
                "oncompletetarget", gameObject,
                "oncomplete", "ChangeSuccess"
            ));
            // Checked after the decrement, so a tap that takes the count from 3 to 2 offers the
            // reward video. Each offer shows once per game through its flag, with "video" set to 1
            // here or 2 when the count reaches 0, and only if an ad is loaded and no offer is
            // open.
            if (StaticScript.countChangeClassic == 2 && StaticScript.reward.IsLoaded() && !objReward.activeInHierarchy && !StaticScript.isEnableVideo32)
            {
                PlayerPrefs.SetInt("video", 1);
                StaticScript.isEnableVideo32 = true;
                objReward.SetActive(true);
            }

            if (StaticScript.countChangeClassic == 0 && StaticScript.reward.IsLoaded() && !objReward.activeInHierarchy && !StaticScript.isEnableVideo10)
            {
                PlayerPrefs.SetInt("video", 2);
                StaticScript.isEnableVideo10 = true;
                objReward.SetActive(true);
            }
        }
        else if (StaticScript.countChangeChallenge > 0 && StaticScript.typePlay == 1)
        {
            StaticScript.countChangeChallenge--;
            PlayerPrefs.SetInt("countresetC", StaticScript.countChangeChallenge);
            iTween.RotateAdd(btnChange.transform.GetChild(0).gameObject, iTween.Hash(
                "amount", new Vector3(0, 0, 360),
                "time", 0.5f,
                "oncompletetarget", gameObject,
                "oncomplete", "ChangeSuccess"
            ));
            if (StaticScript.countChangeChallenge == 2 && StaticScript.reward.IsLoaded() && !objReward.activeInHierarchy && !StaticScript.isEnableVideo32C)
            {
                PlayerPrefs.SetInt("videoC", 1);
                StaticScript.isEnableVideo32C = true;
                objReward.SetActive(true);
            }

            if (StaticScript.countChangeChallenge == 0 && StaticScript.reward.IsLoaded() && !objReward.activeInHierarchy && !StaticScript.isEnableVideo10C)
            {
                PlayerPrefs.SetInt("videoC", 2);
                StaticScript.isEnableVideo10C = true;
                objReward.SetActive(true);
            }
        }
        else
        {
            iTween.ShakePosition(btnChange.transform.GetChild(0).gameObject, iTween.Hash(
                "amount", new Vector3(0.12f, 0),
                "time", 0.5f,
                "easetype", iTween.EaseType.easeOutQuad,
                "oncompletetarget", gameObject,
                "oncomplete", "ChangeFail"
            ));
        }
        // Disabled on every branch until the iTween callback re-enables it, so taps during the 0.5
        // s animation can't spend another refresh or stack animations.
        btnChange.GetComponent<Button>().interactable = false;
    }

    /// <summary>
    /// Completion callback named in the "oncomplete" hash entry; renaming it silently stops the
    /// refresh from taking effect.
    /// </summary>
    private void ChangeSuccess()
    {
        StaticScript.AddSound(2);
        // Snaps the icon back to zero rotation so the next 360° spin starts from rest.
        iTween.RotateTo(btnChange.transform.GetChild(0).gameObject, Vector3.zero, 0);
        btnChange.GetComponent<Button>().interactable = true;

        if (StaticScript.typePlay == 0)
        {
            controller.ButtonChangeBlock();
        }
        else
        {
            controllerChallenge.ButtonChangeBlock();
        }
    }

    private void ChangeFail()
    {
        StaticScript.AddSound(2);
        iTween.ShakePosition(btnChange.transform.GetChild(0).gameObject, Vector3.zero, 0);
        btnChange.GetComponent<Button>().interactable = true;
    }

    public void ButtonPlayHammer(Button btnHammer)
    {
        StaticScript.AddSound(2);
        // With hammers in stock, each tap toggles hammer mode, keeping isUseHammer, the animator
        // state and the controller in step; the count is not spent here. With none, it opens the
        // prompt that leads to the shop.
        if (StaticScript.countHammer > 0)
        {
            if (!StaticScript.isUseHammer)
            {
                btnHammer.GetComponent<Animator>().SetTrigger("isActive");
                if (StaticScript.typePlay == 0)
                {
                    controller.EnableHammer();
                }
                else
                {
                    controllerChallenge.EnableHammer();
                }
                StaticScript.isUseHammer = true;
            }
            else
            {
                btnHammer.GetComponent<Animator>().SetTrigger("isDefault");
                if (StaticScript.typePlay == 0)
                {
                    controller.DisableHammer();
                }
                else
                {
                    controllerChallenge.DisableHammer();
                }
                StaticScript.isUseHammer = false;
            }
        }
        else
        {
            cvAskHammer.SetActive(true);
        }
    }

    public void ButtonPauseQuit()
    {
        StaticScript.AddSound(2);
        // Every quit increments the counter; from 2 on, a loaded interstitial is shown and the
        // counter resets. If no ad is loaded, the counter keeps growing, so the next quit tries
        // again.
        StaticScript.countClickBtn++;
        if(StaticScript.countClickBtn >= 2)
        {
            if (StaticScript.full.IsLoaded())
            {
                StaticScript.countClickBtn = 0;
                StaticScript.full.Show();
            }
        }

        // The board is saved before the menu scene replaces this one.
        if (StaticScript.typePlay == 0)
        {
            controller.SaveGame();
        }
        else
        {
            controllerChallenge.SaveGame();
        }
        SceneManager.LoadScene("SceneMenu");
    }

    public void ButtonPauseSound()
    {
        // 0 means sound is on; the click is played only on the way back on, and the new state is
        // persisted.
        if (StaticScript.sound == 0)
        {
            btnSound.GetComponent<Image>().sprite = soundOff;
            StaticScript.sound = 1;
            StaticScript.DelSound();
            PlayerPrefs.SetInt("sound", 1);
        }
        else
        {
            StaticScript.AddSound(2);
            btnSound.GetComponent<Image>().sprite = soundOn;
            StaticScript.sound = 0;
            StaticScript.EnableSound();
            PlayerPrefs.SetInt("sound", 0);
        }
    }

    public void ButtonPauseLeaderboard()
    {
        StaticScript.AddSound(2);
        // Cleared before handing the screen to the leaderboard UI, as it is before each rewarded
        // ad.
        StaticScript.isShowAdsLeave = false;
        // Both best scores are reported each time, with callbacks that ignore the result, before
        // the leaderboard UI opens.
        Social.ReportScore(StaticScript.bestChallenge, "LEADERBOARD_CHALLENGE_ID", (bool isDone) =>
        {
        });
        Social.ReportScore(StaticScript.bestClassic, "LEADERBOARD_CLASSIC_ID", (bool isDone) =>
        {
        });
        PlayGamesPlatform.Instance.ShowLeaderboardUI(null);
    }

    public void ButtonPauseReplay()
    {
        StaticScript.AddSound(2);
        // A null or unloaded interstitial goes straight to the replay. A shown ad increments the
        // "FULL" counter and delays the replay by 0.15 s through Invoke by method name.
        if (StaticScript.full != null)
        {
            if (StaticScript.full.IsLoaded())
            {
                StaticScript.full.Show();
                PlayerPrefs.SetInt("FULL", PlayerPrefs.GetInt("FULL") + 1);
                Invoke("PauseReplay", 0.15f);
            }
            else
            {
                PauseReplay();
            }
        }
        else
        {
            PauseReplay();
        }
        // Runs at once on every path, so in the ad case it comes before the delayed replay.
        StaticScript.EnableSound();
    }

    private void PauseReplay()
    {
        // Classic reset: clears the reward flags and keys, zeroes the score, restores 3 refreshes
        // and deletes the saved board so the reloaded ScenePlay starts fresh.
        if (StaticScript.typePlay == 0)
        {
            StaticScript.isEnableDeadVideo = false;
            StaticScript.isEnableVideo10 = false;
            StaticScript.isEnableVideo32 = false;
            PlayerPrefs.DeleteKey("video");
            PlayerPrefs.DeleteKey("deadvideo");

            StaticScript.scoreClassic = 0;
            PlayerPrefs.SetInt("countreset", 3);
            StaticScript.countChangeClassic = 3;
            PlayerPrefs.DeleteKey("usewand");
            PlayerPrefs.DeleteKey("countcreate");
            // 10x10 board keys are built by concatenation, e.g. i=3, j=7 gives "objArray37"; both
            // indices are single digits, so each cell has its own key.
            for (int i = 0; i < 10; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    PlayerPrefs.DeleteKey("objArray" + i + j);
                    PlayerPrefs.DeleteKey("colorArray" + i + j);
                }
            }
            // Saved pending block slots and their colours.
            PlayerPrefs.DeleteKey("block1");
            PlayerPrefs.DeleteKey("block2");
            PlayerPrefs.DeleteKey("block3");
            PlayerPrefs.DeleteKey("color1");
            PlayerPrefs.DeleteKey("color2");
            PlayerPrefs.DeleteKey("color3");
            PlayerPrefs.DeleteKey("score");
            SceneManager.LoadScene("ScenePlay");
        }
        else
        {
            // Challenge reset mirrors the classic one, using "C"-marked keys and flags.
            StaticScript.isEnableDeadVideoC = false;
            StaticScript.isEnableVideo10C = false;
            StaticScript.isEnableVideo32C = false;
            PlayerPrefs.DeleteKey("videoC");
            PlayerPrefs.DeleteKey("deadvideoC");

            StaticScript.scoreChallenge = 0;
            // Draws a new target from seven candidates, redrawing while it equals the current one;
            // e.g. with current target 5, a draw of 5 repeats and the first other value is kept.
            int[] checkType = { 0, 1, 4, 5, 6, 7, 18 };
            int random = checkType[Random.Range(0, 7)];
            while (random == StaticScript.typeTarget)
            {
                random = checkType[Random.Range(0, 7)];
            }
            StaticScript.typeTarget = random;
            PlayerPrefs.DeleteKey("counttarget");
            PlayerPrefs.SetInt("countresetC", 3);
            StaticScript.countChangeChallenge = 3;
            PlayerPrefs.DeleteKey("Cusewand");
            PlayerPrefs.DeleteKey("Ccountcreate");
            for (int i = 0; i < 10; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    PlayerPrefs.DeleteKey("CobjArray" + i + j);
                    PlayerPrefs.DeleteKey("CcolorArray" + i + j);
                }
            }
            PlayerPrefs.DeleteKey("Cblock1");
            PlayerPrefs.DeleteKey("Cblock2");
            PlayerPrefs.DeleteKey("Cblock3");
            PlayerPrefs.DeleteKey("Ccolor1");
            PlayerPrefs.DeleteKey("Ccolor2");
            PlayerPrefs.DeleteKey("Ccolor3");
            PlayerPrefs.DeleteKey("scoreC");
            StaticScript.scoreChallenge = 0;
            SceneManager.LoadScene("SceneChallenge");
        }
    }

    public void ButtonPauseResume()
    {
        StaticScript.AddSound(2);
        // The pause flag clears immediately, while the panel is hidden by its animation.
        StaticScript.isPause = false;
        cvPause.GetComponent<Animator>().SetTrigger("isHide");
    }

    public void ButtonOverShare()
    {
        StaticScript.AddSound(2);
        // Builds an Android ACTION_SEND intent with a plain-text subject and a body that carries
        // the app identifier, wraps it in a chooser and starts it from Unity's current activity.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Share With Friends");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), string.Concat("Simple gameplay like Tetris! No Rush and challenge!  \nhttps://play.google.com/store/apps/details?id=", Application.identifier));
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", chooser);
    }

    /// <summary>
    /// Same steps as ButtonRateYes: hides the rate panel, shows game over, stores "rate" as 1 and
    /// opens the store page for the app identifier.
    /// </summary>
    public void ButtonOverRate()
    {
        StaticScript.AddSound(2);
        cvRate.GetComponent<Animator>().SetTrigger("isHide");
        cvGameOver.SetActive(true);
        PlayerPrefs.SetInt("rate", 1);
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    public void ButtonRateYes()
    {
        StaticScript.AddSound(2);
        cvRate.GetComponent<Animator>().SetTrigger("isHide");
        cvGameOver.SetActive(true);
        PlayerPrefs.SetInt("rate", 1);
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    public void ButtonRateNo()
    {
        // Declining returns to game over without storing "rate".
        StaticScript.AddSound(2);
        cvRate.GetComponent<Animator>().SetTrigger("isHide");
        cvGameOver.SetActive(true);
    }

    public void ButtonVideo()
    {
        // The done panel opens with empty text so a leftover message from an earlier reward can't
        // make ButtonCloseAds grant another refresh.
        StaticScript.AddSound(2);
        objReward.GetComponent<Animator>().SetTrigger("isHide");
        cvAdsDone.SetActive(true);
        txtAdsDone.text = string.Empty;
        StaticScript.isShowAdsLeave = false;
        StaticScript.reward.Show();
    }

    public void ButtonCloseVideo()
    {
        objReward.GetComponent<Animator>().SetTrigger("isHide");
    }

    public void ButtonClosePanelAds()
    {
        StaticScript.AddSound(2);
        cvAds.GetComponent<Animator>().SetTrigger("isHide");
        objReward.GetComponent<Animator>().SetTrigger("isHide");
        // Declining the ad with zero refreshes left in the current mode asks the controller to
        // check for game over; with refreshes left, play goes on.
        if (StaticScript.typePlay == 0)
        {
            if (StaticScript.countChangeClassic == 0)
            {
                controller.CheckGameOver(false);
            }
        }
        else
        {
            if (StaticScript.countChangeChallenge == 0)
            {
                controllerChallenge.CheckGameOver(false);
            }
        }
    }

    public void ButtonViewAdsPanelAds()
    {
        StaticScript.AddSound(2);
        cvAds.GetComponent<Animator>().SetTrigger("isHide");
        objReward.GetComponent<Animator>().SetTrigger("isHide");
        cvAdsDone.SetActive(true);
        txtAdsDone.text = string.Empty;
        StaticScript.isShowAdsLeave = false;
        StaticScript.reward.Show();
    }

    public void ButtonCloseAds()
    {
        // A refresh is added only below 5 in the current mode, but the "REWARD" counter increments
        // whenever the message matches. Without the message, zero refreshes lead to the same
        // game-over check as ButtonClosePanelAds. On either path, the next reward ad is reloaded
        // and the panel hidden.
        if (txtAdsDone.text == "CONGRATULATION! YOU HAVE RECEIVED 1 REFRESH!")
        {
            if (StaticScript.typePlay == 0 && StaticScript.countChangeClassic < 5)
            {
                controller.addRefresh();
            }
            else if (StaticScript.typePlay == 1 && StaticScript.countChangeChallenge < 5)
            {
                controllerChallenge.addRefresh();
            }
            PlayerPrefs.SetInt("REWARD", PlayerPrefs.GetInt("REWARD") + 1);
        }
        else if (StaticScript.typePlay == 0)
        {
            if (StaticScript.countChangeClassic == 0)
            {
                controller.CheckGameOver(false);
            }
        }
        else
        {
            if (StaticScript.countChangeChallenge == 0)
            {
                controllerChallenge.CheckGameOver(false);
            }
        }
        StaticScript.ReloadReward();
        cvAdsDone.GetComponent<Animator>().SetTrigger("isHide");
    }

    public void ButtonWandYes()
    {
        StaticScript.AddSound(2);
        // The wand is spent and persisted before the coroutine starts; it runs on this behaviour,
        // so it stops if this object is disabled.
        StaticScript.countWand--;
        PlayerPrefs.SetInt("wand", StaticScript.countWand);
        cvWand.GetComponent<Animator>().SetTrigger("isHide");
        if (StaticScript.typePlay == 0)
        {
            StartCoroutine(controller.OnUsedWand());
        }
        else
        {
            StartCoroutine(controllerChallenge.OnUsedWand());
        }
    }

    public void ButtonWandClose()
    {
        StaticScript.AddSound(2);
        // Declining the wand leads straight to the game-over coroutine.
        cvWand.GetComponent<Animator>().SetTrigger("isHide");
        if (StaticScript.typePlay == 0)
        {
            StartCoroutine(controller.OnGameOver());
        }
        else
        {
            StartCoroutine(controllerChallenge.OnGameOver());
        }
    }

    public void ButtonAskShopYes()
    {
        StaticScript.AddSound(2);
        cvAskShop.GetComponent<Animator>().SetTrigger("isHide");
        cvShop.SetActive(true);

        // Child 7 of the shop is hidden once the no-ad purchase is owned; the first nine children
        // are scaled up to full size over 0.3 s.
        if (StaticScript.isBuyNoAd)
        {
            cvShop.transform.GetChild(0).GetChild(7).gameObject.SetActive(false);
        }

        StaticScript.AddSound(18);
        for (int i = 0; i < 9; i++)
        {
            iTween.ScaleTo(cvShop.transform.GetChild(0).GetChild(i).gameObject, Vector3.one, 0.3f);
        }
        // Marks that the shop was opened from this prompt, so ButtonShopClose resumes the
        // wand-or-game-over outcome.
        StaticScript.typeShop = 1;
    }

    public void ButtonAskShopClose()
    {
        StaticScript.AddSound(2);
        cvAskShop.GetComponent<Animator>().SetTrigger("isHide");
        if (StaticScript.typePlay == 0)
        {
            StartCoroutine(controller.OnGameOver());
        }
        else
        {
            StartCoroutine(controllerChallenge.OnGameOver());
        }
        // Cleared so a later shop close doesn't resume this prompt.
        StaticScript.typeShop = 0;
    }

    public void ButtonShopBuy(int type)
    {
        StaticScript.AddSound(2);
        // The purchase is delegated, with its type unchanged, to the StaticScript component on
        // objSoundAll.
        StaticScript.objSoundAll.GetComponent<StaticScript>().BuyInApp(type);
    }

    public void ButtonShopClose()
    {
        StaticScript.AddSound(2);
        cvShop.GetComponent<Animator>().SetTrigger("isHide");
        // Scales the same nine children back down to zero over 0.2 s.
        for (int i = 0; i < 9; i++)
        {
            iTween.ScaleTo(cvShop.transform.GetChild(0).GetChild(i).gameObject, Vector3.zero, 0.2f);
        }
        // Opened from the ask-shop prompt: closing spends a wand if one is now owned, e.g. just
        // bought, and continues the game; otherwise it runs game over. The flag resets so later
        // closes skip this.
        if (StaticScript.typeShop == 1)
        {
            if (StaticScript.countWand > 0)
            {
                StaticScript.countWand--;
                PlayerPrefs.SetInt("wand", StaticScript.countWand);
                if (StaticScript.typePlay == 0)
                {
                    StartCoroutine(controller.OnUsedWand());
                }
                else
                {
                    StartCoroutine(controllerChallenge.OnUsedWand());
                }
            }
            else
            {
                if (StaticScript.typePlay == 0)
                {
                    StartCoroutine(controller.OnGameOver());
                }
                else
                {
                    StartCoroutine(controllerChallenge.OnGameOver());
                }
            }
            StaticScript.typeShop = 0;
        }
        // Refreshes the hammer and wand counts after any purchases.
        if (StaticScript.typePlay == 0)
        {
            controller.UpdateUIHammerWand();
        }
        else
        {
            controllerChallenge.UpdateUIHammerWand();
        }
    }

    /// <summary>
    /// Opens the shop the same way as ButtonAskShopYes but leaves typeShop alone, so closing it
    /// only updates the counts.
    /// </summary>
    public void ButtonAskHammerYes()
    {
        StaticScript.AddSound(2);
        cvAskHammer.GetComponent<Animator>().SetTrigger("isHide");
        cvShop.SetActive(true);

        if (StaticScript.isBuyNoAd)
        {
            cvShop.transform.GetChild(0).GetChild(7).gameObject.SetActive(false);
        }

        StaticScript.AddSound(18);
        for (int i = 0; i < 9; i++)
        {
            iTween.ScaleTo(cvShop.transform.GetChild(0).GetChild(i).gameObject, Vector3.one, 0.3f);
        }
    }

    public void ButtonAskHammerClose()
    {
        StaticScript.AddSound(2);
        // Closing the prompt leaves hammer mode off and the count unchanged.
        cvAskHammer.GetComponent<Animator>().SetTrigger("isHide");
    }
}
