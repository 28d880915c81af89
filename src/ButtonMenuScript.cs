/*
 * Runs the main menu: Start shows the sound icon and hammer and wand counts from static fields on
 * StaticScript, and the button handlers change that shared state. The mode buttons set
 * StaticScript.typePlay and then load a scene in a coroutine. The sound toggle flips
 * StaticScript.sound and saves it under the "sound" PlayerPrefs key. The shop buttons scale nine
 * shop children in or out, and closing rewrites both counts.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonMenuScript : MonoBehaviour
{
    public Sprite sprSoundOn, sprSoundOff;
    public Image imgSound;
    public GameObject objShop;
    public Text txtHammer, txtWand;

    AsyncOperation async;

    void Start()
    {
        // A sound value of 0 shows the on sprite, and any other value shows the off sprite.
        if (StaticScript.sound == 0)
        {
            imgSound.sprite = sprSoundOn;
        }
        else
        {
            imgSound.sprite = sprSoundOff;
        }
        txtHammer.text = StaticScript.countHammer.ToString();
        txtWand.text = StaticScript.countWand.ToString();
    }

    public void ButtonClassic(Button btn)
    {
        // Disabling the pressed button stops a second tap from starting another scene load.
        btn.interactable = false;
        StaticScript.AddSound(2);
        StaticScript.typePlay = 0;
        StartCoroutine(LoadScene("ScenePlay"));
    }

    public void ButtonChallenge(Button btn)
    {
        btn.interactable = false;
        StaticScript.AddSound(2);
        StaticScript.typePlay = 1;
        StartCoroutine(LoadScene("SceneChallenge"));
    }

    /// <summary>
    /// The scene switches by itself once loading ends, because allowSceneActivation keeps its
    /// default, so the wait only holds the coroutine until then.
    /// </summary>
    System.Collections.IEnumerator LoadScene(string sceneName)
    {
        async = SceneManager.LoadSceneAsync(sceneName);
        yield return new WaitUntil(() => async.isDone);
    }

    public void ButtonSound()
    {
        // Both branches save the new value to PlayerPrefs, so the choice survives a restart.
        if (StaticScript.sound == 0)
        {
            imgSound.sprite = sprSoundOff;
            StaticScript.sound = 1;
            StaticScript.DelSound();
            PlayerPrefs.SetInt("sound", 1);
        }
        else
        {
            StaticScript.AddSound(2);
            imgSound.sprite = sprSoundOn;
            StaticScript.sound = 0;
            PlayerPrefs.SetInt("sound", 0);
            StaticScript.EnableSound();
        }
    }

    public void ButtonLeaderboard()
    {
        StaticScript.AddSound(2);
        StaticScript.isShowAdsLeave = false;
        // The empty callbacks ignore the report results, so the leaderboard UI opens whatever the
        // reports return.
        Social.ReportScore(StaticScript.bestChallenge,
            "LEADERBOARD_CHALLENGE_ID", (bool isDone) => { });
        Social.ReportScore(StaticScript.bestClassic,
            "LEADERBOARD_CLASSIC_ID", (bool isDone) => { });
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    public void ButtonShop()
    {
        StaticScript.AddSound(2);
        objShop.SetActive(true);
        if (StaticScript.isBuyNoAd)
        {
            // Child 7 stays inactive even though the loop below still scales it.
            objShop.transform.GetChild(0).GetChild(7).gameObject.SetActive(false);
        }
        StaticScript.AddSound(18);
        // Opening scales shop children 0 to 8 up to full size, and closing shrinks them again.
        for (int a = 0; a < 9; a++)
        {
            iTween.ScaleTo(objShop.transform.GetChild(0).GetChild(a).gameObject, Vector3.one, 0.5f);
        }
    }

    public void ButtonShopClose()
    {
        StaticScript.AddSound(2);
        for (int a = 0; a < 9; a++)
        {
            iTween.ScaleTo(objShop.transform.GetChild(0).GetChild(a).gameObject,
                Vector3.zero, 0.1f);
        }
        objShop.GetComponent<Animator>().SetTrigger("isHide");
        // Rewriting the counts on close shows any change made while the shop was open.
        txtHammer.text = StaticScript.countHammer.ToString();
        txtWand.text = StaticScript.countWand.ToString();
    }

    public void ButtonMoreGame()
    {
        StaticScript.AddSound(2);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void ButtonShopBuy(int type)
    {
        StaticScript.AddSound(2);
        StaticScript.objSoundAll.GetComponent<StaticScript>().BuyInApp(type);
    }
}
