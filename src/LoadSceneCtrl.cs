/*
 * Drives the loading screen. LoadSceneWithLoading stores the target name in a static field and
 * opens the "LoadScene" scene. Its controller then shows a picture and plays a sound named after
 * the target, and each frame it mirrors DynamicLoadScene's progress into a slider and percentage
 * text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// 加载完成后切换场景
public class LoadSceneCtrl : MonoBehaviour
{
    public Slider progressBar;
    public static string LoadSceneName = string.Empty;

    DynamicLoadScene dynLoad;
    public Text continueLabel;
    public Text progressLabel;
    //需要显示的图片
    public Texture[] sceneTexes;
    public RawImage movieShow;
    public static void LoadSceneWithLoading(string sceneName)
    {
        LoadSceneName = sceneName;
        Application.LoadLevel("LoadScene");
    }

    void Start()
    {
        dynLoad = GetComponent<DynamicLoadScene>();
        foreach (Texture tex in sceneTexes)
        {
            // Every texture named like the target scene is applied, so the last match in the array
            // wins.
            if (tex.name == LoadSceneName)
            {
                movieShow.texture = tex;
                movieShow.color = Color.white;
            }
        }
        StartCoroutine(PlaySound());
    }
    /// <summary>
    /// 避免UI初始化问题
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlaySound()
    {
        // Waits until the end of the first frame, so the sound starts after the UI has set up.
        yield return new WaitForEndOfFrame();
        GlobalSoundPlayer.PlaySound(LoadSceneName);
    }
	public static bool IsLoadingScene;

    void Update()
    {
        progressBar.value = dynLoad.GetProgress();
        float progress = progressBar.value * 100;
        // E.g. a value of 0.9 shows "90%".
        progressLabel.text = progress.ToString("00") + "%";

        //加载完成时显示继续提示,隐藏进度文本
        if (progressBar.value >= 0.998f)
        {
            // This is reached once GetProgress returns 1 after the background load has finished.
            continueLabel.gameObject.SetActive(true);
            progressLabel.gameObject.SetActive(false);
        }
    }
}
