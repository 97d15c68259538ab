/*
 * Button target that skips the rest of the first-use guide through UserHelper.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserHelperStep : MonoBehaviour
{
	public void StepOverHelp()
	{
		UserHelper.GetInstance().StepOverHelp();
	}
}
