/*
 * These tests drive the example's scenes from outside. Each test rebuilds the splash or driving
 * scene through Scenes, which clears the engine, then sets the static Input fields, steps frames
 * with Engine.Step and checks scripts' fields, wheel torques, lights and camera. The engine, Input
 * and Time are static and shared, so the tests must not run side by side, which the assembly
 * attribute turns off. The press and touch coordinates come from the control rectangles that
 * Scenes.Driving lays out.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's scene and runs its frames, as the program does.
public class GameTests
{
    const float F = Scenes.Frame;
    static Vcontroller C => Scenes.controller;
    static CarControl Car => Scenes.changer.carScript;
    static GameObject BrakeLight => Scenes.lights[0];
    static GameObject BackLight => Scenes.lights[1];
    static GameObject CliG => Scenes.lights[2];

    static void Run(float seconds)
    {
        for (float t = 0; t < seconds - F / 2; t += F)
            Engine.Step(F);
    }

    /// <summary>
    /// One frame runs every Start, as the program does before its first status line.
    /// </summary>
    static void Drive(string mode)
    {
        Scenes.Driving(mode);
        Engine.Step(F);
    }

    /// <summary>
    /// The mouse stays held until Clear runs in the next Drive or Splash, while mouseDown lasts one
    /// frame only.
    /// </summary>
    static void Press(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseDown = Input.mouseHeld = true;
    }

    static Touch Finger(float x, float y) => new Touch { position = new Vector2(x, y) };

    [Fact]
    public void SplashFadesInAfterTheDelayThenLoadsHome()
    {
        Material logo = ((MeshRenderer)Scenes.Splash().GetComponent(typeof(MeshRenderer))).material;
        Run(3);
        Assert.Equal(0, logo.color.a);
        Run(0.2f);
        Assert.InRange(logo.color.a, 0.1f, 0.5f);
        Run(1.5f);
        Assert.True(logo.color.a >= 1);
        Assert.Null(Application.loadedLevelName);
        Run(3);
        Assert.Equal("Home", Application.loadedLevelName);
    }

    [Fact]
    public void StartFollowsTheTargetFacesTheParkingAndCTogglesTheFarView()
    {
        Drive("wheel");
        Run(3);
        Vector3 camera = Scenes.camera.transform.position, target = GameObject.Find("CameraTarget").transform.position;
        Assert.Equal(target.z - 7, camera.z, 2);
        Assert.Equal(target.y + 5, camera.y, 1);
        Assert.Equal(45, Scenes.pointer.transform.eulerAngles.y, 2);
        Input.keysDown.Add(KeyCode.C);
        Engine.Step(F);
        Assert.Equal((28f, 100f), (Scenes.camera.distance, Scenes.camera.height));
        Input.keysDown.Add(KeyCode.C);
        Engine.Step(F);
        Assert.Equal((7f, 5f), (Scenes.camera.distance, Scenes.camera.height));
    }

    [Fact]
    public void BusButtonEnablesOnlyTheBusAndPutsTheCameraOnIt()
    {
        Drive("wheel");
        // With Screen.height at 480, GUI.Button sees this press at (200, 90), counted from the
        // top.
        Press(200, 390);
        Engine.Step(F);
        Assert.Equal((false, true, false), (Car.enabled, Scenes.changer.busScript.enabled, Scenes.changer.polScript.enabled));
        Assert.Same(Scenes.changer.bus.transform, Scenes.camera.target);
        Assert.Equal(12, Scenes.camera.distance);
    }

    [Fact]
    public void AntiRollBarPushesTheWheelsOppositeByTheirTravel()
    {
        Drive("wheel");
        // Radius 0.5 and suspension 0.3: travel 0.2 on the left, 0.6 on the right, 1.6 apart.
        Car.wheels[0].transform.position = new Vector3(-0.8f, 0.56f, 1.3f);
        Car.wheels[1].transform.position = new Vector3(0.8f, 0.68f, 1.3f);
        Engine.Step(F);
        // Equal and opposite pushes at x = -0.8 and 0.8 give a z torque of 1.6 times the push,
        // here 2000.
        Assert.Equal(0, Car.rigidbody.force.y, 2);
        Assert.Equal(-2000 * 1.6f, Car.rigidbody.torque.z, 0);
    }

    [Fact]
    public void TouchModeSteersLeftAcceleratesAndBrakes()
    {
        Drive("touch");
        // The point (60, 60) lies in LeftBT (20 to 100) and (740, 60) lies in Accel (700 to 780).
        // The later touch at (640, 60) lies in Frein.
        Input.touches = new[] { Finger(60, 60), Finger(740, 60) };
        Run(0.2f);
        float early = C.vx;
        Run(2);
        Assert.InRange(early, 0.05f, 0.5f);
        Assert.InRange(C.vx, 0.95f, 1);
        Assert.Equal(1, C.vy);
        Assert.True(CliG.activeSelf);
        Input.touches = new[] { Finger(640, 60) };
        Engine.Step(F);
        Assert.Equal(1, C.brake);
        Assert.True(BrakeLight.activeSelf);
    }

    [Fact]
    public void WheelHeldEightyDegreesLeftGivesHalfLeftAndNothingWhenMissed()
    {
        Drive("wheel");
        // This point is 50 px from the steering centre (100, 100), 80 degrees left of the top,
        // where RotableGui's Atan2 gives an angle of 80.
        Press(100 - 50 * MathF.Sin(80 * Mathf.Deg2Rad), 100 + 50 * MathF.Cos(80 * Mathf.Deg2Rad));
        Engine.Step(F);
        Assert.Equal(0.5f, C.vx, 3);
        // The point (400, 100) is outside the wheel's 20 to 180 inset, so the angle falls back to
        // 0.
        Press(400, 100);
        Engine.Step(F);
        Assert.Equal(0, C.vx);
    }

    [Fact]
    public void GyroReadsTiltAndJoystickReadsTheAxes()
    {
        Drive("gyro");
        Input.acceleration = new Vector3(0.3f, 0, 0);
        Engine.Step(F);
        Assert.Equal(-0.6f, C.vx, 3);
        Drive("joystick");
        Input.axes["Horizontal"] = -1;
        Input.axes["Accel"] = -0.5f;
        Engine.Step(F);
        Assert.Equal((1f, -0.5f, 1), (C.vx, C.vy, C.brake));
    }

    [Fact]
    public void InputDrivesOnlyTheEnabledVehicle()
    {
        Drive("joystick");
        Input.axes["Horizontal"] = 0.5f;
        Input.axes["Accel"] = 1;
        Run(0.1f);
        // CarControl sets steerAngle to -vx × 30, so 15 means vx is -0.5. Rear wheel 2 is not
        // steered, and a torque of 200 is vy 1 × maxTorque.
        Assert.Equal((15f, 15f, 0f), (Car.wheels[0].steerAngle, Car.wheels[1].steerAngle, Car.wheels[2].steerAngle));
        Assert.All(Car.wheels, w => Assert.Equal(200, w.motorTorque));
        // The bus's CarControl is disabled, so its FixedUpdate never runs and its torques stay 0.
        Assert.All(Scenes.changer.busScript.wheels, w => Assert.Equal(0, w.motorTorque));
    }

    [Fact]
    public void XReversesTurnsTheCameraTargetAndBrakesTheCarForASecond()
    {
        Drive("joystick");
        Input.axes["Accel"] = 1;
        Input.keysDown.Add(KeyCode.X);
        Run(0.1f);
        Transform target = GameObject.Find("CameraTarget").transform;
        Assert.Equal(-1, Scenes.boite.gear);
        Assert.Same(Scenes.boite.texturaReverse, Scenes.boite.gTexture.texture);
        Assert.True(BackLight.activeSelf);
        Assert.Equal(180, target.eulerAngles.y);
        // Right after the shift the car is in the emergency state, with no torque and the full
        // 1000 brake.
        Assert.Equal((0f, 1000f), (Car.wheels[0].motorTorque, Car.wheels[0].brakeTorque));
        Run(1);
        Assert.Equal((-200f, 0f), (Car.wheels[0].motorTorque, Car.wheels[0].brakeTorque));
        Input.keysDown.Add(KeyCode.X);
        Engine.Step(F);
        Assert.Equal(1, Scenes.boite.gear);
        Assert.Same(Scenes.boite.texturaForward, Scenes.boite.gTexture.texture);
        Assert.Equal(0, target.eulerAngles.y);
    }

    [Fact]
    public void TouchHeldOnTheLeverFlipsTheGearOnce()
    {
        Drive("touch");
        Application.platform = RuntimePlatform.Android;
        // The point (740, 190) is on the lever, which spans 700 to 780 by 150 to 230. A new Touch
        // has phase Began, the enum's first value, and EndFrame turns it to Stationary after the
        // first frame.
        Input.touches = new[] { Finger(740, 190) };
        Run(0.5f);
        Assert.Equal(-1, Scenes.boite.gear);
    }
}
