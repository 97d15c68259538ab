/*
 * Drives a MediaPlayerCtrl from UI controls: Play(string) loads a local or web file and picks 2D
 * or 3D mode from its file name, Play, Pause, Stop and GoFast control playback, and volume goes
 * through CustomAPPClass. Each control call also swaps the play and pause buttons and sets
 * isPlaying. While isPlaying is set, FixedUpdate polls the player for its state, duration and
 * position and writes them to the loading indicator, progress slider and time label. Start hooks
 * Stop to the player's end event.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MyPlayerCtrl : MonoBehaviour {
	
	public MediaPlayerCtrl m_pcMediaPlayerCtrl;	//声明MediaPlayerCtrl对象，核心控制对象
	public GameObject m_PlayerRoot;				//播放器整体

	public Slider volumnSlider;				//声明操作Slider对象，操作声音大小
	public Slider playProgress;				//播放进度条
	public GameObject playBtn,pauseBtn;		//播放暂停按钮
	public GameObject d3dBtn,d2dBtn;		//2d 3d 按钮
	public Text progressLabel;				//播放进度文本

	public GameObject movieLoading;

	void Start () {
		m_pcMediaPlayerCtrl.OnEnd+=VideoEnd;
	}

	private void VideoEnd(){
		Stop ();
	}
    private string mediaLenTime = string.Empty; //保存媒体文件的总时间长度
    private float mediaLength = 0;
	private string test = string.Empty;
    /// <summary>
    /// Set by Play(string) so FixedUpdate keeps asking for the duration until the player reports a
    /// usable one.
    /// </summary>
    private bool getthetime = false;
	private bool isPlaying = false;

	private int nTitle1=0;


	private string m_FilePath;
	public IEnumerator Play(string filePath)
	{
		// The lowercase copy is only used for checks, so "HTTP..." also counts as a web path,
		// while the path passed to Load keeps its case.
		string tempPath = filePath.ToLower();
		if(!tempPath.StartsWith("http")){
			filePath = "file://"+filePath;
		}
		
		// Cut to the part from the last "/" on, so only the file name decides the mode:
		// "/videos/3d/a.mp4" becomes "/a.mp4" and plays as 2D.
		if(tempPath.Contains("/")){
			tempPath = tempPath.Substring(tempPath.LastIndexOf("/"));
		}

		if(tempPath.Contains("3d") || tempPath.Contains("4d") || tempPath.Contains("5d")){
			Set3D(true);
		}else{
			Set3D(false);
		}

		// A visible player still holds a file, so it is unloaded and given one second before the
		// new load.
		if (m_PlayerRoot.activeSelf)
		{
			nTitle1 = 1;
			m_pcMediaPlayerCtrl.UnLoad();
            yield return new WaitForSeconds(1f);
		}
		
		isPlaying = true;
		
		m_pcMediaPlayerCtrl.SetDark(false);
		playBtn.SetActive(false);
		pauseBtn.SetActive(true);
		m_FilePath = filePath;
		
		//加载电影文件
		
		m_pcMediaPlayerCtrl.Load(filePath);
		
		float maxSound = CustomAPPClass.GetInstance().app_getMaxVolume ();//获取最大音量值
		float curSound = CustomAPPClass.GetInstance().app_getCurrentVolume ();//获取当前音量值
		
		volumnSlider.maxValue = maxSound;				//设置Slider最大值
		volumnSlider.value = curSound;					//设置Slider当前值
		
		// Reset so FixedUpdate fetches the new file's duration instead of keeping the previous
		// one.
		mediaLength = 0;	//初始化总时间长度
		getthetime = true;
		
		
		
	}

	public void SetCurretnVolume(){
		float curSound = CustomAPPClass.GetInstance().app_getCurrentVolume ();//获取当前音量值
		
		volumnSlider.value = curSound;
	}

	private string GetStringTime(float len){
		// Input is in milliseconds. Example: 3725000 becomes 3725 s, h = 1, m = floor(62.08 - 60)
		// = 2, s = 5, giving "1:02:05"; hours are not zero-padded.
		len = len / 1000;
		int h = Mathf.FloorToInt(len / 3600 );
		int m = Mathf.FloorToInt(len / 60 - h * 60);
		int s = (int)(len % 60);
		string stringTime = string.Empty;
		
		if (h < 0)
		{
			h =0 ;
		}
		if (m < 0)
		{
			
			m = 0;
		}
		if (s < 0)
		{
			s = 0;
		}
		
		stringTime = h.ToString () + ":" + m.ToString("00") + ":" + s.ToString("00");
		
		return stringTime;
	}

	
	/// <summary>
	/// Resumes playback. A stopped player is not resumed directly: its file is unloaded, and
	/// WaitToPlay reloads it from m_FilePath after half a second. Does nothing while the player
	/// root is missing or hidden.
	/// </summary>
	public void Play()
	{
		//如果对象不为空，且播放器Root对象激活时（活跃时）
		if (null != m_PlayerRoot && m_PlayerRoot.activeSelf)
		{
			//获取当前播放器中的视频的状态 如果是停止状态
			if (m_pcMediaPlayerCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED)
			{
				//卸载媒体文件
				m_pcMediaPlayerCtrl.UnLoad();
				//协同等待播放
				StartCoroutine(WaitToPlay());
			}
			else
			{
				//开始播放
				m_pcMediaPlayerCtrl.Play();
				m_pcMediaPlayerCtrl.SetDark(false);
				isPlaying = true;
				playBtn.SetActive(false);
				pauseBtn.SetActive(true);
			}
		}
	}
	
	//协同，等待播放
	IEnumerator WaitToPlay()
	{
		yield return new WaitForSeconds (0.5f);
		// Reuses the path saved by Play(string), so that must have run first.
		m_pcMediaPlayerCtrl.Load(m_FilePath);
		m_pcMediaPlayerCtrl.SetDark(false);
		isPlaying = true;
		playBtn.SetActive(false);
		pauseBtn.SetActive(true);
		
	}
	
	//暂停
	public void Pause()
	{
		m_pcMediaPlayerCtrl.Pause();
		isPlaying = false;
		playBtn.SetActive(true);
		pauseBtn.SetActive(false);
	}
	
	//停止
	public void Stop()
	{
		// 设置播放器停止播放
		m_pcMediaPlayerCtrl.Stop();
		// 设置黑色背景
		m_pcMediaPlayerCtrl.SetDark(true);
		playBtn.SetActive(true);
		pauseBtn.SetActive(false);
		isPlaying = false;
	}
	
	//用来对播放器进行测试
	public void playTest()
	{
		string testFilePath = "jar:file://storage/extSdCard/video/20141122_114217.mp4";
		StartCoroutine(Play(testFilePath));
	}
	
	public void SetIs3D(){
		m_pcMediaPlayerCtrl.Set23D();
	}
	
	/// <summary>
	/// Calls Set23D once, and again if that returned false in the 3D branch or true in the 2D
	/// branch; the visible button is the one for the other mode.
	/// </summary>
	private void Set3D(bool d3){
		if (d3){
			d3dBtn.SetActive(false);
			d2dBtn.SetActive(true); 	
			if (!m_pcMediaPlayerCtrl.Set23D()){
				m_pcMediaPlayerCtrl.Set23D();	
				
			}
			
		}else{
			d3dBtn.SetActive(true);
			d2dBtn.SetActive(false);
			if (m_pcMediaPlayerCtrl.Set23D()){
				m_pcMediaPlayerCtrl.Set23D();	
				
			}
		}
	}
	
	public void AddVolume(bool add)
	{
		float temp_Volume = CustomAPPClass.GetInstance().app_addVolume(add);//更改音乐值
		volumnSlider.value = temp_Volume;						//Slider赋值
	}
	
	/// <summary>
	/// Jumps 30000 ms forward or back. With a known duration (not -1), a target below 0 seeks to 0,
	/// a target past the end issues no seek, and any other target is sought; with an unknown
	/// duration the raw target is sent.
	/// </summary>
	public void GoFast(bool fast){
		int currentPos = m_pcMediaPlayerCtrl.GetSeekPosition();
		if (fast){
			currentPos += 30000;
		}else{
			currentPos -= 30000;
		}
		
		int curLength = m_pcMediaPlayerCtrl.GetDuration();
		if (curLength != -1){
			if (currentPos<0){
				currentPos = 0;
				m_pcMediaPlayerCtrl.SeekTo(currentPos);
			}else if (currentPos > m_pcMediaPlayerCtrl.GetDuration()) {
				currentPos -= 30000;
			}else{
				m_pcMediaPlayerCtrl.SeekTo(currentPos);
			}
		}else{
			m_pcMediaPlayerCtrl.SeekTo(currentPos);
		}
	}
	
	void FixedUpdate()
	{
		if (isPlaying)
		{
			// The loading indicator shows during buffering or error, and SetActive is only called
			// when its state has to change.
			if (m_pcMediaPlayerCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.BUFFERING || m_pcMediaPlayerCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR) {
				if(movieLoading.activeInHierarchy == false){
					movieLoading.SetActive(true);
				}
			}else{
				if(movieLoading.activeInHierarchy){
					movieLoading.SetActive(false);
				}
			}
			if (getthetime){
				// GetDuration may report less than 1 before the file is ready, so it is polled
				// each tick; the tick after a valid value clears getthetime.
				if (mediaLength < 1){
					mediaLength = m_pcMediaPlayerCtrl.GetDuration();	//如果是第一次则获得媒体文件总播放时长
					mediaLenTime = GetStringTime(mediaLength);//时间布局
				}else{
					getthetime = false;
				}
			}
			int currentPos = m_pcMediaPlayerCtrl.GetSeekPosition();//获取媒体文件的当前播放进度
			
			//不被触控 判断获取媒体文件的总进度不为0
			if (Input.touchCount == 0 && mediaLength != 0){
				playProgress.value = currentPos / mediaLength;
			}
			
			
			progressLabel.text = GetStringTime(currentPos) + " / " + mediaLenTime;
		}
	}

	void OnGUI(){

	}
	public void SeekToPosition(){

		m_pcMediaPlayerCtrl.SeekTo((int)(mediaLength * playProgress.value));

	}

}
