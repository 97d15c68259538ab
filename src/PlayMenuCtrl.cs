/*
 * Shows the menu with its tween and hides it hideTime seconds after Hide, unless the user helper
 * is showing. StopAllCoroutines in ShowList and Hide cancels any pending hide, so each call
 * restarts the timer.
 */
using UnityEngine;
using System.Collections;

public class PlayMenuCtrl : MonoBehaviour {
	
	public float hideTime = 8f;
	
	public void ShowList()
	{
		StopAllCoroutines ();
		gameObject.SetActive (true);
		GetComponent<UITweener>().PlayForward();
	}
	public void Hide(){
		StopAllCoroutines ();
		StartCoroutine(WaitToHide());
	}
	
	IEnumerator WaitToHide(){
		
		yield return new WaitForSeconds(hideTime);
		if (!UserHelper.GetInstance().showHelper){
			GetComponent<UITweener>().PlayReverse();
			
			// Waits for the reverse tween before deactivating.
			yield return new WaitForSeconds(1f);
			gameObject.SetActive (false);
		}
	}
}
