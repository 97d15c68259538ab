/*
 * Tweens this object vertically over 0.4 seconds with iTween. Every target is measured from the
 * local position recorded in Start, so repeated raises do not add up and Reset returns to that
 * position.
 */
using UnityEngine;

public class SetUpOnEdit : MonoBehaviour {

    public int addHeight;
    Vector3 oldPos;

    void Start()
    {
        oldPos = transform.localPosition;
    }


    void Update()
    {

    }

    public void UpHeight()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", oldPos + new Vector3(0, addHeight, 0), "islocal", true, "time", 0.4f));
    }

    public void AddHeight(int height)
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", oldPos + new Vector3(0, height, 0), "islocal", true, "time", 0.4f));
    }

    public void Reset()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", oldPos, "islocal", true, "time", 0.4f));
    }
}
