/*
 * Runs the first-use guide as a singleton that persists across scenes. UserHelperBtn components
 * register through AddHelper. NextStep removes the step whose helperID equals curStep, moves
 * curStep on, and shows the tips for the new step. When no steps remain it writes "FirstUse" to
 * PlayerPrefs and turns showHelper off, and Start uses that key to decide whether the guide shows.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UserHelper : MonoBehaviour
{
    private static UserHelper _helper;
    /// <summary>
    /// Saved as the "FirstUse" value; the code reads only whether that key is present.
    /// </summary>
    public int totalSteps = 6;

    public bool showHelper = false;
    public Toggle isShowToggle;
    public static UserHelper GetInstance()
    {
        if (_helper == null)
        {
            // Creates a helper on a new object when none has woken yet; its Awake then sets
            // _helper and keeps it across scenes.
            _helper = (new GameObject("UserHelper", typeof(UserHelper))).GetComponent<UserHelper>();
        }
        return _helper;
    }

    private List<UserHelperBtn> helpList;

    public void AddHelper(UserHelperBtn btn)
    {
        if (helpList == null)
        {
            helpList = new List<UserHelperBtn>();
        }
        helpList.Add(btn);
    }

    void Awake()
    {
        _helper = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        // A missing key means first use, so the guide turns on; otherwise showHelper keeps its set
        // value.
        if (!PlayerPrefs.HasKey("FirstUse"))
        {
            showHelper = true;
            if (isShowToggle != null)
            {
                isShowToggle.isOn = true;
            }
        }
        else
        {
            if (isShowToggle != null)
            {
                isShowToggle.isOn = false;
            }
        }
    }

    private int curStep;
    public void NextStep()
    {
        UserHelperBtn byeBtn = null;
        // If several buttons share the id, the last match is removed; with no match, Remove(null)
        // leaves the list unchanged.
        foreach (var btn in helpList)
        {
            if (btn.helperID == curStep)
            {
                byeBtn = btn;
            }
        }
        helpList.Remove(byeBtn);
        if (helpList.Count == 0)
        {
            // Finishing the last step marks the guide done, so later launches skip it.
            PlayerPrefs.SetInt("FirstUse", totalSteps);
            showHelper = false;
        }
        else
        {
            // Shows every button whose id equals the new step; e.g. after step 0 is removed, the
            // id 1 buttons appear.
            curStep++;
            if (helpList.Count == 0)
            {
                return;
            }
            else
            {
                foreach (var btn in helpList)
                {
                    if (btn.helperID == curStep)
                    {
                        btn.ShowTip(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 重置首次使用助手
    /// </summary>
    public void ResetUserHelper()
    {
        if (PlayerPrefs.HasKey("FirstUse"))
        {
            PlayerPrefs.DeleteKey("FirstUse");
        }
        showHelper = true;
    }

    public void ShowHelper(bool show)
    {
        showHelper = show;
    }

	//跳过指引步骤
	public void StepOverHelp()
	{
		UserHelperBtn byeBtn = null;
		foreach (var btn in helpList)
		{
			if (btn.helperID == curStep)
			{
				byeBtn = btn;
				btn.ShowTip(false);
			}
		}
		// Keeps only the current step's button, so a later NextStep from it empties the list and
		// finishes the guide.
		helpList = new List<UserHelperBtn>();
		if (byeBtn != null)
			helpList.Add(byeBtn);
		PlayerPrefs.SetInt("FirstUse", totalSteps);
		showHelper = false;
	}
}
