/*
 * Holds small steps that end or drive UI animations: hiding, disabling or destroying the object,
 * popping its children in or out, ending the loading screen, setting sprites, spawning a combo
 * effect and choosing tutorial images by screen shape. Most methods act only on the object they
 * sit on, plus a few linked objects and StaticScript flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndAnimationScript : MonoBehaviour
{
    public GameObject objMenu;
    public Sprite[] spr;
    public GameObject prefEffCombo;
    public GameObject objTutorials;
    public GameObject imgClassic;
    public GameObject imgChallenge;
    public Sprite[] sprTut1;
    public Sprite[] sprTut2;
    public Sprite[] sprTut3;

    public void EndGamePauseHideAnimation()
    {
        gameObject.SetActive(false);
    }

    public void EndAnimationDestroy()
    {
        Destroy(gameObject);
    }

    public void EndAnimationDisable()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A coroutine: it must be run with StartCoroutine. It scales each child to full size with an
    /// overshoot, playing a sound and waiting 0.1 s between children.
    /// </summary>
    public IEnumerator EndAnimationShowPanel()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            iTween.ScaleTo(transform.GetChild(i).gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
            StaticScript.AddSound(18);
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void EndAnimationHidePanel1()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            iTween.ScaleTo(transform.GetChild(i).gameObject, Vector3.zero, 0.2f);
        }
    }

    public void EndAnimationLoading()
    {
        gameObject.SetActive(false);
        objMenu.GetComponent<Animator>().enabled = true;
        // DailyGiftScript.Show waits on this flag before it shows the gift panel.
        StaticScript.isEndLoading = true;
    }

    public void EndAnimationTarget()
    {
        // The sprite index is StaticScript.typeTarget, which must be a valid index into spr.
        GetComponent<Image>().sprite = spr[StaticScript.typeTarget];
    }

    public void EndAnimationCombo()
    {
        GameObject objEff = Instantiate(prefEffCombo);
        objEff.transform.parent = transform;
        objEff.transform.localPosition = Vector3.zero;
        // The effect lives 3.5 s, then is destroyed.
        Destroy(objEff, 3.5f);
    }

    public void EndAnimationTutorials()
    {
        gameObject.SetActive(false);
        objTutorials.SetActive(true);
    }

    public void ButtonMove()
    {
        StaticScript.AddSound(17);
    }

    public void EndAnimationShowSelectMode()
    {
        imgClassic.GetComponent<Animator>().enabled = true;
        imgChallenge.GetComponent<Animator>().enabled = true;
    }

    public void ChangeSprTut1()
    {
        // Exact 18:37 width to height uses sprite 2, e.g. 1080 x 2220 gives 60 on both sides. The
        // next check uses integer division, so near-3:4 sizes also pass: 768 x 1024 gives 256 =
        // 256, and so does 770 x 1026. Any other size uses sprite 0. ChangeSprTut2 and
        // ChangeSprTut3 choose the same way.
        if (Screen.currentResolution.height / 37f == Screen.currentResolution.width / 18f)
        {
            GetComponent<Image>().sprite = sprTut1[2];
        }
        else if (Screen.currentResolution.height / 4 == Screen.currentResolution.width / 3)
        {
            GetComponent<Image>().sprite = sprTut1[1];
        }
        else
        {
            GetComponent<Image>().sprite = sprTut1[0];
        }


    }

    public void ChangeSprTut2()
    {
        if (Screen.currentResolution.height / 37f == Screen.currentResolution.width / 18f)
        {
            GetComponent<Image>().sprite = sprTut2[2];
        }
        else if (Screen.currentResolution.height / 4 == Screen.currentResolution.width / 3)
        {
            GetComponent<Image>().sprite = sprTut2[1];
        }
        else
        {
            GetComponent<Image>().sprite = sprTut2[0];
        }

    }
    public void ChangeSprTut3()
    {
        if (Screen.currentResolution.height / 37f == Screen.currentResolution.width / 18f)
        {
            GetComponent<Image>().sprite = sprTut3[2];
        }
        else if (Screen.currentResolution.height / 4 == Screen.currentResolution.width / 3)
        {
            GetComponent<Image>().sprite = sprTut3[1];
        }
        else
        {
            GetComponent<Image>().sprite = sprTut3[0];
        }
    }
}
