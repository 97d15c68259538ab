// Stand-in for the phone: the app's helper jar (com.MyDefinedJar.MyDefinedJar) that scans the
// storage for videos, makes thumbnails (blank here: no decoder) and steps the volume, and the
// Unity activity (com.unity3d.player.UnityPlayer) handed to it as context.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static object currentActivity = new object();
    }
}

namespace com.MyDefinedJar
{
    public class MyDefinedJar
    {
        static readonly string[] videoTypes = { ".mp4", ".mkv", ".avi", ".mov", ".3gp", ".flv", ".wmv", ".rmvb" };
        const int maxVolume = 15;
        List<string> files = new List<string>();
        int volume = 7;
        object context;

        public void SetContext(object activity) => context = activity;

        /// <summary>The storage root: the setting EXTERNAL_STORAGE, else sdcard in the persistent folder.</summary>
        public string getSDPath()
        {
            return Directory.CreateDirectory(Environment.GetEnvironmentVariable("EXTERNAL_STORAGE") ?? Path.Combine(Application.persistentDataPath, "sdcard")).FullName;
        }

        /// <summary>Video files under the root, sorted; hidden folders (the app's .cache among them) are skipped.</summary>
        public void getAllFilePath(string path)
        {
            string root = getSDPath();
            files = Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories)
                .Where(f => videoTypes.Contains(Path.GetExtension(f).ToLowerInvariant()) && !f.Substring(root.Length).Contains("/."))
                .OrderBy(f => f, StringComparer.Ordinal).ToList();
        }

        public int getFilesCount() => files.Count;

        public string[] getFilePath(int i)
        {
            string picture = new[] { ".png", ".jpg" }.Select(e => Path.ChangeExtension(files[i], e)).FirstOrDefault(File.Exists);
            return new[] { Path.GetFileName(files[i]), files[i], picture ?? "" };
        }

        public byte[] getVideoThumbnail(string path, int width, int height) => new Texture2D(width, height).EncodeToPNG();

        public int GetMaxVolume() => maxVolume;
        public int GetCurrentVolume() => volume;
        public int SetVolume(bool add) => volume = Math.Max(0, Math.Min(maxVolume, volume + (add ? 1 : -1)));
    }
}
