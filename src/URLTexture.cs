/*
 * Loads a texture from a URL through DataSource and shows it on this object's RawImage, resized to
 * fit 210×280, or else on its Renderer's material. SetTextureURL starts a load only when the value
 * changes and the game is playing. Awake does this for a TextureURL set in the Inspector, and
 * Refresh reloads the current URL.
 */
using UnityEngine;
using UnityEngine.UI;

public class URLTexture : MonoBehaviour {


    private string _texURL;
    public string TextureURL = string.Empty;

    private string texURL
    {
        get
        {
            return _texURL;
        }

        set
        {
            if (_texURL != value)
            {
                _texURL = value;
                if (Application.isPlaying)
                    Refresh();
            }
        }
    }

    public void SetTextureURL(string url)
    {
        texURL = url;
    }

    public void Refresh()
    {
        StopAllCoroutines();
        GetTextureFromURL();
    }

    void Awake()
    {
        if (!string.IsNullOrEmpty(TextureURL))
        {
            SetTextureURL(TextureURL);
        }
    }

    void GetTextureFromURL()
    {
        if (string.IsNullOrEmpty(texURL))
            return;
        DataSource.GetInstance().GetTexture(texURL, delegate(Texture tex)
        {
            SetTexture(tex);
        });
    }

    void SetTexture(Texture tex)
    {
        if (GetComponent<RawImage>() != null)
        {
            GetComponent<RawImage>().texture = tex;
            // Fits the image inside 210 by 280 while keeping its aspect: a 420×280 texture gives
            // 420/210=2 > 280/280=1, so the width is 210 and the height is 210/420×280 = 140.
            Vector2 resizeImage = NormalizeImageTo(tex, 210, 280);
            GetComponent<RawImage>().rectTransform.sizeDelta = resizeImage;
        }
        else if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().material.mainTexture = tex;
        }
    }

    Vector2 NormalizeImageTo(Texture tex, float width, float height)
    {
        Vector2 fileSize = new Vector2(width, height);
        // A box under 0.1 on either side yields a zero size; a null texture keeps the box size
        // unchanged.
        if (width < 0.1f || height < 0.1f)
        {
            fileSize = new Vector2(0, 0);
        }
        else if (tex != null)
        {
            if (tex.width / width > tex.height / height)
            {
                float h = width / tex.width * tex.height;
                fileSize = new Vector2(width, h);
            }
            else
            {
                float w = height / tex.height * tex.width;
                fileSize = new Vector2(w, height);
            }
        }
        return fileSize;
    }
}
