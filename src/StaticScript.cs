using System.Collections.Generic;
using Ads;
using Billing;
using UnityEngine;

/// <summary>
/// The game's shared state, on the persistent object (objSoundAll) that holds the background music
/// and the 20 sound objects. The first copy loads the saved data and stays across scene loads; a
/// later copy (the menu scene is loaded again on every quit) removes itself.
/// </summary>
public class StaticScript : MonoBehaviour
{
    public static GameObject objSoundAll;

    public static int typePlay, sound, typeTarget, typeShop, countClickBtn, countRate;
    public static int countChangeClassic, countChangeChallenge, countHammer, countWand;
    public static int scoreClassic, scoreChallenge, bestClassic, bestChallenge;
    public static int countPopupAddChange, countShowPopupAddChange;
    public static List<int> lstShowPopupAddChange;

    public static bool isPlay, isPause, isUseHammer, isFirstPlayer, firstOpen, isEndLoading, isShowAdsLeave, isBuyNoAd;
    public static bool isEnableVideo10, isEnableVideo32, isEnableDeadVideo, isEnableVideo10C, isEnableVideo32C, isEnableDeadVideoC;

    public static InterstitialAd full;
    public static RewardedAd reward;

    // Shop items 0 to 6 are these packs of hammers and wands; item 7 removes the ads.
    private static readonly int[] shopHammer = { 5, 15, 40, 0, 0, 0, 20 };
    private static readonly int[] shopWand = { 0, 0, 0, 3, 8, 20, 10 };

    void Awake()
    {
        if (objSoundAll != null)
        {
            Destroy(gameObject);
            return;
        }
        objSoundAll = gameObject;
        DontDestroyOnLoad(gameObject);

        sound = PlayerPrefs.GetInt("sound");
        countHammer = PlayerPrefs.GetInt("hammer");
        countWand = PlayerPrefs.GetInt("wand");
        countChangeClassic = PlayerPrefs.GetInt("countreset", 3);
        countChangeChallenge = PlayerPrefs.GetInt("countresetC", 3);
        scoreClassic = PlayerPrefs.GetInt("score");
        scoreChallenge = PlayerPrefs.GetInt("scoreC");
        bestClassic = PlayerPrefs.GetInt("highscore");
        bestChallenge = PlayerPrefs.GetInt("highscoreC");
        // The same list the replay draws a new target from.
        int[] checkType = { 0, 1, 4, 5, 6, 7, 18 };
        typeTarget = PlayerPrefs.GetInt("typetarget", checkType[Random.Range(0, 7)]);
        isFirstPlayer = PlayerPrefs.GetInt("first") == 0;
        // "video" is 1 once the offer at 2 refreshes was shown and 2 once the one at 0 was.
        isEnableVideo32 = PlayerPrefs.GetInt("video") >= 1;
        isEnableVideo10 = PlayerPrefs.GetInt("video") == 2;
        isEnableVideo32C = PlayerPrefs.GetInt("videoC") >= 1;
        isEnableVideo10C = PlayerPrefs.GetInt("videoC") == 2;
        isEnableDeadVideo = PlayerPrefs.GetInt("deadvideo") == 1;
        isEnableDeadVideoC = PlayerPrefs.GetInt("deadvideoC") == 1;
        isBuyNoAd = PlayerPrefs.GetInt("noads") == 1;
        // Only the very first launch skips the daily wheel.
        firstOpen = PlayerPrefs.GetInt("opened") == 0;
        PlayerPrefs.SetInt("opened", 1);

        // The game-over code draws the next video interval from this list.
        lstShowPopupAddChange = new List<int> { 1, 2, 3 };
        countShowPopupAddChange = 1;
        countPopupAddChange = 0;
        isShowAdsLeave = true;
        typePlay = typeShop = countClickBtn = countRate = 0;
        isPlay = isPause = isUseHammer = isEndLoading = false;

        full = new InterstitialAd();
        full.OnAdClosed += () =>
        {
            if (!isBuyNoAd)
            {
                full.LoadAd();
            }
        };
        if (!isBuyNoAd)
        {
            full.LoadAd();
        }
        reward = new RewardedAd();
        reward.OnAdRewarded += () => FindObjectOfType<ButtonScript>().txtAdsDone.text = "CONGRATULATION! YOU HAVE RECEIVED 1 REFRESH!";
        reward.LoadAd();

        EnableSound();
    }

    /// <summary>
    /// Coming back to the app shows an interstitial, unless the player left for a video or the
    /// leaderboard (the callers clear isShowAdsLeave first) or bought the removal of ads.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            if (isShowAdsLeave && !isBuyNoAd && full.IsLoaded())
            {
                full.Show();
            }
            isShowAdsLeave = true;
        }
    }

    /// <summary>
    /// Plays sound n while sound is on: switches on a free copy of child n, or a new copy when all
    /// are still playing. SoundScript and DestroyAudioScript switch a copy off when its clip ends.
    /// </summary>
    public static void AddSound(int type)
    {
        if (sound != 0)
        {
            return;
        }
        Transform all = objSoundAll.transform;
        GameObject original = all.GetChild(type).gameObject;
        for (int i = 0; i < all.childCount; i++)
        {
            GameObject copy = all.GetChild(i).gameObject;
            if (!copy.activeSelf && (copy == original || copy.name == original.name + "(Clone)"))
            {
                copy.SetActive(true);
                return;
            }
        }
        Instantiate(original, all.position, Quaternion.identity).transform.parent = all;
    }

    /// <summary>Stops every sound at once, when the player switches sound off.</summary>
    public static void DelSound()
    {
        for (int i = 0; i < objSoundAll.transform.childCount; i++)
        {
            objSoundAll.transform.GetChild(i).gameObject.SetActive(false);
        }
        DisableSound();
    }

    /// <summary>Stops the background music (at game over).</summary>
    public static void DisableSound()
    {
        objSoundAll.GetComponent<AudioSource>().Stop();
    }

    /// <summary>Starts the background music again when sound is on and it is not playing.</summary>
    public static void EnableSound()
    {
        AudioSource music = objSoundAll.GetComponent<AudioSource>();
        if (sound == 0 && !music.isPlaying)
        {
            music.Play();
        }
    }

    public static void ReloadReward()
    {
        reward.LoadAd();
    }

    /// <summary>
    /// Buys shop item type through the store; only a paid answer grants it, saved before the shop
    /// closes.
    /// </summary>
    public void BuyInApp(int type)
    {
        Store.Buy("item" + type, paid =>
        {
            if (!paid)
            {
                return;
            }
            if (type == 7)
            {
                isBuyNoAd = true;
                PlayerPrefs.SetInt("noads", 1);
                // A fresh interstitial that is never requested, so none shows from now on.
                full = new InterstitialAd();
                return;
            }
            countHammer += shopHammer[type];
            countWand += shopWand[type];
            PlayerPrefs.SetInt("hammer", countHammer);
            PlayerPrefs.SetInt("wand", countWand);
        });
    }

    /// <summary>Shows the menu's hammer and wand counts after a daily prize.</summary>
    public void ShowChangeGift()
    {
        ButtonMenuScript menu = FindObjectOfType<ButtonMenuScript>();
        menu.txtHammer.text = countHammer.ToString();
        menu.txtWand.text = countWand.ToString();
    }
}
