// Stand-in for the engine's player on the phone: it runs the frames (about 60 a second), takes
// typed commands as the screen's input and prints what the screen holds.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class ConsolePlayer
    {
        public static bool HasQuit => Engine.quit;

        public static void AddScene(string name, Action build)
        {
            Engine.scenes[name] = build;
        }

        /// <summary>An empty world: no objects, coroutines, loads or input; the phone has a gyroscope.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Engine.objects.ToList()) go.destroyed = true;
            Engine.objects.Clear();
            Engine.coroutines.Clear();
            Engine.toDestroy.Clear();
            Engine.loads.Clear();
            Engine.pendingScene = null;
            Engine.quit = false;
            Input.keysDown.Clear();
            Input.gyro = new Gyroscope();
            SystemInfo.supportsGyroscope = true;
            Screen._orientation = ScreenOrientation.Unknown;
        }

        public static void Frame() => Engine.Frame();

        public static void Wait(double seconds)
        {
            double end = Engine.Now + seconds;
            do Engine.Frame();
            while (Engine.Now < end && !Engine.quit);
        }

        /// <summary>Reads commands, one a line, running frames between them, until end of input or quit.</summary>
        public static void Run(TextReader input)
        {
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            Wait(0.1);
            while (!Engine.quit && !lines.IsCompleted)
            {
                if (lines.TryTake(out string line)) Execute(line);
                Engine.Frame();
            }
        }

        public static void Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
            try
            {
                switch (words[0])
                {
                    case "show": Show(); break;
                    case "quit": Engine.quit = true; break;
                    case "wait": Wait(Number(words[1])); break;
                    case "key": Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
                    case "doubleclick": Event.current = new Event { type = EventType.MouseDown, clickCount = 2 }; break;
                    case "gyro":
                        float[] e = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(Number).ToArray();
                        Input.gyro.attitude = Quaternion.Euler(e[0], e[1], e[2]);
                        break;
                    case "type" when target != null && target.GetComponent<InputField>() != null:
                        InputField field = target.GetComponent<InputField>();
                        field.text = words.Length > 2 ? words[2] : "";
                        field.onEndEdit.Invoke(field.text);
                        break;
                    case "slide" when target != null && target.GetComponent<Slider>() != null:
                        target.GetComponent<Slider>().value = Number(words[2]);
                        target.GetComponent<EventTrigger>()?.OnPointerUp(new PointerEventData(EventSystem.current));
                        break;
                    case "click" when target != null:
                        var tap = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
                        target.GetComponent<Button>()?.OnPointerClick(tap);
                        if (target.GetComponent<Toggle>() is Toggle toggle && toggle.interactable) toggle.isOn = !toggle.isOn;
                        target.GetComponent<EventTrigger>()?.OnPointerClick(tap);
                        break;
                    case "type":
                    case "slide":
                    case "click":
                        Console.WriteLine("No active control named " + (words.Length > 1 ? words[1] : "(none)"));
                        break;
                    default:
                        Console.WriteLine("Commands: show, type NAME TEXT, click NAME, slide NAME VALUE, key KEYCODE, doubleclick, gyro X Y Z, wait SECONDS, quit");
                        break;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e is System.Reflection.TargetInvocationException t ? t.InnerException : e);
            }
        }

        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>Prints each active object that holds visible content, by its path.</summary>
        static void Show()
        {
            foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy).ToList())
            {
                string path = go.transform.Path();
                foreach (Component c in go.components)
                {
                    switch (c)
                    {
                        case Text t when t.enabled && t.color.a > 0: Console.WriteLine(path + ": " + t.text); break;
                        case InputField f: Console.WriteLine(path + " [field] " + f.text); break;
                        case Toggle t: Console.WriteLine(path + " [toggle] " + (t.isOn ? "on" : "off")); break;
                        case Slider s: Console.WriteLine(path + " [slider] " + s.value.ToString("0.###") + " of " + s.maxValue); break;
                        case Image i when i.enabled:
                            Console.WriteLine(path + " [image" + (i.fillAmount < 1 ? " " + i.fillAmount.ToString("0.00") : "") + (i.color != Color.white ? " " + i.color : "") + "]");
                            break;
                        case RawImage r when r.enabled && r.texture != null: Console.WriteLine(path + " [picture " + r.texture.name + " " + r.texture.width + "x" + r.texture.height + " shown at " + r.rectTransform.sizeDelta + "]"); break;
                        case Button b: Console.WriteLine(path + " [button" + (b.interactable ? "" : ", not interactable") + (b.highlighted ? ", highlighted" : "") + "]"); break;
                        case Renderer r when r.enabled: Console.WriteLine(path + " [renderer " + r.material.color + "]"); break;
                        case Camera cam when cam.enabled: Console.WriteLine(path + " [camera facing " + cam.transform.eulerAngles + " from " + cam.transform.position + "]"); break;
                        case MediaPlayerCtrl m: Console.WriteLine(path + " [video " + m.GetCurrentState() + (m.IsDark ? ", dark" : "") + (m.Is3D ? ", 3D" : "") + "]"); break;
                    }
                }
            }
        }
    }
}
