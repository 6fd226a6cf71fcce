/*
 * Records speech through an Android Java plugin into a file under the persistent data path, zips
 * the file and passes the zip to the game manager's upload. It also plays voice clips fetched by
 * URL: each download is a zip whose PCM data becomes an AudioClip, cached per URL and played for a
 * given number of seconds while Lua is told when the voice starts and stops. Set must run first,
 * because recording, reading and zipping all use the paths it fills in. Two status fields keep one
 * upload and one playback running at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

// 语音管理
public class VoiceManager : MonoBehaviour
{
    /// <summary>
    /// UpLoad starts only from Idle; UpLoadAsync moves through Reading, Compressing and Uploading,
    /// and each of its paths ends back at Idle.
    /// </summary>
    protected enum UploadStatus
    {
        None = 0,

        Idle = 1,

        Reading = 2,

        Compressing = 3,

        Uploading = 4
    }

    /// <summary>
    /// Play treats any value other than Idle as busy and stops the current voice first.
    /// </summary>
    protected enum PlayStatus
    {
        None = 0,

        Idle = 1,

        Loading = 2,

        Playing = 3,
    }

    protected UploadStatus m_UploadStatus = UploadStatus.Idle;

    protected PlayStatus m_PlayStatus = PlayStatus.Idle;

    protected string m_FullPath;

    protected string m_SaveName;
    
    protected string m_ZipPath;

    protected AudioSource m_AudioSource;

    protected Coroutine m_Coroutine;

    // java调用类
    private AndroidJavaClass m_jo_GhPlus = null;

    /// <summary>
    /// URL of the voice that is loading or playing, or null; Play compares it to tell a repeated
    /// press from a new voice.
    /// </summary>
    protected string m_PlayVoice;

    protected string m_Lan;

    /// <summary>
    /// Decoded clips by URL; a URL is downloaded only once until Clear empties the cache.
    /// </summary>
    protected Dictionary<string, VoiceData> m_Voices = new Dictionary<string, VoiceData>();

    public string FullPath { get { return m_FullPath; } }

    void Start()
    {
        // The AudioSource is created here, so playback needs Start to have run.
        m_AudioSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Creates the Java class handle on first use and reuses it; a failure is logged and returns
    /// false, and later calls try again.
    /// </summary>
    private bool InitJava()
    {
        if (m_jo_GhPlus == null)
        {
            try
            {
                m_jo_GhPlus = new AndroidJavaClass("com.pririrel.ghpluslib.GhPlus");
            }
            catch (Exception e)
            {
                LogUtil.GetInstance().WriteGame("VoiceManager:InitJava Fail:" + e.Message);
                return false;
            }
        }

        if (m_jo_GhPlus == null)
        {
            return false;
        }

        return true;
    }

    public void InitGhplus()
    {
        if (!Application.isEditor)
        {
            if (InitJava())
            {
                m_jo_GhPlus.CallStatic("initApp");
            }
        }
    }
    
    /// <summary>
    /// Sets the lan.
    /// </summary>
    /// <param name="lan">参数：（en=英语 ，de=德语，es=西班牙语，pt=葡萄牙语，ko=韩语，ja=日语，it=意大利语，fr=法语，zh-CN=简体中文，zh-TW=繁体中文）</param>
    /// <param name="saveName">用户保存的voice文件名</param>
    public void Set(string lan, string saveName)
    {
        // The recording, and the zip that uploads it; the zip entry is named by the recording's
        // file name alone.
        m_Lan = lan;
        // For example, saveName "v1" gives m_FullPath persistentDataPath/v1 and m_ZipPath
        // persistentDataPath/v1.zip.
        m_FullPath = Path.Combine(Application.persistentDataPath, saveName);
        m_SaveName = saveName;
        m_ZipPath = m_FullPath + ".zip";
    }

    /// <summary>
    /// 开启录音
    /// </summary>
    public void StartLat()
    {
        // The recorder is the phone's Java plugin; the desktop has none.
        if (Application.platform == RuntimePlatform.Android && InitJava())
        {
            // The plugin gets the language code and the path that ReadFile later reads.
            m_jo_GhPlus.CallStatic("startLat", m_Lan, m_FullPath);
        }
    }

    /// <summary>
    /// 关闭录音
    /// </summary>
    public void StopLat()
    {
        if (Application.platform == RuntimePlatform.Android && InitJava())
        {
            m_jo_GhPlus.CallStatic("stopLat");
        }
    }

    public void UpLoad(string fileName)
    {
        // A call made while an upload is running is dropped, not queued.
        if (m_UploadStatus != UploadStatus.Idle)
        {
            return;
        }
        StartCoroutine(UpLoadAsync(fileName));
    }

    protected IEnumerator UpLoadAsync(string fileName)
    {
        m_UploadStatus = UploadStatus.Reading;
        // A missing recording gives null, which skips compressing and uploading.
        var bytes = ReadFile();
        yield return null;
        if (bytes != null)
        {
            m_UploadStatus = UploadStatus.Compressing;
            try
            {
                Compress(bytes);
            }
            catch (Exception e)
            {
                // A failed compression ends this upload; later ones may start.
                LogUtil.GetInstance().WriteGame("VoiceManager:Compress Fail " + e.Message);
                m_UploadStatus = UploadStatus.Idle;
                yield break;
            }
            yield return null;
            m_UploadStatus = UploadStatus.Uploading;
            // The upload goes to VOICE_URL plus "/up.php", with the zip path and the caller's
            // fileName.
            fruit.gameManager.UploadFile(Global.GetValue("VOICE_URL") + "/up.php", m_ZipPath, fileName);
            yield return null;
        }
        m_UploadStatus = UploadStatus.Idle;
        yield return null;
    }

    /// <summary>
    /// Writes the recording as the only entry of a new zip at m_ZipPath, replacing any earlier zip;
    /// the entry's size and CRC-32 are set before its data is written. Empty or null input writes
    /// nothing.
    /// </summary>
    protected void Compress(byte[] bytes)
    {
        if (bytes == null || bytes.Length == 0)
        {
            return;
        }

        using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(m_ZipPath)))
        {
            ZipEntry entry = new ZipEntry(m_SaveName);
            entry.DateTime = DateTime.Now;

            entry.Size = bytes.Length;
            Crc32 crc32 = new Crc32();
            crc32.Reset();
            crc32.Update(bytes);
            entry.Crc = crc32.Value;
            zipStream.PutNextEntry(entry);
            zipStream.Write(bytes, 0, bytes.Length);
            zipStream.Finish();
            zipStream.Close();
        }
    }

    /// <summary>
    /// Loads the whole recording into memory with one Read call; a missing file is logged and gives
    /// null.
    /// </summary>
    protected byte[] ReadFile()
    {
        if (!File.Exists(m_FullPath))
        {
            LogUtil.GetInstance().WriteGame("VoiceManager:Read File Fail filePath:" + m_FullPath);
            return null;
        }

        byte[] bytes = null;
        using (FileStream stream = new FileStream(m_FullPath, FileMode.Open, FileAccess.Read))
        {
            bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);
            stream.Close();
        }

        return bytes;
    }

    /// <summary>
    /// Unpacks the first zip entry into a byte list, 32 KB at a time; null or empty input gives
    /// null.
    /// </summary>
    protected List<byte> Uncompress(byte[] bytes)
    {
        if (bytes == null || bytes.Length == 0)
        {
            return null;
        }

        List<byte> all = new List<byte>();

        using (MemoryStream memoryStream = new MemoryStream(bytes))
        {
            using (ZipInputStream s = new ZipInputStream(memoryStream))
            {
                int n = 0;
                // Moves the stream to the first entry, so the reads below return that entry's
                // bytes until it ends.
                ZipEntry entry = s.GetNextEntry();

                byte[] buffer = new byte[32768];

                while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < n; i++)
                    {
                        all.Add(buffer[i]);
                    }
                }

                s.Close();
            }

            memoryStream.Close();
        }

        return all;
    }

    /// <summary>
    /// 播放语音
    /// </summary>
    /// <param name="url">语音的URL</param>
    public void Play(string url,int sec)
    {
        bool callStop = false;

        if (m_PlayStatus != PlayStatus.Idle)
        {
            if (m_PlayVoice == url)
            {
                callStop = true;
            }

            Stop();
        }

        if (!callStop)
        {
            m_Coroutine = StartCoroutine(PlayAsync(url, sec));
        }
    }

    /// <summary>
    /// Downloads only URLs that are not cached yet; on success the zip is unpacked to PCM, turned
    /// into an AudioClip by Utils.CreateAudioClipByPcm, and cached with sec.
    /// </summary>
    protected IEnumerator PlayAsync(string url, int sec)
    {
        m_PlayVoice = url;

        if (!m_Voices.ContainsKey(url))
        {
            WWW www = new WWW(url);
            m_PlayStatus = PlayStatus.Loading;
            yield return www;
            // A failed, null or empty download caches nothing, so the steps below skip playing and
            // go straight to stopping.
            if (www.error == null && www.bytes != null && www.bytes.Length > 0)
            {
                VoiceData data = new VoiceData();
                data.Sec = sec;
                var pcm = Uncompress(www.bytes);
                data.Clip = Utils.CreateAudioClipByPcm(pcm.ToArray());
                m_Voices.Add(url, data);
            }
            www.Dispose();
            yield return null;
        }

        if (m_Voices.ContainsKey(url))
        {
            m_AudioSource.clip = m_Voices[url].Clip;
            m_AudioSource.Play();
            m_PlayStatus = PlayStatus.Playing;
            LuaFun.gameManagerPlayVoice.Call(m_PlayVoice);
            // Playback lasts the sec of this call, not the clip's length or the cached Sec.
            yield return new WaitForSeconds(sec);
        }
        m_AudioSource.Stop();
        // This stop notice is also sent when the download failed and nothing played.
        LuaFun.gameManagerStopVoice.Call(m_PlayVoice);
        m_PlayStatus = PlayStatus.Idle;
        m_PlayVoice = null;
        yield return null;
    }

    /// <summary>
    /// 停止播放语音
    /// </summary>
    public void Stop()
    {
        // Lua is told only when a playback coroutine is active; the state is reset in every case.
        if (m_Coroutine != null && m_PlayStatus != PlayStatus.Idle)
        {
            m_AudioSource.Stop();
            StopCoroutine(m_Coroutine);
            LuaFun.gameManagerStopVoice.Call(m_PlayVoice);
        }
        m_Coroutine = null;
        m_PlayStatus = PlayStatus.Idle;
        m_PlayVoice = null;
    }

    /// <summary>
    /// Destroys every cached clip, empties the cache and sets both statuses back to Idle.
    /// </summary>
    public void Clear()
    {
        foreach (VoiceData data in m_Voices.Values)
        {
            Destroy(data.Clip);
        }
        m_Voices.Clear();
        m_PlayVoice = null;
        m_PlayStatus = PlayStatus.Idle;
        m_UploadStatus = UploadStatus.Idle;
    }

    /// <summary>
    /// One cached voice: the seconds given with its first Play, and its decoded clip.
    /// </summary>
    public class VoiceData
    {
        public int Sec;
        public AudioClip Clip;
    }
}
