/*
 * Shows local videos five per page in fixed slots. Awake starts getFirstVideoFiles, which waits
 * for VideoFiles to scan, sets the page buttons and fills page 0; goBack and goForward move index
 * and refill. getPageFiles writes names and paths into the slots and enables or disables each
 * slot's parent Button and Collider. It then loads thumbnails one after another, each destroying
 * the texture from the previous page.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class VideoPage : MonoBehaviour {
	
	public VideoFiles m_pcVideoFiles;
	public Text[] m_listVideoName;
	public Text[] m_listVideoPath;
	public RawImage[] m_listVideoMeshRender;
	
	public GameObject pageUpBtn;
	public GameObject pageDownBtn;
	
	
	private  int index = 0;
	
	
	List<VideoFileStruct> files;
	
	private  static string logs = "\n";
	
	
	void Awake()
	{
		StartCoroutine(getFirstVideoFiles());
	}
	
	public void goBack(){
		if (index>0){
			index--;
			StartCoroutine(getPageFiles());
			if (index==0){
				pageUpBtn.SetActive(false);
			}
			pageDownBtn.SetActive(true);
		}
	}
	
	public void goForward(){
		// Page count rounded up: 12 files make 2 full pages plus a remainder, so 3 pages, and the
		// down button hides once index reaches 2.
		int maxPage = m_pcVideoFiles.fileCount/pagecount;
		if (m_pcVideoFiles.fileCount%pagecount != 0){
			maxPage ++;
		}
		if (index < maxPage){
			index++;
			StartCoroutine(getPageFiles());
			if (index>=(maxPage-1)){
				pageDownBtn.SetActive(false);
			}
			pageUpBtn.SetActive(true);
		}
	}
	/// <summary>
	/// The slot arrays need at least this many entries.
	/// </summary>
	private int pagecount = 5;
	
	private   IEnumerator getFirstVideoFiles(){
		yield return StartCoroutine(m_pcVideoFiles.getVideoFiles());
		pageUpBtn.SetActive(false);
		
		if (m_pcVideoFiles.fileCount>pagecount){
			pageDownBtn.SetActive(true);
		}else{
			pageDownBtn.SetActive(false);
		}
		
		yield return StartCoroutine(getPageFiles());
	}
	
	
	private IEnumerator getPageFiles(){
		
		files = m_pcVideoFiles.getFileSets (pagecount,index);
		for (int i = 0; i < pagecount; i++){
			if (files.Count>i){
				VideoFileStruct vfs = files[i];
				m_listVideoName[i].text = vfs.videoName;
				m_listVideoPath[i].text = vfs.videoPath;

				(m_listVideoPath[i].transform.parent).GetComponent<Button>().interactable = true;
				(m_listVideoPath[i].transform.parent).GetComponent<Collider>().enabled = true;
				// A stored image path is preferred; otherwise the thumbnail is taken from the
				// video itself.
				if(!string.IsNullOrEmpty(vfs.videoImagePath)){
					yield return StartCoroutine(setThumbnail(i,vfs.videoImagePath));
				}else{
					yield return StartCoroutine(setThumbnailNoStore(i,vfs.videoPath));
				}
			}else{
				(m_listVideoPath[i].transform.parent).GetComponent<Button>().interactable = false;
				(m_listVideoPath[i].transform.parent).GetComponent<Collider>().enabled = false;
			}
		}
	}

	void OnGUI(){
		GUILayout.Label(logs);
	}
	private IEnumerator setThumbnail (int i,string filepath){
		Destroy(m_listVideoMeshRender[i].texture);//上一页的缩略图
		m_listVideoMeshRender[i].texture = m_pcVideoFiles.getThumbnail(filepath);
		yield return null;
	}
	
	private IEnumerator setThumbnailNoStore (int i,string filepath){
		Destroy(m_listVideoMeshRender[i].texture);//上一页的缩略图
		m_listVideoMeshRender[i].texture = m_pcVideoFiles.getThumbnailNoStore(filepath);
		yield return null;
	}
	
	private string getLineFeedString(string oldString){
		string newString = oldString;
		return newString;
	}
	
	
}
