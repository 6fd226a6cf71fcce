/*
 * Shows an image on the UI Image of the same GameObject, loaded either from a local file or from a
 * URL. A URL's image is cached on disk under Utils.ImagePath(), named by the MD5 of the URL, so a
 * later call with the same URL reads that file and does not download again. Each call stops the
 * previous load before it starts its own coroutine.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class UIAsyncImageDownload : MonoBehaviour
{
    private string m_TextureName;
    Texture2D m_Texture2D;
    // The load under way; a newer image stops it, so it cannot show or cache its image in place of
    // the newer one.
    Coroutine m_Loading;

    public void SetImage(string filename)
    {
        if (m_Loading != null)
        {
            StopCoroutine(m_Loading);
        }
        // A 1x1 placeholder, which the loaded texture replaces once a load succeeds.
        m_Texture2D = new Texture2D(1, 1);
        m_TextureName = filename;
        m_Loading = StartCoroutine(LoadLocalImage());
    }

    public void SetAsyncImage(string url)
    {
        if (m_Loading != null)
        {
            StopCoroutine(m_Loading);
        }
        m_Texture2D = new Texture2D(1, 1);
        m_TextureName = Utils.ImagePath() + Utils.md5(url);
        // Only the cache file's existence picks the path; its age and content are not checked.
        if (File.Exists(m_TextureName))
        {
            m_Loading = StartCoroutine(LoadLocalImage());
        }
        else
        {
            m_Loading = StartCoroutine(DownloadImage(url));
        }
    }

    IEnumerator DownloadImage(string url)
    {
        LogUtil.GetInstance().WriteGame(string.Format("[DownLoading]:{0}", url));
        WWW www = new WWW(url);
        yield return www;
        // On error the URL is logged, and the shown image and the cache stay unchanged.
        if (www.error != null)
        {
            LogUtil.GetInstance().WriteGame(string.Format("[DownLoading Error]:{0}", url));
            yield break;
        }
        m_Texture2D = www.texture;
        // The sprite spans the whole texture, with its pivot at the bottom-left corner (0,0).
        Sprite tempSprite = Sprite.Create(m_Texture2D, new Rect(0, 0, m_Texture2D.width, m_Texture2D.height), new Vector2(0, 0));
        gameObject.GetComponent<UnityEngine.UI.Image>().sprite = tempSprite;

        yield return new WaitForEndOfFrame();
        // The downloaded texture is saved as JPG whatever its source format, under the name chosen
        // in SetAsyncImage.
        byte[] jpgData = m_Texture2D.EncodeToJPG();
        if (!Directory.Exists(Utils.ImagePath()))
        {
            Directory.CreateDirectory(Utils.ImagePath());
        }
        File.WriteAllBytes(m_TextureName, jpgData);
        yield return null;
    }

    /// <summary>
    /// 加载本地图片
    /// </summary>
    private IEnumerator LoadLocalImage()
    {
        LogUtil.GetInstance().WriteGame(string.Format("[LoadLocalImage]:{0}", m_TextureName));
        // The path gets the Utils.platformPathHead() prefix before WWW opens it, and the using
        // block disposes the request after the sprite is set.
        using (WWW www = new WWW(Utils.platformPathHead() + m_TextureName))
        {
            // A local file loads asynchronously too; its texture is ready once the request is done.
            yield return www;
            if (www.error == null)
            {
                m_Texture2D = www.texture;
                Sprite tempSprite = Sprite.Create(m_Texture2D, new Rect(0, 0, m_Texture2D.width, m_Texture2D.height), new Vector2(0, 0));
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = tempSprite;
            }
            else
            {
                LogUtil.GetInstance().WriteGame(string.Format("[LoadLocalImage Error]:{0}", m_TextureName));
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
            
    }
}
