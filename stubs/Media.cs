// Stand-in for Unity's textures (size read from the PNG or JPEG header, blank PNG encoding; no
// decoder here), WWW (real HTTP on a worker thread) and WWWForm, and the Android bridge
// (AndroidJavaObject and AndroidJavaClass make the stand-in class of that full name).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        byte[] png;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Takes the size from the PNG or JPEG header and keeps a PNG's bytes.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P')
            {
                width = BigEndian(data, 16, 4);
                height = BigEndian(data, 20, 4);
                png = data;
                return true;
            }
            for (int i = 2; data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length; i += 2 + BigEndian(data, i + 2, 2))
            {
                int marker = data[i + 1];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    height = BigEndian(data, i + 5, 2);
                    width = BigEndian(data, i + 7, 2);
                    png = null;
                    return true;
                }
            }
            return false;
        }

        static int BigEndian(byte[] data, int at, int count)
        {
            int v = 0;
            for (int i = 0; i < count; i++) v = v << 8 | data[at + i];
            return v;
        }

        /// <summary>The loaded PNG, else a blank (transparent) PNG of this size.</summary>
        public byte[] EncodeToPNG()
        {
            if (png != null) return png;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = 0; y < height; y++) z.Write(new byte[1 + 4 * width], 0, 1 + 4 * width);
            var file = new MemoryStream();
            file.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
            Chunk(file, "IHDR", new byte[] { (byte)(width >> 24), (byte)(width >> 16), (byte)(width >> 8), (byte)width,
                (byte)(height >> 24), (byte)(height >> 16), (byte)(height >> 8), (byte)height, 8, 6, 0, 0, 0 });
            Chunk(file, "IDAT", raw.ToArray());
            Chunk(file, "IEND", new byte[0]);
            return file.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ crc >> 1 : crc >> 1;
            }
            crc = ~crc;
            s.Write(BitConverter.GetBytes(data.Length).Reverse().ToArray(), 0, 4);
            s.Write(body, 0, body.Length);
            s.Write(BitConverter.GetBytes(crc).Reverse().ToArray(), 0, 4);
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    /// <summary>A GET, or a POST of the form's fields url-encoded, run on a worker thread.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        volatile bool done;
        byte[] data = new byte[0];
        string err;
        public string url { get; }

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage answer = form == null ? await http.GetAsync(url) : await http.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    data = await answer.Content.ReadAsByteArrayAsync();
                    if (!answer.IsSuccessStatusCode) err = (int)answer.StatusCode + " " + answer.ReasonPhrase;
                }
                catch (Exception e)
                {
                    err = e.Message;
                }
                done = true;
            });
        }

        public bool isDone => done;
        public string error => done ? err : null;
        public byte[] bytes => done ? data : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public AudioClip audioClip => new AudioClip { name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath) };

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(8, 8);
                t.LoadImage(bytes);
                return t;
            }
        }

        public void Dispose() { }
    }

    public class AndroidJavaObject
    {
        protected readonly Type type;
        readonly object instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = FindClass(className);
            instance = Activator.CreateInstance(type, args);
        }

        internal AndroidJavaObject(Type type, object instance)
        {
            this.type = type;
            this.instance = instance;
        }

        internal static Type FindClass(string className)
        {
            // Unity throws AndroidJavaException for an unknown Java class; this stub throws a
            // plain Exception with the same ClassNotFoundException text.
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
                ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        object Invoke(string methodName, object[] args)
        {
            try
            {
                // The method is looked up by name alone. A name that isn't found gives a null
                // method and a NullReferenceException, and an overloaded name throws
                // AmbiguousMatchException. Unity's bridge matches the Java method by name and
                // argument types and throws AndroidJavaException when none fits.
                return type.GetMethod(methodName).Invoke(instance, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className), null) { }

        public T GetStatic<T>(string fieldName)
        {
            object value = type.GetField(fieldName).GetValue(null);
            return value is T t ? t : (T)(object)new AndroidJavaObject(value.GetType(), value);
        }
    }
}
