// The start: the host's part that Unity's editor and scenes play for the game. It builds the main scene and the
// scenes SceneModel loads, runs frames of 1/30 s and carries out the input lines listed in README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Bootstrap;
using Assets.Scripts.Enum;
using Assets.Scripts.Util;
using Assets.Scripts.View.Entity;
using EVP;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using AudioManager = Assets.Scripts.Manager.AudioManager;
using ScreenManager = Assets.Scripts.Manager.ScreenManager;

namespace Example
{
    /// <summary>
    /// State carried between input lines: _screens is set by BuildMainScene and read by Show, and
    /// dragged is carried from a drag line to the next up line.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Numbers in input lines are parsed with the invariant culture, so "0.5" reads the same on
        /// any machine, and printed numbers always use a dot.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>
        /// This stays null in screen-test mode, where a different manager type is built; Show then
        /// prints no screen or panels lines.
        /// </summary>
        static ScreenManager _screens;

        /// <summary>Builds the scene of the mode ("", "level-test" or "screen-test") and runs its first frame.</summary>
        public static void Start(string mode)
        {
            // The host and every strange context are reset before any scene is registered or
            // built.
            EngineHost.Reset();
            strange.extensions.context.impl.Context.ResetAll();
            RegisterScenes();
            var root = new GameObject("Main");
            // The root stays inactive while its bootstrap and the scene's children are added, so
            // Unity runs their Awake and OnEnable only at SetActive(true), once the whole scene
            // exists.
            root.SetActive(false);
            // Any mode other than the two test modes, including "", gets MainBootstrap.
            if (mode == "level-test") root.AddComponent<Assets.Tests.Level.Scripts.LevelTestBootstrap>();
            else if (mode == "screen-test") root.AddComponent<Assets.Tests.Screen.Scripts.ScreenTestBootstrap>();
            else root.AddComponent<MainBootstrap>();
            // Screen-test mode gets the View.Manager screen manager instead of the Manager one.
            BuildMainScene(root.transform, mode == "screen-test");
            root.SetActive(true);
            // One frame runs the scene's start work before the first input line is read.
            EngineHost.Frame();
        }

        /// <summary>
        /// SetParent with false keeps the new object's default local position under its parent;
        /// active is false only for objects that must start hidden, such as the loader.
        /// </summary>
        static GameObject Child(Transform parent, string name, bool active = true)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        static void BuildMainScene(Transform root, bool viewManager)
        {
            var canvas = Child(root, "Canvas");
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<CanvasScaler>();
            var levelCamera = Child(root, "LevelCamera").AddComponent<Camera>();
            // Both branches wire the same four fields, but on different manager types; only the
            // else branch keeps its manager in _screens.
            if (viewManager)
            {
                var manager = canvas.AddComponent<Assets.Scripts.View.Manager.ScreenManager>();
                manager.LevelCamera = levelCamera;
                manager.ScreenContainer = Child(canvas.transform, "Screens").transform;
                manager.PanelContainer = Child(canvas.transform, "Panels").transform;
                manager._loadingIndicator = Child(canvas.transform, "Loader", false);
            }
            else
            {
                _screens = canvas.AddComponent<ScreenManager>();
                _screens.LevelCamera = levelCamera;
                _screens.ScreenContainer = Child(canvas.transform, "Screens").transform;
                _screens.PanelContainer = Child(canvas.transform, "Panels").transform;
                _screens._loadingIndicator = Child(canvas.transform, "Loader", false);
            }
            var audio = Child(root, "AudioManager").AddComponent<AudioManager>();
            // One AudioSource per AudioClipType name, in the enum's value order, so
            // sourceList[(int)type] is that sound's source; for example Warning, the ninth name,
            // gets index 8.
            audio.sourceList = System.Enum.GetNames(typeof(AudioClipType))
                .Select(n => Child(audio.transform, n).AddComponent<AudioSource>()).ToArray();
            var camera = Child(root, "Main Camera");
            // The tag lets Camera.main find this camera; Show reads its VehicleCameraController
            // through it.
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<VehicleCameraController>();
            // Disabled here, so Active skips this controller until it is enabled.
            camera.AddComponent<SuccessCameraController>().enabled = false;
            camera.AddComponent<GarageCameraController>();
            Child(root, "EventSystem").AddComponent<EventSystem>();
            var log = Child(root, "MobileLog");
            log.AddComponent<Text>();
            log.AddComponent<Assets.Scripts.View.Base.MobileLogView>();
        }

