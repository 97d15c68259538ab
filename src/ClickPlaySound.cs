/*
 * Plays sourceClip through GlobalSoundPlayer whenever a Button on this GameObject is clicked.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ClickPlaySound : MonoBehaviour {

    public AudioClip sourceClip;
    /// <summary>
    /// Kept in a field so that RemoveListener gets the same delegate instance that AddListener
    /// registered.
    /// </summary>
    UnityAction playAction;

    // Use this for initialization
    void Start()
    {
        if (GetComponent<Button>() != null)
        {
            playAction = PlaySound;
            GetComponent<Button>().onClick.AddListener(playAction);
        }
    }

    void PlaySound()
    {
        GlobalSoundPlayer.PlaySound(sourceClip);
    }

    void OnDestroy()
    {
        if (GetComponent<Button>() != null)
            GetComponent<Button>().onClick.RemoveListener(playAction);
    }
}
