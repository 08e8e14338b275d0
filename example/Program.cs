// The host's part, which Unity plays in the game: builds the scenes the scripts expect, runs the
// frames and passes the player's input, read from standard input a line a step.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// One frame is 0.02 s, so 50 steps make a second of game time, and the splash loop below
    /// prints once per game second.
    /// </summary>
    public const float Frame = 0.02f;
    /// <summary>
    /// These are set by Driving and read by Status and the tests. They stay null until Driving has
    /// run, and each later Driving replaces them.
    /// </summary>
    public static Vcontroller controller;
    public static Vitesse boite;
    public static cameraController camera;
    public static CarChanger changer;
    public static lookatParking pointer;
    public static GameObject[] lights;

    public static FadeLoog Splash()
    {
        // Clear empties the object list and resets time and input, so the splash starts at time 0
        // with no earlier object left to receive messages.
        Engine.Clear();
        GameObject logo = new GameObject("Logo");
        logo.AddComponent<MeshRenderer>();
        FadeLoog fade = logo.AddComponent<FadeLoog>();
        fade.djingle = new AudioClip { name = "jingle" };
        return fade;
    }

    /// <summary>
    /// A null parent leaves the object at the root. The position is taken as a world position,
    /// because the engine's transforms do not move children with their parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent, Vector3 position)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.position = position;
        return g;
    }

    // An on-screen control; pixelInset counts from the bottom left of the screen.
    static T Control<T>(string name, GameObject parent, float x, float y, float size) where T : MonoBehaviour, new()
    {
        // The inset is square, so Steering at (20, 20) with size 160 spans 20 to 180 on both axes,
        // with its centre at (100, 100).
        GameObject g = Make(name, parent, new Vector3());
        g.AddComponent<GUITexture>().pixelInset = new Rect(x, y, size, size);
        return g.AddComponent<T>();
    }

    static GameObject Vehicle(string name, float x)
    {
        GameObject body = Make(name, null, new Vector3(x, 0.5f, 0));
        body.AddComponent<Rigidbody>();
        // The value z = -1.3 comes first, giving the pair at +1.3, left (x - 0.8) then right. So
        // wheels 0 and 1 are the front pair that CarControl steers and the anti-roll bar links. At
        // height 0.5 the wheels are within radius 0.5 plus suspension 0.3, so they count as
        // grounded.
        WheelCollider[] wheels = new[] { -1.3f, 1.3f }.SelectMany(z => new[] { -0.8f, 0.8f },
            (z, side) => Make(name + "Wheel", body, new Vector3(x + side, 0.5f, -z)).AddComponent<WheelCollider>()).ToArray();
        AntiRollBar bar = body.AddComponent<AntiRollBar>();
        bar.WheelL = wheels[0];
        bar.WheelR = wheels[1];
        CarControl control = body.AddComponent<CarControl>();
        control.wheels = wheels;
        // The vehicle takes the controller already stored in the field, which is why Driving adds
        // Vcontroller before building any vehicle.
        control.controller = controller;
        return body;
    }

    // The driving scene, with every object the scripts find by the names they use. The controls
    // come first, so Vcontroller reads what they read in the same frame.
    public static void Driving(string mode)
    {
        Engine.Clear();
        // The mode is stored before any Start runs, because Start only happens on the first
        // Engine.Step.
        GameManager.ControlleMode = mode;
        GameObject wheelPrefab = Make("WheelPrefab", null, new Vector3());
        GameObject touchPrefab = Make("TouchPrefab", null, new Vector3());
        Make("GyroPrefab", null, new Vector3());
        Control<RotableGui>("Steering", wheelPrefab, 20, 20, 160);
        Control<BtDirection>("LeftBT", touchPrefab, 20, 20, 80);
        Control<BtDirection>("RightBT", touchPrefab, 120, 20, 80);
        Control<Pedal>("Frein", null, 600, 20, 80);
        Control<Pedal>("Accel", null, 700, 20, 80);
        boite = Control<Vitesse>("BoiteVitesse", null, 700, 150, 80);
        boite.texturaForward = new Texture2D();
        boite.texturaReverse = new Texture2D();
        // The order is fixed: Status prints the lights in it, and the tests read lights[0] as
        // BrakeLight, [1] as BackLight and [2] as CliG.
        lights = new[] { "BrakeLight", "BackLight", "CliG", "CliD" }.Select(n => Make(n, null, new Vector3())).ToArray();

        GameObject manager = Make("GameManager", null, new Vector3());
        controller = manager.AddComponent<Vcontroller>();
        GameObject car = Vehicle("Car", 0);
        Make("CameraTarget", car, new Vector3(0, 1.5f, 0)).AddComponent<CameraTarget>();
        pointer = Make("ParkingPointer", car, new Vector3(0, 2, 0)).AddComponent<lookatParking>();
        GameObject camera = Make("CarCamera", null, new Vector3(0, 5, -10));
        camera.tag = "MainCamera";
        Scenes.camera = camera.AddComponent<cameraController>();

        changer = manager.AddComponent<CarChanger>();
        changer.car = car;
        changer.bus = Vehicle("Bus", 6);
        changer.polCar = Vehicle("PoliceCar", -6);
        // GameManager's Start gets the Vcontroller through GetComponent, so both must sit on this
        // object. Its parking and pointer fields are filled before the first step runs that Start.
        GameManager start = manager.AddComponent<GameManager>();
        // Seen from the pointer at (0, 2, 0), the parking lies along (20, -2, 20), which is a yaw
        // of 45 degrees.
        start.parking = Make("Parking", null, new Vector3(20, 0, 20)).transform;
        start.pointer = pointer;
    }

    public static string Status()
    {
        CarControl active = new[] { changer.carScript, changer.busScript, changer.polScript }.FirstOrDefault(c => c.enabled);
        WheelCollider w = active.wheels[0];
        // Adding 0 turns a negative zero into plain zero, so a straight wheel prints 0.0 and not
        // -0.0.
        return $"gear {boite.gear} vx {controller.vx:0.00} vy {controller.vy:0.00} brake {controller.brake}"
            + " | lights " + string.Join(" ", lights.Select(l => l.name + (l.activeSelf ? " on" : " off")))
            + $" | {active.gameObject.name} steer {w.steerAngle + 0:0.0} torque {w.motorTorque:0} brake {w.brakeTorque:0}"
            + $" | camera {camera.transform.position} distance {camera.distance:0} height {camera.height:0}"
            + $" | pointer yaw {pointer.transform.eulerAngles.y:0}";
    }
}