        /// <summary>
        /// Scenes are registered by name: "Garage", "Desert", "Forest" and "1" to "12".
        /// </summary>
        static void RegisterScenes()
        {
            EngineHost.RegisterScene("Garage", name =>
            {
                var root = new GameObject(name);
                root.SetActive(false);
                root.AddComponent<GarageBootstrap>();
                var garage = Child(root.transform, "Garage").AddComponent<Garage>();
                garage.CarHolder = Child(garage.transform, "CarHolder").transform;
                root.SetActive(true);
            });
            // An environment scene holds only its bootstrap; LoadLevelCommand waits until an
            // EnvironmentBootstrap exists.
            foreach (var env in new[] { "Desert", "Forest" })
            {
                EngineHost.RegisterScene(env, name =>
                {
                    var root = new GameObject(name);
                    root.SetActive(false);
                    root.AddComponent<EnvironmentBootstrap>();
                    root.SetActive(true);
                });
            }
            // All twelve level names share BuildLevel; for example, the name "3" builds a root
            // called "Level 3".
            for (int i = 1; i <= 12; i++) EngineHost.RegisterScene(i.ToString(), BuildLevel);
        }

        /// <summary>A level along the x axis: start at 0 facing +x, timer triggers, three coins, the finish at 100.</summary>
        static void BuildLevel(string name)
        {
            var root = new GameObject("Level " + name);
            root.SetActive(false);
            root.AddComponent<LevelBootstrap>();
            // LevelView sits on a child of the root, so LoadCarCommand, which parents the car to
            // LevelView.transform.parent, puts the car under this root.
            var level = Child(root.transform, "Level").AddComponent<LevelView>();
            level.StartPoint = Child(root.transform, "StartPoint").transform;
            // A yaw of 90 degrees turns the forward axis from +z to +x, so the car placed here
            // faces the finish at x = 100.
            level.StartPoint.eulerAngles = new Vector3(0, 90, 0);
            level.StartPoint.gameObject.AddComponent<Assets.Scripts.Gizmoos.StartPointGizmo>();
            level.FinishPoint = Child(root.transform, "FinishPoint").transform;
            level.FinishPoint.position = new Vector3(100, 0, 0);
            level.FinishPoint.gameObject.AddComponent<Assets.Scripts.Gizmoos.FinishPointGizmo>();
            Child(root.transform, "TimerStarter").AddComponent<TimerStarterView>();
            Child(root.transform, "TimerStopper").AddComponent<TimerStopperView>();
            Child(root.transform, "Finish").AddComponent<FinishPoint>();
            Child(root.transform, "FailPlane").AddComponent<FailPlane>();
            // Coin1 to Coin3, each with an Animator on a "Model" child and a CoinView on the coin
            // itself.
            for (int i = 1; i <= 3; i++)
            {
                var coin = Child(root.transform, "Coin" + i);
                Child(coin.transform, "Model").AddComponent<Animator>();
                coin.AddComponent<CoinView>();
            }
            Child(root.transform, "CheckPoint").AddComponent<Assets.Scripts.Gizmoos.CheckPointGizmo>();
            Child(root.transform, "Ramp").AddComponent<Assets.Scripts.Gizmoos.RampGizmo>();
            Child(root.transform, "RoadConnection").AddComponent<Assets.Scripts.Gizmoos.RoadConnectionGizmo>();
            // Activating last starts LevelBootstrap only after all the children above exist.
            root.SetActive(true);
        }

        /// <summary>
        /// Only roots active in the hierarchy are searched, and GetComponentsInChildren skips
        /// inactive children; disabled Behaviours are dropped, while components that are not
        /// Behaviours always pass the last filter.
        /// </summary>
        static IEnumerable<T> Active<T>() where T : Component =>
            EngineHost.Roots.Where(r => r.activeInHierarchy).SelectMany(r => r.GetComponentsInChildren<T>())
                .Where(c => !(c is Behaviour b) || b.enabled);

        /// <summary>
        /// Matches the class name without its namespace; when several match, the first in root and
        /// hierarchy order wins.
        /// </summary>
        static Component ActiveOfType(string type) =>
            Active<Component>().FirstOrDefault(c => c.GetType().Name == type);

