/*
 * Controls the seat selection panel. While the panel is enabled, the media player is darkened and
 * the other player paused, and disabling reverses both. click toggles the showZuoWei Animator
 * bool. Show opens the panel, or if it is already open, squashes it vertically over 0.6 s and
 * deactivates it after one second, restoring full scale and resetting the flag for the next
 * opening.
 */
using UnityEngine;
using System.Collections;

public class SelectSitAnimat : MonoBehaviour
{

    private Animator animat;
    public MediaPlayerCtrl mMediaPlayer;
    public MyPlayerCtrl mMyPlayer;
    public bool showZuoWei = true;
    public void click()
    {
        showZuoWei =! showZuoWei;
        if (animat == null)
        {
            animat = GetComponent<Animator>();
        }
        if (animat != null)
        {
            // Without an Animator nothing animates, but the flag still flips.
            animat.SetBool("showZuoWei", showZuoWei);
        }
    }
    //播放隐藏动画
    public void Show()
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(PlayClose());
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
    private IEnumerator PlayClose()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 0, 1), "time", 0.6f));
        yield return new WaitForSeconds(1);
        showZuoWei = true;
        // Scale is restored before deactivating so the panel reopens at full size.
        gameObject.transform.localScale = Vector3.one;
        gameObject.SetActive(false);
    }

    public void PlayHide()
    {
        StartCoroutine(WaitToHide());
        // The flag is reset both now and after the two-second wait.
        showZuoWei = true;
    }
    private IEnumerator WaitToHide()
    {
        yield return new WaitForSeconds(2);
        gameObject.SetActive(false);
        showZuoWei = true;
    }

    void OnEnable()
    {
        mMediaPlayer.SetDark(true);
        mMyPlayer.Pause();
    }

    void OnDisable()
    {
        mMediaPlayer.SetDark(false);
        mMyPlayer.Play();
    }
}