public static class Program
{
    const string Usage = "lines: key C|X, button Boite, axis Horizontal|Accel V, tilt X, click X Y, hold X Y, touch X Y, release, wait SECONDS";

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    public static void Main(string[] args)
    {
        Material logo = ((MeshRenderer)Scenes.Splash().GetComponent(typeof(MeshRenderer))).material;
        // Frames run until a script loads the level named Home. Clear has set the name to null, so
        // the loop cannot end before that.
        for (int frame = 1; Application.loadedLevelName != "Home"; frame++)
        {
            Engine.Step(Scenes.Frame);
            if (frame % 50 == 0)
                Console.WriteLine($"splash {Time.time:0.0} s, logo alpha {logo.color.a:0.00}");
        }

        Scenes.Driving(args.Length > 0 ? args[0] : GameManager.ControlleMode);
        // One frame runs every Start before the first status line is printed.
        Engine.Step(Scenes.Frame);
        Console.WriteLine(Usage);
        Console.WriteLine(Scenes.Status());
        for (string line; (line = Console.ReadLine()) != null; )
        {
            // An empty line leaves no words, so w[0] throws and the usage is shown again without
            // running a frame.
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Every command except wait runs for 0.1 s, which is 5 frames.
            float seconds = 0.1f;
            try
            {
                switch (w[0])
                {
                    // Key names are matched without regard to case, so c works as C.
                    case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(w[1], true)); break;
                    case "button": Input.buttonsUp.Add(w[1]); break;
                    case "axis": Input.axes[w[1]] = F(w[2]); break;
                    case "tilt": Input.acceleration = new Vector3(F(w[1]), 0, 0); break;
                    case "click":
                    case "hold": Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0); Input.mouseDown = Input.mouseHeld = true; break;
                    // Touches add up, so several touch lines hold several fingers until release
                    // clears them all.
                    case "touch": Input.touches = Input.touches.Append(new Touch { position = new Vector2(F(w[1]), F(w[2])) }).ToArray(); break;
                    case "release": Input.mouseHeld = false; Input.touches = new Touch[0]; break;
                    case "wait": seconds = F(w[1]); break;
                    // Unknown commands, missing arguments and unreadable numbers all end in the
                    // catch below.
                    default: throw new FormatException();
                }
            }
            catch (Exception)
            {
                Console.WriteLine(Usage);
                continue;
            }
            // Half a frame of slack absorbs float drift. For 0.1 s, t runs 0, 0.02, up to 0.08,
            // then about 0.1, which is past 0.09, so the loop makes exactly 5 steps. A wait of 0
            // or less runs none.
            for (float t = 0; t < seconds - Scenes.Frame / 2; t += Scenes.Frame)
            {
                Engine.Step(Scenes.Frame);
                // A click is held for the first frame only, while a hold stays down until release.
                if (w[0] == "click") Input.mouseHeld = false;
            }
            Console.WriteLine(Scenes.Status());
        }
    }
}
