// Stand-in of the Unity player's runtime, its touch screen and its display (no such class in Unity):
// loads a scene, runs frames of 1/30 s (starts, updates, tweens, invokes, coroutines, 2D triggers),
// takes a player's typed commands and prints what a person would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public const float frameTime = 1f / 30;
        public static TextWriter Out = Console.Out;
        internal static double time;
        internal static bool quit, mouseDown;
        internal static Vector3 mousePosition;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<string> sounds = new List<string>();
        internal static readonly List<(Component owner, double due, Action action)> invokes = new List<(Component, double, Action)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void Print(string line) => Out.WriteLine(line);

        /// <summary>Heard at the end of the frame, unless the listener's volume is 0 then.</summary>
        internal static void Sound(AudioClip clip)
        {
            if (clip != null) sounds.Add(clip.name);
        }

        /// <summary>Ends the previous scene, its tweens, invokes and coroutines, activates root and runs its first frame.</summary>
        public static void Load(GameObject root)
        {
            foreach (GameObject old in roots.ToArray())
                if (old != root) Kill(old);
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            touching.Clear();
            quit = false;
            root.SetActive(true);
            Frame();
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--) Frame();
        }

        /// <summary>Active objects, parents before children.</summary>
        public static List<GameObject> Active()
        {
            var list = new List<GameObject>();
            void Walk(GameObject go)
            {
                if (!go.activeSelf) return;
                list.Add(go);
                foreach (Transform child in go.transform.children) Walk(child.gameObject);
            }
            foreach (GameObject root in roots) Walk(root);
            return list;
        }

        static string PathOf(GameObject go) => go.transform.parent is null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

        /// <summary>The first active object whose path of names ends with the given one, such as Reals/2.</summary>
        public static GameObject Find(string path) => Active().FirstOrDefault(go => ("/" + PathOf(go)).EndsWith("/" + path));

        static void Frame()
        {
            time += frameTime;
            List<Component> components = Active().SelectMany(go => go.components).ToList();
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>())
                if (mb.enabled && !mb.started && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>())
                if (mb.enabled && mb.started && mb.gameObject.activeInHierarchy) Send(mb, "Update");
            DG.Tweening.DOTween.Update(frameTime);
            foreach (var invoke in invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Remove(invoke) || invoke.owner == null) continue;
                Guard(invoke.action);
            }
            foreach (Coroutine co in coroutines.ToList())
                if (co.resume <= time + 1e-6 && coroutines.Contains(co) && !Step(co)) coroutines.Remove(co);
            // Unity resolves 2D triggers in its physics step, before Update. Here they come after
            // Update, tweens, invokes and coroutines.
            Triggers();
            foreach (Object obj in destroyQueue.ToList()) Kill(obj);
            destroyQueue.Clear();
            if (AudioListener.volume > 0) sounds.ForEach(clip => Print("sound " + clip));
            sounds.Clear();
            mouseDown = false;
            keysDown.Clear();
        }

        /// <summary>
        /// Unlike Unity, no OnTriggerEnter2D is sent, so a new overlap gets only OnTriggerStay2D.
        /// Pairs here also need no trigger flag or Rigidbody2D, and only the first Collider2D of
        /// each object is checked.
        /// </summary>
        static void Triggers()
        {
            List<Collider2D> colliders = Active().Select(go => go.GetComponent<Collider2D>()).Where(c => c != null && c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
            foreach ((Collider2D a, Collider2D b) in now)
            {
                SendAll(a.gameObject, "OnTriggerStay2D", b);
                SendAll(b.gameObject, "OnTriggerStay2D", a);
            }
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p)))
            {
                SendAll(a.gameObject, "OnTriggerExit2D", b);
                SendAll(b.gameObject, "OnTriggerExit2D", a);
            }
            touching = now;
        }

        /// <summary>
        /// Unity sends OnDestroy to what it destroys, and OnDisable to a destroyed enabled
        /// Behaviour. Here a lone component is only removed and marked, with no messages, and its
        /// coroutines keep running, whereas Unity stops them. A GameObject gets OnDisable through
        /// Sleep but never OnDestroy.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            var go = (GameObject)obj;
            if (go.activeInHierarchy) go.Sleep();
            if (go.transform.parent is null) roots.Remove(go);
            else go.transform.parent.children.Remove(go.transform);
            void Mark(GameObject g)
            {
                g.destroyed = true;
                foreach (Component part in g.components) part.destroyed = true;
                foreach (Transform child in g.transform.children) Mark(child.gameObject);
            }
            Mark(go);
        }

        internal static void Schedule(Component owner, float delay, Action action) => invokes.Add((owner, time + delay, action));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            if (Step(co)) coroutines.Add(co);
            return co;
        }

        /// <summary>Runs to the next yield; false when the routine has ended.</summary>
        static bool Step(Coroutine co)
        {
            try
            {
                while (co.routine.MoveNext())
                {
                    object current = co.routine.Current;
                    if (current is WWW www && www.isDone) continue;
                    co.resume = time + (current is WaitForSeconds wait ? wait.seconds : frameTime / 2);
                    return true;
                }
            }
            catch (Exception e)
            {
                Error(e);
            }
            return false;
        }

        static MethodInfo Method(Type type, string name, int arguments)
        {
            if (methods.TryGetValue((type, name, arguments), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
            return methods[(type, name, arguments)] = found;
        }

        /// <summary>Calls a message by name on any access level, as Unity does; what it throws is printed.</summary>
        internal static object Call(Component target, string name, params object[] arguments)
        {
            MethodInfo method = Method(target.GetType(), name, arguments.Length);
            try
            {
                return method?.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException);
                return null;
            }
        }

        internal static void Send(Component target, string name) => Call(target, name);

        internal static void SendAll(GameObject go, string name, params object[] arguments)
        {
            foreach (Component c in go.components.ToArray()) Call(c, name, arguments);
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Error(e);
            }
        }

        static void Error(Exception e) => Print("exception " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

        static void Pointer(GameObject go, bool down)
        {
            var data = new EventSystems.PointerEventData();
            foreach (Component c in go.components.ToArray())
            {
                if (down && c is EventSystems.IPointerDownHandler d) Guard(() => d.OnPointerDown(data));
                if (!down && c is EventSystems.IPointerUpHandler u) Guard(() => u.OnPointerUp(data));
            }
            if (go.GetComponent<Collider2D>() is Collider2D collider && collider.enabled) SendAll(go, down ? "OnMouseDown" : "OnMouseUp");
            if (!down && go.GetComponent<UI.Button>() is UI.Button button && button.interactable && button.enabled) Guard(button.onClick.Invoke);
        }

        static void PointAt(Vector3 world)
        {
            Camera camera = Camera.main;
            mousePosition = camera == null ? Vector3.zero : camera.WorldToScreenPoint(world);
        }

        static void Drag(GameObject go, GameObject to)
        {
            Vector3 from = go.transform.position, end = to.transform.position;
            bool grabbed = go.GetComponent<Collider2D>() is Collider2D collider && collider.enabled;
            PointAt(from);
            mouseDown = true;
            if (grabbed) SendAll(go, "OnMouseDown");
            Frame();
            for (int i = 1; i <= 10; i++)
            {
                PointAt(Vector3.Lerp(from, end, i / 10f));
                if (grabbed) SendAll(go, "OnMouseDrag");
                Frame();
            }
            if (grabbed) SendAll(go, "OnMouseUp");
            Frame();
        }

        static void Show(GameObject go, int depth)
        {
            if (!go.activeSelf) return;
            string line = new string(' ', depth * 2) + go.name;
            foreach (Component c in go.components)
                if (c.Describe() is string seen) line += " " + seen;
            if (go.GetComponent<SpriteRenderer>() != null || go.GetComponent<Collider2D>() != null) line += " at " + (Vector2)go.transform.position;
            Print(line);
            foreach (Transform child in go.transform.children) Show(child.gameObject, depth + 1);
        }

        /// <summary>
        /// Reads commands one a line until quit or the end: click NAME (which may hold spaces), hold NAME SECONDS, drag NAME TO,
        /// key KEY, wait SECONDS, show, quit.
        /// </summary>
        public static void Run(TextReader input, TextWriter output)
        {
            Out = output;
            string line;
            while (!quit && (line = input.ReadLine()) != null)
            {
                string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (word.Length == 0) continue;
                GameObject target = word.Length < 2 || word[0] == "wait" || word[0] == "key" ? null
                    : Find(word[0] == "click" ? line.Trim().Substring(6).Trim() : word[1]);
                GameObject to = word.Length > 2 && word[0] == "drag" ? Find(word[2]) : null;
                if ((word[0] == "click" || word[0] == "hold" || word[0] == "drag") && (target == null || word[0] == "drag" && to == null))
                {
                    Print("nothing there: " + line);
                    continue;
                }
                switch (word[0])
                {
                    case "click":
                    case "hold":
                        PointAt(target.transform.position);
                        mouseDown = true;
                        Pointer(target, true);
                        Frame();
                        if (word[0] == "hold") Wait(float.Parse(word[2], CultureInfo.InvariantCulture));
                        Pointer(target, false);
                        Frame();
                        break;
                    case "drag":
                        Drag(target, to);
                        break;
                    case "key":
                        keysDown.Add(Enum.Parse<KeyCode>(word[1]));
                        Frame();
                        break;
                    case "wait":
                        Wait(float.Parse(word[1], CultureInfo.InvariantCulture));
                        break;
                    case "show":
                        foreach (GameObject root in roots.ToArray()) Show(root, 0);
                        break;
                    case "quit":
                        quit = true;
                        break;
                    default:
                        Print("unknown command: " + line);
                        break;
                }
            }
        }
    }
}
