using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Bridge to an Android Java helper object, created on demand and kept across scene loads.
/// </summary>
public class CustomAPPClass : MonoBehaviour {
	
	private static CustomAPPClass _instance;
	private static AndroidJavaObject javaObj;

    static string logs = "AppClass\n";
    /// <summary>
    /// Get a AppClass singleton class
    /// </summary>
    /// <returns></returns>
    public static CustomAPPClass GetInstance()
    {
        // Creates the host GameObject on first request. Its Awake then makes it persistent and
        // schedules the Java setup.
        if (_instance == null)
        {
            GameObject saveObj = new GameObject("CustomAPPClass", typeof(CustomAPPClass));
            _instance = saveObj.GetComponent<CustomAPPClass>();
        }
        return _instance;
    }

    /// <summary>
    /// get java class[defined by defined by oneself]
    /// </summary>
    /// <returns></returns>
    private static AndroidJavaObject GetJavaObject()
    {
        // Each marker appended to logs records how far the setup got.
        logs += "1\n";
        // Built once and cached in a static field. The helper receives the current Unity activity
        // as its context before first use.
        if (javaObj == null)
        {
            javaObj = new AndroidJavaObject("com.MyDefinedJar.MyDefinedJar");
            logs += "2\n";
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            logs += "3\n";
            AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            logs += "4\n";
            javaObj.Call("SetContext", new object[] { activity });
            logs += "5\n";
        }
        return javaObj;
    }

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        StartCoroutine(WaitToStartCreate());
    }

    IEnumerator WaitToStartCreate()
    {
        // The Java object is created one second after Awake, unless an app_ method, which goes
        // through GetJavaObject, needs it sooner.
        yield return new WaitForSeconds(1);
        
        GetJavaObject();
    }

    void OnGUI()
    {
    }

    /// <summary>
    /// this is a example for you that how to use java
    /// </summary>
    public string app_getSDPath()
    {
        logs += "6\n";
        // Appends a fixed cache folder to the path returned by the Java getSDPath.
        return GetJavaObject().Call<string>("getSDPath") + "/HGCinema/.cache";
    }

    public void app_getAllFilePath()
    {
        GetJavaObject().Call("getAllFilePath", new object[] { string.Empty });
    }

    public int app_getFilesCount()
    {
        return GetJavaObject().Call<int>("getFilesCount");
    }

    public string[] app_getFilePath(int number)
    {
        return GetJavaObject().Call<string[]>("getFilePath", new object[] { number });
    }

    
    public Texture2D app_getVideoThumbnail(string path, string name, int width, int height)
    {
        
        // The same bytes fill the texture and are written to app_getSDPath() + name. LoadImage
        // replaces the 1x1 placeholder size.
        byte[] data = GetJavaObject().Call<byte[]>("getVideoThumbnail", new object[] { path, width, height });
        Texture2D texture = new Texture2D(1, 1);
        texture.LoadImage(data);
        File.WriteAllBytes(app_getSDPath() + name, data);
        return texture;
    }

    public int app_getMaxVolume()
    {
        return GetJavaObject().Call<int>("GetMaxVolume");
    }

    public float app_getCurrentVolume()
    {
        // Volume levels come back as int and are only converted to float.
        return GetJavaObject().Call<int>("GetCurrentVolume");
    }


    /// <summary>
    /// Set the volume:
    /// add:true    volume+1
    /// add:false   volume-1
    /// </summary>
    /// <param name="add"></param>
    /// <returns></returns>
    public float app_addVolume(bool add)
    {
        // SetVolume steps one level up or down. The returned int is converted to float.
        return GetJavaObject().Call<int>("SetVolume", new object[] { add });
    }
}
