/*
 * Drives CarController through its on-screen pads, seen by an orthographic HUD camera, and checks
 * the torques it puts on four WheelCollider objects, the pad sprites, the views and the horn; two
 * more tests cover CameraSwitchScript and MapPoint. Each test presses, taps or touches a pad at
 * its screen position and runs frames with Engine.Frame, then reads wheel fields that the stub
 * only stores. The constructor builds a fresh car and pads for every test, and each test sets
 * Screen, platform or PlayerPrefs before its first frame.
 */
using UnityEngine;
using Xunit;

public class CarTests : SceneTest
{
    readonly Camera hud;
    readonly CarController car;
    /// <summary>
    /// Indexes 0 and 1 are the front wheels and 2 and 3 the rear, as the drive tests read them.
    /// </summary>
    readonly WheelCollider[] wheels = new WheelCollider[4];

    /// <summary>The car with its four wheels, and the pads on the HUD camera, in a fresh level.</summary>
    public CarTests()
    {
        // These flags are static and outlive a test instance, so each test starts with time
        // running and the game not paused.
        TimeController.isTimeOver = false;
        TimeController.isGamePaused = false;
        hud = Make("hud", 0, 0, -10).AddComponent<Camera>();
        var body = Make("car", 0, 0, 20);
        body.AddComponent<Rigidbody>().mass = 1500;
        body.AddComponent<AudioSource>();
        car = body.AddComponent<CarController>();
        // The car gets the same camera that Press and Tap use here, so both agree on where a pad
        // is on screen.
        car.hcamera = hud;
        car.enginePower = 100;
        car.wheels = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            var wheel = Make("wheel" + i, 0, 0, 20);
            wheels[i] = wheel.AddComponent<WheelCollider>();
            car.wheels[i] = wheel.transform;
        }
        car.frdisks = new[] { Make("disk0").transform, Make("disk1").transform };
        car.tyre = new Transform[0];
        car.GasPad = Button("gas", 0, -3);
        car.BreakPad = Button("brake", 0, -1);
        car.GearPad = Button("gear", 0, 1);
        car.cameraS = Button("view", -6, 3);
        // The inner camera starts inactive, so the first tap on the camera pad must turn it on.
        car.inerCam = Make("inner camera", active: false);
        car.gearForward = new Sprite();
        car.gearReverse = new Sprite();
    }

    [Fact]
    public void StartAnchorsThePadsToTheRightEdge()
    {
        // The expected x values lie 140, 320 and 200 pixels left of this 1600-pixel right edge,
        // and gas keeps the y of -3 it was made with.
        Screen.width = 1600;
        Engine.Frame(0.1f);

        Assert.Equal(1460, hud.WorldToScreenPoint(car.GasPad.transform.position).x, 2);
        Assert.Equal(1280, hud.WorldToScreenPoint(car.BreakPad.transform.position).x, 2);
        Assert.Equal(1400, hud.WorldToScreenPoint(car.GearPad.transform.position).x, 2);
        Assert.Equal(-3, car.GasPad.transform.position.y, 3);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void HoldingGasDrivesTheRearWheelsOrAllFour(int fourWheelDrive)
    {
        // With 0 only rear wheels 2 and 3 get the 60 of torque; with 1 the front pair gets it too,
        // hence 60 * fourWheelDrive for wheel 0.
        PlayerPrefs.SetInt("fourwheeldrive", fourWheelDrive);
        Engine.Frame(0.1f);

        Press(hud, car.GasPad);
        Engine.Frame(0.1f);

        Assert.Equal(60, wheels[2].motorTorque, 3);
        Assert.Equal(60, wheels[3].motorTorque, 3);
        Assert.Equal(60 * fourWheelDrive, wheels[0].motorTorque, 3);
        Assert.Equal(0, wheels[2].brakeTorque);

        // Letting go of the pad drops the rear torque back to zero within one frame.
        Release();
        Engine.Frame(0.1f);
        Assert.Equal(0, wheels[2].motorTorque);
    }

    [Fact]
    public void TheGearPadTurnsToReverse()
    {
        Engine.Frame(0.1f);
        Tap(hud, car.GearPad);
        Assert.Same(car.gearReverse, car.GearPad.GetComponent<SpriteRenderer>().sprite);

        Press(hud, car.GasPad);
        // In reverse the same press gives the rear wheel -60 instead of 60.
        Assert.Equal(-60, wheels[2].motorTorque, 3);
    }

    [Fact]
    public void TheBrakePadBrakesAllFourAndReleasingOverItClearsTheBrake()
    {
        Engine.Frame(0.1f);
        Tap(hud, car.GasPad);
        Press(hud, car.BreakPad);

        // While the brake pad is held, every wheel, front and rear, gets 750 and the rear ones no
        // drive; releasing over the pad sets all four back to 0.
        foreach (var wheel in wheels) Assert.Equal(750, wheel.brakeTorque);
        Assert.Equal(0, wheels[2].motorTorque);

        Release();
        foreach (var wheel in wheels) Assert.Equal(0, wheel.brakeTorque);
    }

    [Fact]
    public void GasByTouchOnAPhone()
    {
        Application.platform = RuntimePlatform.Android;
        Engine.Frame(0.1f);

        // On Android the pads are read from Input.touches: a Began touch at the pad's pixel
        // position acts as a press, and an empty array as a release.
        Input.touches = new[] { new Touch { position = ScreenOf(car.GasPad), phase = TouchPhase.Began } };
        Engine.Frame(0.1f);
        Assert.Equal(60, wheels[2].motorTorque, 3);

        Input.touches = new Touch[0];
        Engine.Frame(0.1f);
        Assert.Equal(0, wheels[2].motorTorque);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheHornSoundsByMouseOrByTouchOnAPhone(bool phone)
    {
        if (phone) Application.platform = RuntimePlatform.Android;
        car.hornButton = Button("horn", -3, -3);
        car.hornSound = new AudioClip();
        Engine.Frame(0.1f);

        if (phone)
        {
            Input.touches = new[] { new Touch { position = ScreenOf(car.hornButton), phase = TouchPhase.Began } };
            Engine.Frame(0.1f);
        }
        else Press(hud, car.hornButton);
        // The stub AudioSource only remembers the last clip given to PlayOneShot, which is how the
        // horn is checked.
        Assert.Same(car.hornSound, car.GetComponent<AudioSource>().lastOneShot);
    }

    /// <summary>
    /// Turns a pad's world position into the pixel position a touch would have, dropping the depth
    /// the camera returns in z.
    /// </summary>
    Vector2 ScreenOf(GameObject pad)
    {
        Vector3 screen = hud.WorldToScreenPoint(pad.transform.position);
        return new Vector2(screen.x, screen.y);
    }

    [Fact]
    public void TheCameraPadTogglesTheInnerCamera()
    {
        Engine.Frame(0.1f);
        Tap(hud, car.cameraS);
        Assert.True(car.inerCam.activeSelf);

        Tap(hud, car.cameraS);
        Assert.False(car.inerCam.activeSelf);
    }

    [Fact]
    public void PauseLocksTheWheelsAndStopsThePads()
    {
        Engine.Frame(0.1f);
        // Pausing locks every wheel with 1350 of brake, more than the brake pad's 750, and a gas
        // press then adds no torque.
        car.Pause(true);
        Press(hud, car.GasPad);

        foreach (var wheel in wheels) Assert.Equal(1350, wheel.brakeTorque);
        Assert.Equal(0, wheels[2].motorTorque);
    }

    [Fact]
    public void PadsAreIgnoredOnceTimeIsOverOrTheGameIsPaused()
    {
        Engine.Frame(0.1f);
        TimeController.isTimeOver = true;
        // Either flag alone stops the gas pad; the release between the halves makes the second
        // press a new one, not one still held.
        Press(hud, car.GasPad);
        Assert.Equal(0, wheels[2].motorTorque);

        Release();
        TimeController.isTimeOver = false;
        TimeController.isGamePaused = true;
        Press(hud, car.GasPad);
        Assert.Equal(0, wheels[2].motorTorque);
    }

    [Fact]
    public void TheCameraIconTogglesTheInsideCameraAndItsSprite()
    {
        Dialogs();
        var inside = Make("inside");
        // The object tagged innerCamera is what the icon turns on and off, while the icon's own
        // sprite swaps between outsideView and cam2.
        inside.tag = "innerCamera";
        var icon = Button("icon", 6, 3);
        icon.AddComponent<AudioSource>();
        var outsideView = icon.GetComponent<SpriteRenderer>().sprite = new Sprite();
        var view = icon.AddComponent<CameraSwitchScript>();
        view.cam2 = new Sprite();
        Engine.Frame(0.1f);

        Tap(Camera.main, icon);
        Assert.True(inside.activeSelf);
        Assert.Same(view.cam2, icon.GetComponent<SpriteRenderer>().sprite);

        Tap(Camera.main, icon);
        Assert.False(inside.activeSelf);
        Assert.Same(outsideView, icon.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void TheMapMarkerFollowsTheCarOnXAndZ()
    {
        // The point starts at y = 50 and the car at (10, 0, 5); after one frame the point takes
        // the car's x and z but keeps its own y, ending at (10, 50, 5).
        var marker = Make("map").AddComponent<MapPoint>();
        marker.usercar = Make("user car", 10, 0, 5);
        marker.point = Make("point", 0, 50, 0);

        Engine.Frame(0.1f);

        Assert.Equal(new Vector3(10, 50, 5), marker.point.transform.position);
    }
}
