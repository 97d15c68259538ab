/*
 * Maps a 0–1 slider value to an image fill that shrinks near either end: 0 gives 0.5 filled from
 * origin 1, 0.15 up to 0.85 gives full, and 1 gives 0.5 from origin 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderControlImage : MonoBehaviour {
	public Image controlImage;

	public void ChangeAmount(float sv){
		if (sv<0.15f){
			controlImage.fillOrigin = 1;
			controlImage.fillAmount =(sv+0.15f)/0.3f;
		}else if (sv>0.85f){
			controlImage.fillOrigin = 0;
			controlImage.fillAmount =(-sv+1.15f)/0.3f;
		}else{
			controlImage.fillAmount = 1;
		}
	}
}
