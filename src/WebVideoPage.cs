/*
 * Uses the same five-slot paging as the local list, but the entries come from a text file
 * downloaded through DataSource, and slot images load from URLs through URLTexture. Until the
 * download callback runs, videoList is empty, fileCount is 0 and no page is drawn. The callback
 * parses the lines, sets fileCount and shows page 0. After that, goBack, goForward and getFileSets
 * work on the in-memory list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WebVideoPage : MonoBehaviour {

	public Text[] m_listVideoName;
	public Text[] m_listVideoPath;
	public RawImage[] m_listVideoMeshRender;
	
	public GameObject pageUpBtn;
	public GameObject pageDownBtn;

	private int fileCount;
	private  int index = 0;
	
	List<VideoFileStruct> files;
	
	private  static string logs = "\n";
	
	private List<VideoFileStruct> videoList = new List<VideoFileStruct>();


	
	void Awake()
	{
		DataSource.GetInstance ().GetText (CusURL._URLPre+CusURL._VideoList, (string text) =>{

			System.IO.MemoryStream stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(text));
			System.IO.StreamReader reader = new System.IO.StreamReader(stream); //实例化一个StreamReader。

			while (!reader.EndOfStream) { //执行读取操作,将每行添加到lists当中。

				string s = reader.ReadLine();
				// Each line is "name$$$path$$$image". Empty fields are dropped, so "a$$$$$$c"
				// yields two fields and is skipped; fields past the third are ignored.
				string[] fields = s.Split(new string[1]{"$$$"},System.StringSplitOptions.RemoveEmptyEntries);
				if (fields.Length < 3){
					continue;
				}
				VideoFileStruct vfs = new VideoFileStruct();
				vfs.videoName = fields[0];
				vfs.videoPath = fields[1];
				vfs.videoImagePath=fields[2];
				videoList.Add(vfs);
			}
			reader.Close();
			stream.Close();
			// fileCount is set only after parsing, so the paging math sees the whole list.
			fileCount = videoList.Count;
			Debug.Log(fileCount);
			getFirstVideoFiles();
		});

	}
	
	public void goBack(){
		if (index>0){
			index--;
			getPageFiles();
			if (index==0){
				pageUpBtn.SetActive(false);
			}
			pageDownBtn.SetActive(true);
		}
	}
	
	public void goForward(){
		int maxPage = fileCount/pagecount;
		if (fileCount%pagecount != 0){
			maxPage ++;
		}
		if (index < maxPage){
			index++;
			getPageFiles();
			if (index>=(maxPage-1)){
				pageDownBtn.SetActive(false);
			}
			pageUpBtn.SetActive(true);
		}
	}
	private int pagecount = 5;
	
	private   void getFirstVideoFiles(){
		pageUpBtn.SetActive(false);
		
		if (fileCount>pagecount){
			pageDownBtn.SetActive(true);
		}else{
			pageDownBtn.SetActive(false);
		}
		getPageFiles();
	}
	
	private void getPageFiles(){
		
		files = getFileSets (pagecount,index);
		for (int i = 0; i < pagecount; i++){
			if (files.Count>i){
				VideoFileStruct vfs = files[i];
				m_listVideoName[i].text = vfs.videoName;
				m_listVideoPath[i].text = vfs.videoPath;
				
				(m_listVideoPath[i].transform.parent).GetComponent<Button>().interactable = true;
				(m_listVideoPath[i].transform.parent).GetComponent<Collider>().enabled = true;
				// A slot's URLTexture is added once and reused on later pages.
				URLTexture temptex = m_listVideoMeshRender[i].gameObject.GetComponent<URLTexture>();

				if (temptex == null){
					temptex = m_listVideoMeshRender[i].gameObject.AddComponent<URLTexture>();
				}
				temptex.SetTextureURL(vfs.videoImagePath);
			}else{
				(m_listVideoPath[i].transform.parent).GetComponent<Button>().interactable = false;
				(m_listVideoPath[i].transform.parent).GetComponent<Collider>().enabled = false;

			}

		}
	}

	public List<VideoFileStruct> getFileSets (int pageCount,int index){
		
		List<VideoFileStruct> list = new List<VideoFileStruct>();
		
		if (pageCount > fileCount) {
			for (int i = 0; i < fileCount; i++){
				VideoFileStruct vfs = videoList[i];
				list.Add(vfs);
			}
		}else{
			// Same clamp as the local list: 7 items at index 1 give start 5, which moves to 2, so
			// entries 2 to 6 fill the page.
			int currentStart = pageCount*index;
			if (currentStart+pageCount > fileCount){
				currentStart = fileCount - pageCount;
				if (currentStart<0){
					currentStart=0;
				}
			}
			for (int i = 0; i < pageCount; i++){
				VideoFileStruct vfs = videoList[currentStart+i];
				list.Add(vfs);
			}
		}
		return list;
	}
	
	void OnGUI(){
		GUILayout.Label(logs);
	}
	

}
