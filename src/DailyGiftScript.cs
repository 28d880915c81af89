/*
 * Runs a once-per-day gift wheel. On enable (except on first open) it fetches the current time
 * from a web time service and compares that day with the date saved under "dailytime" in
 * PlayerPrefs; if they differ, Show waits for loading to end, fills five gift slots and pops the
 * panel in. ButtonSpin saves today's date and starts Spin, which cycles a highlight across the
 * slots, lands on a random one and adds that slot's reward to the StaticScript counters and
 * PlayerPrefs. strDtNow links the check to the save and must be set before ButtonSpin runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyGiftScript : MonoBehaviour
{
    /// <summary>
    /// Today's date as "d/M/yyyy" text, filled once the time response is parsed.
    /// </summary>
    private string strDtNow;
    public GameObject objLoadDailyGift;
    public GameObject objDailyGift;
    public GameObject[] lstDaily;
    public Sprite sprHammer;

    /// <summary>
    /// Gift value per slot: 4 means a wand, 1 to 3 a number of hammers, 0 a reset-count bonus (see
    /// the switch in Spin).
    /// </summary>
    private int[] lstGift = new int[5];

    private void OnEnable()
    {
        if (!StaticScript.firstOpen)
        {
            objLoadDailyGift.SetActive(true);
            StartCoroutine(GetInternetTime());
        }
        else
        {
            objLoadDailyGift.SetActive(false);
        }
    }

    private IEnumerator GetInternetTime()
    {
        WWW www = new WWW("http://nist.time.gov/actualtime.cgi");
        yield return www; // wait for download
        if (www.error == null)
        {
            string tempDt = www.text;
            // Keeps the text after the first double quote and its first 10 characters, read as
            // whole seconds since 1970-01-01.
            tempDt = tempDt.Substring(tempDt.IndexOf('"') + 1);
            tempDt = tempDt.Substring(0, 10);
            int cnt = (int)double.Parse(tempDt);

            strDtNow = string.Format("{0:d/M/yyyy}", (new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).AddSeconds(cnt));
            if (PlayerPrefs.GetString("dailytime", "x") == "x") // first play
            {
                StartCoroutine(Show());
                // Stores yesterday's date so the saved day still differs from today until
                // ButtonSpin saves today, and the gift stays available if the wheel is not spun.
                PlayerPrefs.SetString("dailytime", string.Format("{0:d/M/yyyy}", (new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).AddSeconds(cnt).AddDays(-1)));
            }
            else if (PlayerPrefs.GetString("dailytime") != strDtNow)
            {
                StartCoroutine(Show());
            }
            else
            {
                objLoadDailyGift.SetActive(false);
            }
        }
        else
        { // get time error
            objLoadDailyGift.SetActive(false);
        }

    }

    private IEnumerator Show()
    {
        objLoadDailyGift.SetActive(false);
        // Holds the panel back until StaticScript.isEndLoading is set, which
        // EndAnimationScript.EndAnimationLoading does.
        yield return new WaitUntil(() => StaticScript.isEndLoading == true);
        objDailyGift.SetActive(true);

        //gift
        lstGift[0] = 4;
        for (int i = 1; i < 5; i++)
        {
            // Random.Range with ints excludes the upper bound, so slots 1 to 4 get 0 to 3; only
            // non-zero slots get the hammer sprite and count.
            lstGift[i] = Random.Range(0, 4);
            if (lstGift[i] != 0)
            {
                lstDaily[i].transform.GetChild(1).GetComponent<Image>().sprite = sprHammer;
                lstDaily[i].transform.GetChild(2).GetComponent<Text>().text = lstGift[i].ToString();
            }
        }
        yield return new WaitForSeconds(0.3f);
        // Scales the panel's first six children up one after another, 0.1 s apart.
        for (int i = 0; i < 6; i++)
        {
            iTween.ScaleTo(objDailyGift.transform.GetChild(0).GetChild(i).gameObject, Vector3.one, 0.5f);
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void ButtonSpin(GameObject btnSpin)
    {
        // A string has no format of its own, so this saves strDtNow unchanged.
        PlayerPrefs.SetString("dailytime", string.Format("{0:d/M/yyyy}", strDtNow));
        btnSpin.SetActive(false);
        // Picks the landing slot, 0 to 4.
        int gift = Random.Range(0, 5);
        StartCoroutine(Spin(gift));
    }

    private IEnumerator Spin(int count)
    {
        int _count = 0;
        float _time = .5f;
        float _timeAdd = -.05f;

        // The highlight moves to _count % 5 each step; since 70 is a multiple of 5, the last step,
        // at _count = count + 70, lands on slot count. For count = 3 the loop ends at 73, and 73 %
        // 5 = 3.
        while (_count < count + 70)
        {
            StaticScript.AddSound(0);
            _count++;
            for (int i = 0; i < 5; i++)
            {
                lstDaily[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            lstDaily[_count % 5].transform.GetChild(0).gameObject.SetActive(true);
            yield return new WaitForSeconds(_time);
            // Each step is 0.05 s shorter than the last; once the delay goes below zero it is
            // reset to 0.04 s, and every later step resets it the same way.
            _time += _timeAdd;
            if (_time < 0)
            {
                _time = 0.04f;
            }
            if (_count == 90)
            {
                _timeAdd *= -1;
            }
        }
        // Eleven passes blink the chosen slot's highlight, ending with it on.
        for (int i = 0; i <= 10; i++)
        {
            if (i % 2 == 0)
            {
                lstDaily[count].transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                lstDaily[count].transform.GetChild(0).gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.1f);
        }
        StaticScript.AddSound(19);

        lstDaily[count].transform.gameObject.SetActive(false);
        switch (lstGift[count])
        {
            case 0:
                // Both reset counters rise by one but stop at 5.
                if (StaticScript.countChangeClassic < 5)
                {
                    StaticScript.countChangeClassic++;
                    PlayerPrefs.SetInt("countreset", StaticScript.countChangeClassic);
                }
                if (StaticScript.countChangeChallenge < 5)
                {
                    StaticScript.countChangeChallenge++;
                    PlayerPrefs.SetInt("countresetC", StaticScript.countChangeChallenge);
                }
                break;
            case 1:
            case 2:
            case 3:
                // Adds as many hammers as the slot shows, 1 to 3.
                StaticScript.countHammer += lstGift[count];
                PlayerPrefs.SetInt("hammer", StaticScript.countHammer);
                break;
            case 4:
                StaticScript.countWand++;
                PlayerPrefs.SetInt("wand", StaticScript.countWand);
                break;
        }



        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < 6; i++)
        {
            iTween.ScaleTo(objDailyGift.transform.GetChild(0).GetChild(i).gameObject, Vector3.zero, 0.5f);
        }
        objDailyGift.GetComponent<Animator>().SetTrigger("isHide");
        StaticScript.objSoundAll.GetComponent<StaticScript>().ShowChangeGift();
    }
}
