/*
 * Static coroutine helpers that fetch a URL through Unity's WWW, wait by yielding it, then pass
 * the result to a callback or throw on error. Each method must be run as a coroutine, for example
 * with StartCoroutine, or the request never completes. Only textures are cached across calls, in a
 * shared pool keyed by the URL stored as each texture's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
public class WWWObject
{

    /// <summary>
    /// Created lazily on the first LoadTexture call and never cleared here, so every distinct
    /// texture URL stays referenced.
    /// </summary>
    private static List<Texture> texturePool;


    public static IEnumerator LoadTexture(string url, System.Action<Texture> cb)
    {
        bool has = false;
        if (texturePool == null) {
            texturePool = new List<Texture> ();
        }

        // On a name match, the cached texture is delivered without a download. Two calls for the
        // same URL made before the first finishes both miss and both download.
        foreach (Texture t in texturePool)
        {
            if (t.name == url) {
                has = true;
                cb.Invoke(t);
                break;
            }
        }

        if (!has) {

            using (WWW www = new WWW (url))
            {
                yield return www;
                if (string.IsNullOrEmpty (www.error)) {
                    Texture tex = www.texture;
                    // Naming the texture after its URL is what lets the pool lookup above match it
                    // later.
                    tex.name = url;
                    texturePool.Add (tex);
                    cb.Invoke (tex);
                } else {
                    // The exception ends the coroutine, and the callback is never invoked for a
                    // failed request.
                    throw new System.Exception ("<color=red>URL Error:</color>" + url);
                }
            }
        }
    }
    public static IEnumerator LoadTextWithEncode(string url,System.Text.Encoding code, System.Action<string> st)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                string text = code.GetString(www.bytes);
                st.Invoke(text);
            }
            else {
                throw new System.Exception("<color=red>URL Error:</color>"+url);
            }
        }
    }

    public static IEnumerator LoadText(string url, System.Action<string> st)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                st.Invoke(www.text);
            }
            else
            {
                // Unlike the texture and encoded-text loaders, this message includes the WWW error
                // text.
                throw new System.Exception("<color=red>URL Error:</color>" + url + ";"+ www.error);
            }
        }
    }

    public static IEnumerator CommitForm(string url,WWWForm form ,System.Action<string> st)
    {
        // Passing a form makes this request a POST.
        using (WWW www = new WWW(url,form))
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                st.Invoke(www.text);
            }
            else {
                throw new System.Exception("<color=red>URL Error:</color>" + url+", "+ www.error);
            }
        }
    }

    public static IEnumerator LoadAudioClip(string url, System.Action<AudioClip> cb)
    {
       
        using (WWW www = new WWW(url))
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                cb.Invoke(www.audioClip);
            }
            else {
                throw new System.Exception("<color=red>URL Error:</color>" + url);
            }
        }
    }
}
