/*
 * Handles a button press: the target name "quit" or "exit", in any letter case, quits the
 * application. Any other name switches scene, either directly or through the loading scene via
 * LoadSceneCtrl.
 */
using UnityEngine;

/* OnClick 通过Unity切换场景 */
public class ButtonLoadScene : MonoBehaviour 
{
    //加载方式
    public enum LoadType 
    { 
        NoLoadingScene,
        LoadingScene
    } 
    public LoadType loadType;
    //目标场景名称
    public string SceneName = string.Empty;

    void Start () 
    {
    }

    //按下按钮
    public void OnClick() 
    {
        // Lower-casing first means "Quit" or "EXIT" also quit, and the return keeps a scene of
        // that name from being loaded.
        if (SceneName.ToLower().Equals("quit") || SceneName.ToLower().Equals("exit"))
        {
            Application.Quit();
            return;
        }
        if (loadType == LoadType.NoLoadingScene)
        {
            Application.LoadLevel(SceneName);
        }
        else
        {
            LoadSceneCtrl.LoadSceneWithLoading(SceneName);
        }
    }

}
