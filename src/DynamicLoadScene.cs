/*
 * Loads the scene named in LoadSceneCtrl.LoadSceneName in the background and holds back activation
 * so progress can be shown. It activates the scene eight seconds after EnterScene is called. The
 * shared static IsLoadingScene is set in Start and cleared just before activation, so another
 * instance started meanwhile does nothing.
 */
using System.Collections;
using UnityEngine;

/// 异步加载场景 
public class DynamicLoadScene : MonoBehaviour
{
	private string SceneName;
	private AsyncOperation mAsyncOper = null; 

	private bool loadComplete = false;

	public float GetProgress()
	{
		// Reports 1 once the wait loop has ended, because progress stops at 0.9 while activation
		// is held back.
		return loadComplete? 1 : mAsyncOper.progress;
	}

	//异步加载核心部分
    void Start()
    {
		if (LoadSceneCtrl.IsLoadingScene)
		{
			return;
		}
		LoadSceneCtrl.IsLoadingScene = true;

		//读取目标场景名称
		SceneName = LoadSceneCtrl.LoadSceneName;
        //启动异步加载协程
        StartCoroutine(LoadScene());
    }

    //核心部分：异步加载
    IEnumerator LoadScene()
    {
        mAsyncOper = Application.LoadLevelAsync(SceneName);
		mAsyncOper.allowSceneActivation = false;

		//禁止场景激活时 progress 停在0.9
		while (!mAsyncOper.isDone && mAsyncOper.progress < 0.9f)
        {
            yield return null;
        }

		loadComplete = true;
    }
	
	public void EnterScene()
	{
		StartCoroutine(WaitForPlay());
	}
	
	private IEnumerator WaitForPlay()
	{
		yield return new WaitForSeconds(8);
		LoadSceneCtrl.IsLoadingScene = false;
		//改变isDone值,允许场景开始显示
		mAsyncOper.allowSceneActivation = true;
	}
}
