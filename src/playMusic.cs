/*
 * Button handlers for one AudioSource: click toggles between play and stop, and only click checks
 * for a missing source.
 */
using UnityEngine;

public class playMusic : MonoBehaviour {
	public AudioSource pcAudioSource;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void play(){
		pcAudioSource.Play ();
	}

	public void stop(){
		pcAudioSource.Stop ();
	}

	public void click(){
		if (pcAudioSource !=null){

			if (pcAudioSource.isPlaying){
				pcAudioSource.Stop();
			}else{
				pcAudioSource.Play();
			}
		}
	}
}
