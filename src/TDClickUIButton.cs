/*
 * Drives a UI Button from gaze events by sending it synthetic pointer enter, exit and left-click
 * events alongside the base onClick delegates. When clickOnce is false, a click keeps repeating
 * every 0.8 seconds until Leave clears hasClicked and stops the coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TDClickUIButton : TDClickBase
{
    Button button;

    bool hasClicked = false;
    public bool clickOnce = true;//true:视频 false:菜单

    protected override void Start()
    {
        button = GetComponent<Button>();
        base.Start();
    }

    public override void Click()
    {
        PointerEventData data = new PointerEventData(EventSystem.current);
        data.button = PointerEventData.InputButton.Left;
        button.OnPointerClick(data);
        base.Click();

        hasClicked = true;
        if (!clickOnce)
        {
            StartCoroutine(WaitToClickAgain());
        }
    }

    IEnumerator WaitToClickAgain()
    {
        while (hasClicked)
        {
            yield return new WaitForSeconds(0.8f);
            PointerEventData data1 = new PointerEventData(EventSystem.current);
            data1.button = PointerEventData.InputButton.Left;
            button.OnPointerClick(data1);
            base.Click();
        }
    }

    public override void Hover()
    {
        // When an EventTrigger is present it is notified too, so its pointer-enter entries run as
        // they would for a real pointer.
        button.OnPointerEnter(null);
        if (button.GetComponent<EventTrigger>() != null)
            button.GetComponent<EventTrigger>().OnPointerEnter(null);//修改ui音效播放的问题
    }

    public override void Leave()
    {
        hasClicked = false;
        // StopAllCoroutines ends WaitToClickAgain at once; clearing hasClicked also ends the loop
        // at its next check.
        StopAllCoroutines();
        button.OnPointerExit(null);
        if (button.GetComponent<EventTrigger>() != null)
            button.GetComponent<EventTrigger>().OnPointerExit(null);//修改ui音效播放的问题
    }
}