        /// <summary>Carries out one input line; what it prints goes to output.</summary>
        public static void Run(string line, TextWriter output)
        {
            // The line splits once into the command and the rest; blank lines and lines starting
            // with "#" do nothing and run no frame.
            var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#")) return;
            var arg = parts.Length > 1 ? parts[1] : "";
            var args = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (parts[0])
            {
                // These four cases return without the closing frame; for example, "wait 1.5" runs
                // Round(1.5 × 30) = 45 frames, and "wait 0.01" rounds 0.3 down to 0 frames.
                case "frames": EngineHost.Frames(int.Parse(arg)); return;
                case "wait": EngineHost.Frames((int)Math.Round(float.Parse(arg, Inv) * 30)); return;
                case "show": Show(output); return;
                case "gizmos": DrawGizmos(output); return;
                case "click": Click(args, output); break;
                case "slide":
                    // The slider is found by the method name of a persistent listener on its value
                    // change, whatever that listener's argument is.
                    var slider = Active<Slider>().FirstOrDefault(s => Calls(s.onValueChanged, args[0], null));
                    if (slider == null) output.WriteLine("no slider calls " + args[0]);
                    else slider.value = float.Parse(args[1], Inv);
                    break;
                case "key": EngineHost.PressKey((KeyCode)System.Enum.Parse(typeof(KeyCode), arg)); break;
                case "type": EngineHost.TypeText(arg); break;
                case "down": case "up": case "drag": Pointer(parts[0], args, output); break;
                case "trigger": Trigger(arg, output); break;
                case "tilt": EngineHost.Acceleration = new Vector3(float.Parse(arg, Inv), 0, 0); break;
                // Any argument other than "off" makes the network reachable.
                case "net": EngineHost.Reachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
                case "ground":
                    // Every active car gets the same grounded-wheel count.
                    foreach (var car in Active<VehicleController>()) car.groundedWheels = int.Parse(arg);
                    break;
                // Unknown lines are reported and run no frame.
                default: output.WriteLine("unknown line: " + line); return;
            }
            // Each acting line is followed by one frame so its effects are processed before the
            // next line.
            EngineHost.Frame();
        }

        /// <summary>
        /// Only persistent listeners count, meaning those stored on the event rather than added at
        /// run time; a null arg matches any argument, and otherwise the argument must print the
        /// same in the invariant culture, for example the float 2 as "2".
        /// </summary>
        static bool Calls(UnityEngine.Events.UnityEventBase e, string handler, string arg)
        {
            for (int i = 0; i < e.GetPersistentEventCount(); i++)
                if (e.GetPersistentMethodName(i) == handler &&
                    (arg == null || Convert.ToString(e.GetPersistentArgument(i), Inv) == arg)) return true;
            return false;
        }

        static void Click(string[] args, TextWriter output)
        {
            // "Buy@2" skips one matching button and takes the second; without "@" the first is
            // taken, and an optional second word must equal the listener's argument.
            var handlerAndIndex = args[0].Split('@');   // HANDLER@N: the N-th such button
            // Buttons that are not interactable never match, so their handlers cannot be invoked
            // this way.
            var button = Active<Button>().Where(b => b.interactable && Calls(b.onClick, handlerAndIndex[0], args.Length > 1 ? args[1] : null))
                .Skip(handlerAndIndex.Length > 1 ? int.Parse(handlerAndIndex[1]) - 1 : 0).FirstOrDefault();
            if (button == null) output.WriteLine("no active button calls " + string.Join(" ", args));
            else button.onClick.Invoke();
        }

        /// <summary>
        /// Set by a drag line and cleared by every down and up line.
        /// </summary>
        static bool dragged;

        static void Pointer(string kind, string[] args, TextWriter output)
        {
            // The target is found by class name; the position is set only when both x and y are
            // given, and otherwise keeps its default.
            var target = ActiveOfType(args[0]);
            if (target == null) { output.WriteLine("no active " + args[0]); return; }
            var data = new PointerEventData(EventSystem.current);
            if (args.Length > 2) data.position = new Vector2(float.Parse(args[1], Inv), float.Parse(args[2], Inv));
            // A new press starts with no drag, so an up right after a down sends no end of drag.
            if (kind == "down" && target is IPointerDownHandler d) { dragged = false; d.OnPointerDown(data); }
            else if (kind == "up" && (target is IPointerUpHandler || target is IEndDragHandler))
            {
                // Lifting the finger ends the press and, as in Unity, the drag only when one began.
                (target as IPointerUpHandler)?.OnPointerUp(data);
                if (dragged) (target as IEndDragHandler)?.OnEndDrag(data);
                dragged = false;
            }
            else if (kind == "drag" && target is IDragHandler g) { dragged = true; g.OnDrag(data); }
            else output.WriteLine(args[0] + " takes no " + kind);
        }

