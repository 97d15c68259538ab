/*
 * Lazily creates a single DataSource on a new GameObject and uses it to run WWWObject loading
 * coroutines. Each loaded texture or text is passed to the caller's callback.
 */
using UnityEngine;

public class DataSource : MonoBehaviour {

    private static DataSource instance;

    public static DataSource GetInstance()
    {
        if (instance == null)
        {
            GameObject gm = new GameObject("DataSource");
            instance = gm.AddComponent<DataSource>();
        }
        return instance;
    }

    public void GetTexture(string url, System.Action<Texture>at)
    {
        StartCoroutine(WWWObject.LoadTexture(url, delegate(Texture tex)
        {
            at(tex);
        }));
    }

    public void GetText(string url, System.Action<string> at)
    {
        StartCoroutine(WWWObject.LoadText(url, delegate(string str)
        {
            at(str);
        }));
    }
}
