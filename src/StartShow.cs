/*
 * Counts down on two text labels when the object starts, then deactivates it; while the user
 * helper is showing, each step lasts two seconds instead of one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StartShow : MonoBehaviour {

	public Text leftText;
	public Text rightText; 
	IEnumerator Start(){
		int number = 5;
		int size = 1;
		if (UserHelper.GetInstance().showHelper){
			size = 2;
		}
		// Tween length matches the step wait, so each scale pulse fills one step.
		leftText.GetComponent<TweenScale>().duration = 1 * size;
		rightText.GetComponent<TweenScale>().duration = 1 * size;
		// Runs six steps: number enters at 5, and the loop ends once it drops below 0.
		while (number >= 0) {
			yield return new WaitForSeconds(1 * size);
			number--;
			leftText.text = number.ToString ();
			rightText.text = number.ToString ();
			leftText.GetComponent<TweenScale>().PlayForward();
			rightText.GetComponent<TweenScale>().PlayForward();
		}
		gameObject.SetActive (false);
	}
}
