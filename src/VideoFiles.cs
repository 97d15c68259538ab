/*
 * Lists local videos through CustomAPPClass and loads their thumbnails. getVideoFiles must finish
 * first: with fixed waits between steps, it stores the SD path used as the thumbnail cache
 * directory, asks the native side to scan files and reads the count into fileCount. getFileSets
 * then reads one page of entries, and getThumbnail or getThumbnailNoStore turn a stored image, a
 * cached image or a freshly made frame into a Texture2D. Progress notes collect in logs, which
 * WriteLog saves in the cache directory.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VideoFiles : MonoBehaviour {
	
	/// <summary>
	/// Stays 0 until getVideoFiles finishes; getFileSets relies on it.
	/// </summary>
	public int fileCount;
	
	private string strRootPath;
	
	private string strSDRootPath;
	
	private string cachePath = string.Empty;

	private string logs = "------------\n";

	void Awake(){
		CustomAPPClass.GetInstance ();
	}
	
	public IEnumerator getVideoFiles(){
		
		yield return new WaitForSeconds(2f);
		logs = logs + "AAAAAAAA\n";

		cachePath = CustomAPPClass.GetInstance().app_getSDPath();
		logs = logs + cachePath + "\n";
		yield return new WaitForSeconds(1f);
		CustomAPPClass.GetInstance().app_getAllFilePath();
		yield return new WaitForSeconds(1f);
		fileCount = CustomAPPClass.GetInstance().app_getFilesCount();
		logs = logs + "FileCount:" + fileCount + "\n";
	}
	
	//通过pagecount参数返回指定的文件数据
	public List<VideoFileStruct> getFileSets (int pageCount,int index){
		logs = logs + "Index:" + index + "\n";
		
		List<VideoFileStruct> list = new List<VideoFileStruct>();
		
		// When one page can hold more than all files, every file is returned.
		if (pageCount > fileCount) {
			for (int i = 0; i < fileCount; i++){
				string []fs = CustomAPPClass.GetInstance().app_getFilePath(i);
				VideoFileStruct vfs = new VideoFileStruct();
				// Each native entry holds name, video path and image path in that order.
				vfs.videoName = fs[0];
				vfs.videoPath = fs[1];
				vfs.videoImagePath = fs[2];
				list.Add(vfs);
			}
		}else{
			// The start moves back so the last page is full: 12 files, 5 per page and index 2 give
			// 10, then 12 - 5 = 7, so entries 7 to 11.
			int currentStart = pageCount*index;
			if (currentStart+pageCount > fileCount){
				currentStart = fileCount - pageCount;
				if (currentStart<0){
					currentStart=0;
				}
			}
			for (int i = 0; i < pageCount; i++){
				string []fs = CustomAPPClass.GetInstance().app_getFilePath(currentStart+i);
				VideoFileStruct vfs = new VideoFileStruct();
				vfs.videoName = fs[0];
				vfs.videoPath = fs[1];
				vfs.videoImagePath = fs[2];
				list.Add(vfs);
			}
		}
		return list;
	}

	public Texture2D getThumbnail(string strVideoPath)
	{

		if(System.IO.File.Exists(strVideoPath))
		{
			// LoadImage replaces the 1x1 size with the image's own size.
			Texture2D t = new Texture2D (1, 1);
			t.LoadImage( System.IO.File.ReadAllBytes(strVideoPath));
			return t;
		}

		return getThumbnailNoStore(strVideoPath);
	
	}

	public Texture2D getThumbnailNoStore(string strVideoPath){
		Texture2D t = new Texture2D (1, 1);
		// Example: "/a/b/movie.mp4" gives folder "/a/b" and cache name "/movie.cache". The path
		// must contain a "/" and a "." after it, or Remove throws. videoFolderPath ends as
		// "/a/b/movie.cache" and is only logged.
		string videoFolderPath = strVideoPath.Remove(strVideoPath.LastIndexOf("/"));
		string cacheName = strVideoPath.Replace (videoFolderPath, string.Empty);
		cacheName = cacheName.Remove (cacheName.LastIndexOf ("."));
		cacheName = cacheName + ".cache";
		videoFolderPath = videoFolderPath + cacheName;
		logs =logs + videoFolderPath + "\n";
		if (!System.IO.Directory.Exists(cachePath))
		{
			System.IO.Directory.CreateDirectory(cachePath);	//如果缓存目录文件不存在 则创建
		}
		if (System.IO.File.Exists(cachePath+cacheName)){
			t.LoadImage(System.IO.File.ReadAllBytes(cachePath+cacheName));
		}else{
			// Without a cached file, the native side builds a 512x288 thumbnail and gets the cache
			// name with the request.
			t = CustomAPPClass.GetInstance().app_getVideoThumbnail(strVideoPath,cacheName,512,288);
		}
		
		return t;
	}
	

	void OnGUI(){
	}
	
	private void WriteLog(){
		
		if (!System.IO.Directory.Exists(cachePath))
		{
			System.IO.Directory.CreateDirectory(cachePath);	//如果缓存目录文件不存在 则创建
		}
		System.IO.File.WriteAllText(cachePath+"/log.txt",logs);
	}

}