        /// <summary>
        /// Sends a trigger entry to the named component's object from the first active collider
        /// tagged Player, as if the car had driven into it.
        /// </summary>
        static void Trigger(string type, TextWriter output)
        {
            var target = ActiveOfType(type);
            var player = Active<Collider>().FirstOrDefault(c => c.CompareTag("Player"));
            if (target == null || player == null) { output.WriteLine("no active " + type + " or player collider"); return; }
            // OnTriggerEnter is looked up by reflection on every MonoBehaviour of the target's
            // object, including private ones; behaviours without it are skipped by the
            // null-conditional call.
            foreach (var behaviour in target.GetComponents<MonoBehaviour>())
                behaviour.GetType().GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(behaviour, new object[] { player });
        }

        /// <summary>
        /// Prints a block for each active behaviour that defines OnDrawGizmos: its object path,
        /// then the calls recorded while it drew.
        /// </summary>
        static void DrawGizmos(TextWriter output)
        {
            Gizmos.Clear();
            foreach (var behaviour in Active<MonoBehaviour>())
            {
                var draw = behaviour.GetType().GetMethod("OnDrawGizmos", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (draw == null) continue;
                output.WriteLine(EngineHost.PathOf(behaviour.gameObject) + ":");
                // Clearing before each invoke keeps each block to that behaviour's own calls.
                Gizmos.Clear();
                draw.Invoke(behaviour, null);
                foreach (var call in Gizmos.Calls) output.WriteLine("  " + call);
            }
        }

        static void Show(TextWriter output)
        {
            // Screen and panel lines need _screens, which is null in screen-test mode.
            if (_screens != null)
            {
                output.WriteLine("screen: " + string.Join(", ", Names(_screens.ScreenContainer)));
                output.WriteLine("panels: " + string.Join(", ", Names(_screens.PanelContainer)));
            }
            foreach (var text in Active<Text>()) output.WriteLine(EngineHost.PathOf(text.gameObject) + ": " + text.text);
            foreach (var slider in Active<Slider>()) output.WriteLine(EngineHost.PathOf(slider.gameObject) + " = " + slider.value.ToString(Inv));
            // The car is whichever VehicleController is above the first active Player-tagged
            // collider; with none found, no car line is printed.
            var car = Active<Collider>().FirstOrDefault(c => c.CompareTag("Player"))?.GetComponentInParent<VehicleController>();
            if (car != null)
            {
                var lights = car.GetComponent<CarLights>();
                var cam = Camera.main.GetComponent<VehicleCameraController>();
                // In AttachTo mode the follow height is printed as empty, and otherwise with a dot
                // decimal.
                output.WriteLine(string.Format(Inv, "car {0}: throttle {1}, brake {2}, steer {3:0.##}, speed {4:0.##}, x {5:0.#}, " +
                    "engine {6}/{7}, brakes {8}, tires {9}, mass {10}, red {11}, white {12}, camera {13} {14}, time scale {15}",
                    car.enabled ? "on" : "off", car.throttleInput, car.brakeInput, car.steerInput, car.speed, car.transform.position.x,
                    car.maxDriveForce, car.forceCurveShape, car.maxBrakeForce, car.tireFriction, car.GetComponent<Rigidbody>().mass,
                    lights.RedLights[0].enabled ? "on" : "off", lights.WhiteLights[0].enabled ? "on" : "off",
                    cam.mode, cam.mode == VehicleCameraController.Mode.AttachTo ? "" : cam.smoothFollow.height.ToString(Inv), Time.timeScale));
            }
            // An image line names the sprite only when one is set, and the color only when it is
            // not white.
            foreach (var image in Active<Image>())
                output.WriteLine(EngineHost.PathOf(image.gameObject) + " [image" + (image.sprite ? " " + image.sprite.name : "") + (image.color == Color.white ? "" : " " + image.color) + "]");
        }

        /// <summary>
        /// Lists the children whose own active flag is set, in child order, regardless of whether
        /// their parents are active.
        /// </summary>
        static IEnumerable<string> Names(Transform container)
        {
            foreach (Transform child in container)
                if (child.gameObject.activeSelf) yield return child.name;
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            // The first command-line argument selects the mode, and no argument means "".
            Host.Start(args.Length > 0 ? args[0] : "");
            string line;
            // Input lines are run in order until standard input ends.
            while ((line = Console.ReadLine()) != null)
            {
                Host.Run(line, Console.Out);
            }
        }
    }
}
