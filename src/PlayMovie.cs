/*
 * Button handlers: playMovie passes the path in m_pcVideoPath to MyPlayerCtrl.Play and runs that
 * coroutine on this object; set23D flips a local flag and its 3D/2D label without touching the
 * player.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayMovie : MonoBehaviour {

	// 播放器总控制脚本
	public MyPlayerCtrl m_pcMyPlayerCtrl;

	// 路径Text
	public Text m_pcVideoPath;
	private bool is3D = false;
	
	public Text m_is3D;
	private int nTitle1 = 0;
	void Start () {
		
		
	}
	
	public void playMovie(){
		nTitle1 = 1;
		if (m_pcVideoPath.text != null){
			nTitle1 = 2;
			StartCoroutine(m_pcMyPlayerCtrl.Play (m_pcVideoPath.text));

			nTitle1 = 3;
		}
		
	}
	
	#region btn
	
	public void set23D(){
		is3D = !is3D;
		if (is3D){
			m_is3D.text = "3D";
		}else{
			m_is3D.text = "2D";
		}
	}
	
	#endregion
}
