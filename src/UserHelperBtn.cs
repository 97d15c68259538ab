/*
 * Implements one step of the first-use guide. When the guide is on, Start hooks every button in
 * clickBtns, registers with UserHelper, and shows its tip if it is step 0. A click on any hooked
 * button waits, hides the tip, tells UserHelper to advance, and unhooks the buttons so the step
 * fires once. ShowTip raises or lowers the backdrop, tip image and highlighted button by sibling
 * order and z position.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UserHelperBtn : MonoBehaviour
{
    public int helperID;
    public Transform backTransform;
    public Transform tipBtn;
    public Button[] clickBtns;
    public Transform tipImage;

    /// <summary>
    /// Kept in a field so that the same delegate instance can later be removed from each button.
    /// </summary>
    UnityEngine.Events.UnityAction callBackEvent;

    void Start()
    {
        if (!UserHelper.GetInstance().showHelper)
        {
            // With the guide off, the component disables itself and never hooks its buttons.
            enabled = false;
            return;
        }
        callBackEvent = TipButtonClicked;
        foreach (var btn in clickBtns)
        {
            btn.onClick.AddListener(callBackEvent);
        }
        UserHelper.GetInstance().AddHelper(this);
        if (helperID == 0)
        {
            ShowTip(true);
        }
    }
    private void TipButtonClicked()
    {
        StartCoroutine(WaitToDestroyHelp());
    }

    //延迟盾短按钮产生时间差问题
    private IEnumerator WaitToDestroyHelp()
    {
        // Step 1 waits 1.5 s in total and other steps 0.5 s before the guide moves on.
        if (helperID == 1)
        {
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(.5f);
        ShowTip(false);
        UserHelper.GetInstance().NextStep();
        foreach (var btn in clickBtns)
        {
            btn.onClick.RemoveListener(callBackEvent);
        }
    }

    /// <summary>
    /// 控制是否显示
    /// </summary>
    /// <param name="show"></param>
    public void ShowTip(bool show)
    {
        if (show)
        {
            // Making the backdrop, tip image and then the button the last siblings draws them in
            // that order, so the button sits above the backdrop.
            backTransform.SetAsLastSibling();
            backTransform.GetComponent<Image>().enabled = true;
            backTransform.localPosition = new Vector3(0, 0, -5);
            tipImage.gameObject.SetActive(true);
            tipImage.SetAsLastSibling();
            tipBtn.SetAsLastSibling();
            Vector3 pos = tipBtn.localPosition;
            tipBtn.localPosition = new Vector3(pos.x, pos.y, -5);
        }
        else
        {
            backTransform.SetAsFirstSibling();
            backTransform.GetComponent<Image>().enabled = false;
            backTransform.localPosition = new Vector3(0, 0, 5);
            Vector3 pos = tipBtn.localPosition;
            tipBtn.localPosition = new Vector3(pos.x, pos.y, 0);
            tipImage.gameObject.SetActive(false);
            // Steps 3 and 4 get extra cleanup: step 3 sends its button to the back, and step 4
            // hides the backdrop object.
            if (helperID == 3)
            {
                tipBtn.SetAsFirstSibling();
            }
            if (helperID == 4)
            {
                backTransform.gameObject.SetActive(false);
            }
        }
    }
}
