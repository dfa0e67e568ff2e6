/*
 * Drives a voiced guide tour: the AudioSource on this object plays numbered guide clips, and
 * Update advances the shared step counter `i` to fire matching triggers on the `yoyo` Animator.
 * While no clip is playing, Update moves, hides or shows the guide and queues the next clip.
 * ChangeAudioClip records each played clip in PlayerPrefs, so a clip plays at most once per
 * device.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Yingdao : MonoBehaviour
{

    public AudioClip[] yingdaoAudio;
    public Animator yoyo;
    public GameObject camera1;
    public GameObject hutui;

    /// <summary>
    /// Tour step, static so it is shared by all instances and survives scene loads. Steps 0-2,
    /// 5-7 and 10 advance while a matching clip plays; steps 3, 4, 8 and 10 advance while the source
    /// is idle.
    /// </summary>
    public static int i = 0;
    void Start()
    {
        // Unity keeps this component's GameObject alive across scene loads, so the tour continues
        // in the next scene.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Local x of the guide captured in YoyoDis, then negated to mirror it; x 300 becomes -300.
    /// </summary>
    private float yoyoX;

    void Update()
    {
        if (GameObject.Find("01_button:home"))
        {
            hutui.SetActive(false);
        }
        else
        {
            hutui.SetActive(true);
        }
        // Each branch needs both the playing clip and the current step, so a clip fires its
        // trigger once and then moves the step on.
        if (GetComponent<AudioSource>().isPlaying)
        {
            if (GetComponent<AudioSource>().clip == yingdaoAudio[0] && i == 0)
            {
                i++;
                yoyo.SetTrigger("1");
            }
            else if (GetComponent<AudioSource>().clip == yingdaoAudio[1] && i == 1)
            {
                i++;
                yoyo.SetTrigger("2");
            }
            else if (GetComponent<AudioSource>().clip == yingdaoAudio[2] && i == 2)
            {
                i++;
                yoyo.SetTrigger("3");
            }
            else if (GetComponent<AudioSource>().clip == yingdaoAudio[3] && i == 5)
            {
                i++;
                yoyo.SetTrigger("4");
            }
            else if (GetComponent<AudioSource>().clip == yingdaoAudio[4] && i == 6)
            {
                i++;
                yoyo.SetTrigger("5");
            }
            else if (GetComponent<AudioSource>().clip == yingdaoAudio[5] && i == 7)
            {
                i++;
                yoyo.SetTrigger("6");
            }
            else if (GetComponent<AudioSource>().clip == yingdaoAudio[6] && i == 10)
            {
                i++;
                yoyo.SetTrigger("7");
            }
        }
        else
        {
            if (i == 3 && yoyo.gameObject.activeSelf)
            {
                yoyo.gameObject.transform.Translate(Vector3.left * 5f);
                // YoyoDis raises `i` to 4 before its first wait, so this branch runs for one frame
                // only.
                StartCoroutine("YoyoDis");
            }
            if (GameObject.Find("AnimDrawGUI_New") && i == 4)
            {
                yoyo.gameObject.SetActive(true);
                ChangeAudioClip(3);
                i++;
            }
            // If ChangeAudioClip skips a clip already marked as played, nothing plays and the step
            // stays at 6 or 7.
            if (!GetComponent<AudioSource>().isPlaying && i == 6)
            {
                ChangeAudioClip(4);
            }
            if (!GetComponent<AudioSource>().isPlaying && i == 7)
            {
                ChangeAudioClip(5);
            }
            if (i == 8)
            {
                iTween.MoveTo(yoyo.gameObject, iTween.Hash("position", new Vector3(-12700, -800f, 1568f), "time", 5.0f));
                i++;
            }
            // Raising `i` to 11 first keeps this block from running again on later idle frames.
            if (i == 10)
            {
                i++;
                if (GameObject.Find("yoyo"))
                {
                    yoyo.gameObject.transform.localPosition = new Vector3(-1*yoyoX, -800f, 1568f);
                }
                ChangeAudioClip(6);
                StartCoroutine("DoAnim");
            }
        }
    }
    /// <summary>
    /// Eight seconds after the last clip starts, the guide gets trigger "7" if it is still found,
    /// and the clip is cleared.
    /// </summary>
    IEnumerator DoAnim()
    {
        yield return new WaitForSeconds(8f);
        if (GameObject.Find("yoyo"))
        {
            yoyo.SetTrigger("7");
        }
        this.gameObject.GetComponent<AudioSource>().clip = null;
    }
    IEnumerator YoyoDis()
    {
        i++;
        yield return new WaitForSeconds(2f);
        yoyoX = yoyo.gameObject.transform.localPosition.x;
        yoyo.gameObject.transform.localPosition = new Vector3(-1*yoyoX, -800f, 1568);
        yoyo.gameObject.SetActive(false);
    }
    public void ChangeAudioClip(int j)
    {
        // A stored value of 11 under the key "Yingdao" plus the index, such as "Yingdao3", marks
        // that clip as already played.
        if(PlayerPrefs.GetInt("Yingdao" + j) == 11)
        {
            return;
        }
        PlayerPrefs.SetInt("Yingdao" + j, 11);
        this.gameObject.GetComponent<AudioSource>().clip = yingdaoAudio[j];

        this.gameObject.GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Plays clip 0 with no PlayerPrefs check; once it plays at step 0, Update moves the tour on.
    /// </summary>
    public void LockBookAudio()
    {
        this.gameObject.GetComponent<AudioSource>().clip = yingdaoAudio[0];
        this.gameObject.GetComponent<AudioSource>().Play();
    }
}
