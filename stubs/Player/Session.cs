// Stands in for the engine's player: the commands a person or a script gives the running program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Runs one command line and gives back the text to print: screen, click PATH, gaze PATH,
    /// key NAME, button NAME, device NAME VALUE, pause, resume, wait SECONDS, quit.
    /// </summary>
    public class Session
    {
        private static readonly Regex StateName = new Regex("click|interactable|select|enable|focus|disable", RegexOptions.IgnoreCase);

        private PointerEventData _pointer;
        private GameObject _gazed;
        private bool _headTurned;
        private bool _finished;

        /// <summary>
        /// True once quit has run.
        /// </summary>
        public bool Finished
        {
            get { return _finished; }
        }

        /// <summary>
        /// Starts the program the way the engine does: a fresh world on dataRoot and the start
        /// scene — one GameObject "Main" holding Main, whose Awake starts the App.
        /// </summary>
        public static Session Start(string dataRoot)
        {
            Engine.Reset(dataRoot);
            GameObject main = new GameObject("Main");
            main.AddComponent<Main>();
            return new Session();
        }

        public string Execute(string commandLine)
        {
            string line = commandLine == null ? "" : commandLine.Trim();
            if (line.Length == 0)
            {
                return "";
            }
            if (_finished)
            {
                return "error: the program has quit";
            }
            string[] words = line.Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string command = words[0].ToLowerInvariant();
            string rest = words.Length > 1 ? words[1].Trim() : "";
            try
            {
                switch (command)
                {
                    case "screen":
                        return Screen();
                    case "click":
                        return Click(rest);
                    case "gaze":
                        return Gaze(rest);
                    case "key":
                        return Key(rest);
                    case "button":
                        return Button(rest);
                    case "device":
                        return Device(rest);
                    case "pause":
                        Engine.Pause(true);
                        Engine.RunFrame();
                        return "paused";
                    case "resume":
                        Engine.Pause(false);
                        Engine.RunFrame();
                        return "resumed";
                    case "wait":
                        return Wait(rest);
                    case "quit":
                        Quit();
                        return "quit";
                    default:
                        return "error: unknown command '" + command + "'";
                }
            }
            catch (Exception e)
            {
                return "error: " + e.Message;
            }
        }

        /// <summary>
        /// Ends the run: OnApplicationQuit and the destruction of everything.
        /// </summary>
        public void Quit()
        {
            if (!_finished)
            {
                _finished = true;
                Engine.Quit();
            }
        }

        private string Wait(string rest)
        {
            float seconds;
            if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f)
            {
                return "error: wait SECONDS";
            }
            Engine.RunFor(seconds);
            return "waited " + rest;
        }

        private string Key(string rest)
        {
            KeyCode key;
            if (rest.Length == 0 || !Enum.TryParse(rest, true, out key) || !Enum.IsDefined(typeof(KeyCode), key))
            {
                return "error: unknown key '" + rest + "'";
            }
            Input.PressKey(key);
            Engine.RunFrame();
            return "key " + key;
        }

        private string Button(string rest)
        {
            if (rest.Length == 0)
            {
                return "error: button NAME";
            }
            Input.PressButton(rest);
            Engine.RunFrame();
            return "button " + rest;
        }

        private string Device(string rest)
        {
            string[] parts = rest.Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
            {
                return "error: device NAME VALUE";
            }
            if (!Android.Device.Set(parts[0], parts[1].Trim()))
            {
                return "error: unknown device state '" + parts[0] + " " + parts[1].Trim() + "'";
            }
            Engine.RunFrame();
            return "device " + parts[0] + " " + parts[1].Trim();
        }

        /// <summary>
        /// Finds the active object at PATH: root name, then child names, as screen prints them
        /// ("NAME[k]" for the k-th later sibling of the same name).
        /// </summary>
        private static GameObject FindPath(string path)
        {
            string p = path.Trim().Trim('/');
            if (p.Length == 0)
            {
                return null;
            }
            int slash = p.IndexOf('/');
            string rootName = slash < 0 ? p : p.Substring(0, slash);
            foreach (GameObject root in Engine.SceneRoots())
            {
                if (root.name != rootName)
                {
                    continue;
                }
                Transform t = root.transform;
                foreach (string part in slash < 0 ? new string[0] : p.Substring(slash + 1).Split('/'))
                {
                    t = t == null ? null : Child(t, part);
                }
                if (t != null && t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static Transform Child(Transform parent, string part)
        {
            Match numbered = Regex.Match(part, @"^(.*)\[(\d+)\]$");
            string name = numbered.Success ? numbered.Groups[1].Value : part;
            int k = numbered.Success ? int.Parse(numbered.Groups[2].Value) : 0;
            foreach (Transform child in parent)
            {
                if (child.name == name && k-- == 0)
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// The object's name, with "[k]" after it when k earlier siblings have the same name.
        /// </summary>
        private static string NameOf(Transform t)
        {
            int k = 0;
            if (t.parent != null)
            {
                foreach (Transform sibling in t.parent)
                {
                    if (sibling == t)
                    {
                        break;
                    }
                    if (sibling.name == t.name)
                    {
                        k++;
                    }
                }
            }
            return k == 0 ? t.name : t.name + "[" + k + "]";
        }

        private static string PathOf(GameObject go)
        {
            if (go == null)
            {
                return "(none)";
            }
            StringBuilder sb = new StringBuilder(NameOf(go.transform));
            for (Transform t = go.transform.parent; t != null; t = t.parent)
            {
                sb.Insert(0, NameOf(t) + "/");
            }
            return sb.ToString();
        }

        private PointerEventData Pointer()
        {
            EventSystem system = EventSystem.current;
            if (_pointer == null)
            {
                _pointer = new PointerEventData(system);
            }
            return _pointer;
        }

        private static List<GameObject> Chain(GameObject go)
        {
            List<GameObject> chain = new List<GameObject>();
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
            {
                chain.Add(t.gameObject);
            }
            return chain;
        }

        /// <summary>
        /// Moves the pointer onto target: pointer exit to the old object and its parents that are
        /// not parents of the new one, pointer enter to the new one and its parents that were not
        /// under the pointer.
        /// </summary>
        private void MovePointer(GameObject target)
        {
            PointerEventData pointer = Pointer();
            List<GameObject> oldChain = Chain(_gazed);
            List<GameObject> newChain = Chain(target);
            RaycastResult hit = new RaycastResult();
            hit.gameObject = target;
            pointer.pointerCurrentRaycast = hit;
            foreach (GameObject o in oldChain)
            {
                if (newChain.Contains(o))
                {
                    break;
                }
                if (o != null)
                {
                    ExecuteEvents.Execute(o, pointer, ExecuteEvents.pointerExitHandler);
                }
                pointer.hovered.Remove(o);
            }
            _gazed = target;
            pointer.pointerEnter = target;
            foreach (GameObject o in newChain)
            {
                if (oldChain.Contains(o))
                {
                    break;
                }
                ExecuteEvents.Execute(o, pointer, ExecuteEvents.pointerEnterHandler);
                pointer.hovered.Add(o);
            }
        }

        private string Gaze(string rest)
        {
            if (rest.Length == 0 || rest == "none")
            {
                TurnHead(null);
                MovePointer(null);
                Engine.RunFrame();
                return "gaze (none)";
            }
            GameObject target = FindPath(rest);
            if (target == null)
            {
                return "error: no active object at '" + rest + "'";
            }
            if (_gazed != target)
            {
                TurnHead(target);
                MovePointer(target);
            }
            Engine.RunFrame();
            return "gaze " + PathOf(target);
        }

        /// <summary>
        /// An object in the world (not UI) is gazed at by turning the head to it; gazing at
        /// nothing turns a head so turned straight ahead again.
        /// </summary>
        private void TurnHead(GameObject target)
        {
            AlroliaVRHead head = UnityEngine.Object.FindObjectOfType<AlroliaVRHead>();
            if (head == null || (target != null && target.transform is RectTransform))
            {
                return;
            }
            if (target == null)
            {
                if (_headTurned)
                {
                    head.transform.localRotation = Quaternion.identity;
                }
                _headTurned = false;
                return;
            }
            Vector3 d = target.transform.position - head.transform.position;
            float pitch = -(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
            head.transform.eulerAngles = new Vector3(pitch, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
            _headTurned = true;
        }

        /// <summary>
        /// A click through the event system: the pointer moves onto the object, then pointer
        /// down, a frame, pointer up and click, each to the first object from the target up that
        /// handles it.
        /// </summary>
        private string Click(string rest)
        {
            GameObject target = FindPath(rest);
            if (target == null)
            {
                return "error: no active object at '" + rest + "'";
            }
            string path = PathOf(target);
            if (_gazed != target)
            {
                MovePointer(target);
            }
            PointerEventData pointer = Pointer();
            pointer.eligibleForClick = true;
            pointer.pressPosition = pointer.position;
            pointer.pointerPressRaycast = pointer.pointerCurrentRaycast;
            pointer.rawPointerPress = target;
            // clickCount is always 1 here. Unity's StandaloneInputModule raises it when a press on
            // the same object comes within 0.3 seconds of the last click, so handlers that count
            // double clicks never see one in this stub.
            pointer.clickCount = 1;
            pointer.clickTime = Time.unscaledTime;
            GameObject pressed = ExecuteEvents.ExecuteHierarchy(target, pointer, ExecuteEvents.pointerDownHandler);
            pointer.pointerPress = pressed ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            Engine.RunFrame();
            ExecuteEvents.ExecuteHierarchy(target, pointer, ExecuteEvents.pointerUpHandler);
            GameObject clicked = null;
            if (target != null && target.activeInHierarchy)
            {
                // Click goes to the first click handler from target upward, whether or not that
                // object is pointerPress. Unity's StandaloneInputModule sends the click only when
                // pointerPress is the click handler under the pointer on release. So a
                // pointer-down handler above the click handler blocks the click there, but not in
                // this stub.
                clicked = ExecuteEvents.ExecuteHierarchy(target, pointer, ExecuteEvents.pointerClickHandler);
            }
            pointer.eligibleForClick = false;
            pointer.pointerPress = null;
            pointer.rawPointerPress = null;
            Engine.RunFrame();
            // A handler may have destroyed the button (a popup's answer), so no engine null test.
            if (ReferenceEquals(clicked, null))
            {
                return "click " + path + ": no click handler";
            }
            return "click " + path + (clicked == target ? "" : " (handled by " + PathOf(clicked) + ")");
        }

        /// <summary>
        /// One line per active object that shows something: its path, its text, its image's
        /// sprite or texture name (a mesh's texture too: its name, else its size), a slider's
        /// value, and the state of a button or selectable.
        /// </summary>
        private string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in Engine.SceneRoots())
            {
                Describe(root, root.name, sb);
            }
            return sb.ToString().TrimEnd('\n');
        }

        private void Describe(GameObject go, string path, StringBuilder sb)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return;
            }
            List<string> parts = new List<string>();
            foreach (Component c in go.GetComponents<Component>())
            {
                Behaviour b = c as Behaviour;
                if (b != null && !b.enabled)
                {
                    continue;
                }
                Text text = c as Text;
                if (text != null)
                {
                    parts.Add("text \"" + Escape(text.text) + "\"");
                }
                TextMesh mesh = c as TextMesh;
                if (mesh != null && !string.IsNullOrEmpty(mesh.text))
                {
                    parts.Add("text \"" + Escape(mesh.text) + "\"");
                }
                Image image = c as Image;
                if (image != null)
                {
                    parts.Add("sprite " + (image.sprite == null ? "(none)" : image.sprite.name));
                }
                RawImage raw = c as RawImage;
                if (raw != null)
                {
                    parts.Add("texture " + (raw.texture == null ? "(none)" : raw.texture.name));
                }
                Renderer renderer = c as Renderer;
                if (renderer != null && renderer.enabled && renderer.sharedMaterial != null)
                {
                    Texture shown = renderer.sharedMaterial.mainTexture;
                    parts.Add("texture " + (shown == null ? "(none)" : string.IsNullOrEmpty(shown.name) ? "(" + shown.width + "x" + shown.height + ")" : shown.name));
                }
                Slider slider = c as Slider;
                if (slider != null)
                {
                    parts.Add("value " + slider.value.ToString(CultureInfo.InvariantCulture));
                }
                if (c is Selectable || c.GetType().Name.EndsWith("Button"))
                {
                    parts.Add(State(c));
                }
            }
            if (parts.Count > 0)
            {
                sb.Append(path).Append(" | ").Append(string.Join(" | ", parts)).Append('\n');
            }
            foreach (Transform child in go.transform)
            {
                Describe(child.gameObject, path + "/" + NameOf(child), sb);
            }
        }

        private static string Escape(string s)
        {
            return (s ?? "").Replace("\\", "\\\\").Replace("\r", "").Replace("\n", "\\n").Replace("\"", "\\\"");
        }

        /// <summary>
        /// "TypeName[member=value ...]" from the component's bool fields and properties whose
        /// names speak of clicking, selection, focus or being enabled (the program's members of
        /// any access, the engine's public ones).
        /// </summary>
        private static string State(Component c)
        {
            SortedDictionary<string, string> values = new SortedDictionary<string, string>(StringComparer.Ordinal);
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(MonoBehaviour).Assembly && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
                if (!engine)
                {
                    flags |= BindingFlags.NonPublic;
                }
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.FieldType == typeof(bool) && StateName.IsMatch(f.Name) && !f.Name.Contains("<") && !values.ContainsKey(f.Name))
                    {
                        values[f.Name] = ((bool)f.GetValue(c)) ? "true" : "false";
                    }
                }
                foreach (PropertyInfo p in t.GetProperties(flags))
                {
                    if (p.PropertyType != typeof(bool) || !StateName.IsMatch(p.Name) || p.GetIndexParameters().Length > 0 || p.GetGetMethod(true) == null || values.ContainsKey(p.Name))
                    {
                        continue;
                    }
                    try
                    {
                        values[p.Name] = ((bool)p.GetValue(c)) ? "true" : "false";
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            values["enabled"] = ((Behaviour)c).enabled ? "true" : "false";
            StringBuilder sb = new StringBuilder(c.GetType().Name).Append('[');
            bool first = true;
            foreach (KeyValuePair<string, string> v in values)
            {
                if (!first)
                {
                    sb.Append(' ');
                }
                first = false;
                sb.Append(v.Key).Append('=').Append(v.Value);
            }
            return sb.Append(']').ToString();
        }
    }
}
