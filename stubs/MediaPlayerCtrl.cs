// Stand-in for the video player plug-in (a decoder and renderer, not rebuilt here): it opens the
// file or address, reads the duration from the MP4 header's mvhd box (else -1) and "plays" by
// advancing the position in real time, ending at the duration.
using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED, ERROR, BUFFERING }

    public Action OnEnd;
    MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
    int duration = -1;
    double positionMs, since;
    bool dark, is3D;

    double Position => state == MEDIAPLAYER_STATE.PLAYING ? positionMs + (Engine.Now - since) * 1000 : positionMs;

    public void Load(string url)
    {
        StopAllCoroutines();
        if (url.StartsWith("http"))
        {
            state = MEDIAPLAYER_STATE.BUFFERING;
            StartCoroutine(Fetch(url));
            return;
        }
        string path = url.StartsWith("file://") ? url.Substring(7) : url;
        if (!File.Exists(path))
        {
            state = MEDIAPLAYER_STATE.ERROR;
            return;
        }
        using (FileStream file = File.OpenRead(path)) Open(file);
    }

    IEnumerator Fetch(string url)
    {
        var www = new WWW(url);
        yield return www;
        if (www.error == null) Open(new MemoryStream(www.bytes));
        else state = MEDIAPLAYER_STATE.ERROR;
    }

    void Open(Stream video)
    {
        duration = Duration(video);
        positionMs = 0;
        state = MEDIAPLAYER_STATE.READY;
        Play();
    }

    /// <summary>Walks the MP4 boxes to moov/mvhd: its time scale and duration give milliseconds.</summary>
    static int Duration(Stream s)
    {
        var b = new byte[32];
        while (s.Read(b, 0, 8) == 8)
        {
            long size = Number(b, 0, 4), header = 8;
            string type = Encoding.ASCII.GetString(b, 4, 4);
            if (size == 1 && s.Read(b, 0, 8) == 8)
            {
                size = Number(b, 0, 8);
                header = 16;
            }
            if (type == "moov") continue;
            if (type == "mvhd")
            {
                s.Read(b, 0, 32);
                bool v1 = b[0] == 1;
                long scale = Number(b, v1 ? 20 : 12, 4), length = Number(b, v1 ? 24 : 16, v1 ? 8 : 4);
                return scale > 0 ? (int)(length * 1000 / scale) : -1;
            }
            if (size < header) break;
            s.Seek(size - header, SeekOrigin.Current);
        }
        return -1;
    }

    static long Number(byte[] b, int at, int count)
    {
        long v = 0;
        for (int i = 0; i < count; i++) v = v << 8 | b[at + i];
        return v;
    }

    public void Play()
    {
        if (state == MEDIAPLAYER_STATE.NOT_READY || state == MEDIAPLAYER_STATE.ERROR || state == MEDIAPLAYER_STATE.BUFFERING || state == MEDIAPLAYER_STATE.PLAYING) return;
        since = Engine.Now;
        state = MEDIAPLAYER_STATE.PLAYING;
    }

    public void Pause()
    {
        if (state != MEDIAPLAYER_STATE.PLAYING) return;
        positionMs = Position;
        state = MEDIAPLAYER_STATE.PAUSED;
    }

    public void Stop()
    {
        positionMs = 0;
        state = MEDIAPLAYER_STATE.STOPPED;
    }

    public void UnLoad()
    {
        StopAllCoroutines();
        positionMs = 0;
        duration = -1;
        state = MEDIAPLAYER_STATE.NOT_READY;
    }

    public void SeekTo(int ms)
    {
        positionMs = ms;
        since = Engine.Now;
    }

    public int GetSeekPosition() => (int)(duration > 0 ? Math.Min(Position, duration) : Position);
    public int GetDuration() => duration;
    public MEDIAPLAYER_STATE GetCurrentState() => state;
    public bool IsDark => dark;
    public bool Is3D => is3D;

    public void SetDark(bool value) => dark = value;

    public bool Set23D()
    {
        return is3D = !is3D;
    }

    void Update()
    {
        if (state == MEDIAPLAYER_STATE.PLAYING && duration > 0 && Position >= duration)
        {
            positionMs = duration;
            state = MEDIAPLAYER_STATE.END;
            OnEnd?.Invoke();
        }
    }
}
