/*
 * Turns its object off after its AudioSource clip length has passed, counting from each enable, so
 * the object can be reused for the next play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundScript : MonoBehaviour
{
    private AudioSource audioS;

    private void Awake()
    {
        audioS = GetComponent<AudioSource>();
    }

    private void OnEnable()
    {
        StartCoroutine(Disable());
    }

    private IEnumerator Disable()
    {
        yield return new WaitForSeconds(audioS.clip.length);
        gameObject.SetActive(false);
    }
}
