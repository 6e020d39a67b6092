using System.Reflection;
using UnityEngine;
using Xunit;

public class RaceTests : SceneTest
{
    /// <summary>Gives every unset GameObject field of the script an object named after it.</summary>
    static void Fill(object script, bool active)
    {
        // GetFields with no arguments sees only public fields, and a field already assigned by the
        // test is kept, so a test can wire the objects it checks and leave Fill to add the rest.
        foreach (FieldInfo field in script.GetType().GetFields())
            if (field.FieldType == typeof(GameObject) && field.GetValue(script) == null)
                field.SetValue(script, Make(field.Name, active: active));
    }

    static TimeController Timer(GameObject holder, float seconds)
    {
        // The text display is a TextMesh on the same holder, so the test reads the timer's output
        // from timeText.text.
        var timer = holder.AddComponent<TimeController>();
        timer.seconds = seconds;
        timer.timeText = holder.AddComponent<TextMesh>();
        return timer;
    }

    [Fact]
    public void TheIntroDogJumpsAndTheGangsterFallsAtSixteenSeconds()
    {
        var intro = Make("intro").AddComponent<MainEffect>();
        intro.dog = Make("dog");
        intro.gangster = Make("gangster");
        foreach (var actor in new[] { intro.dog, intro.gangster })
        {
            actor.AddComponent<Animation>();
            actor.AddComponent<CharterScript1>().points = new Transform[0];
        }

        // At 0.1 s a frame this is 162 frames, just past sixteen seconds; the next 0.2 s show that
        // the dog's script stops only after the gangster's.
        Run(16.2f);
        Assert.True(intro.dog.animation.IsPlaying("jump"));
        Assert.False(intro.gangster.GetComponent<CharterScript1>().enabled);
        Assert.True(intro.dog.GetComponent<CharterScript1>().enabled);

        Run(0.2f);
        Assert.False(intro.dog.GetComponent<CharterScript1>().enabled);
        Assert.True(intro.gangster.animation.IsPlaying("death"));
    }

    [Fact]
    public void TheCarButtonShowsNearTheCarAndATapSwitchesToDriving()
    {
        var dialogs = Dialogs();
        // The timer starts off here, so any counting seen at the end is set off by the tap.
        TimeController.isStarted = false;
        var gangster = Make("gangster");
        var entry = gangster.AddComponent<CollisionDetection>();
        entry.gangster = gangster;
        // With the car 5 units from the gangster the button must stay hidden; moving the car to
        // 1.5 units must show it.
        entry.car = Make("car", 0, 0, 5);
        entry.carbutton = Button("car button", 5, -3, active: false);
        entry.cam = Camera.main;
        entry.time = Make("time", active: false);
        var timer = Timer(entry.time, 60);
        // Fill makes every unwired object hidden, and the next line switches on those the tap is
        // expected to hide, so each hidden check below can fail.
        Fill(entry, active: false);
        foreach (var shown in new[] { entry.joystick, entry.hitbutton, entry.stickbutton, entry.cam1, entry.arrow1 }) shown.SetActive(true);

        Engine.Frame(0.1f);
        Assert.False(entry.carbutton.activeSelf);
        entry.car.transform.position = new Vector3(0, 0, 1.5f);
        Engine.Frame(0.1f);
        Assert.True(entry.carbutton.activeSelf);

        Tap(Camera.main, entry.carbutton);
        foreach (var hidden in new[] { entry.joystick, entry.hitbutton, entry.stickbutton, gangster, entry.cam1, entry.carbutton, entry.arrow1 })
            Assert.False(hidden.activeSelf);
        foreach (var shown in new[] { entry.race, entry.parking, entry.cam2, entry.arrow2, entry.time, entry.driver, entry.round })
            Assert.True(shown.activeSelf);
        Assert.False(entry.enabled);

        Run(0.5f);
        // Half a second is 5 frames from 60, so about 59.5 s remain. The text drops the fraction
        // and shows 59.
        Assert.InRange(timer.seconds, 59.2f, 59.6f);
        Assert.Equal("59", timer.timeText.text);
    }

    [Fact]
    public void TheCarButtonFollowsContactsAndATapStartsTheRace()
    {
        Dialogs();
        var gangster = Make("gangster", 0, 0, -3);
        var controller = gangster.AddComponent<CharacterController>();
        var entry = gangster.AddComponent<CollisionDetection2>();
        entry.gangster = gangster;
        entry.car = Make("car", 0, 0, 1.5f);
        entry.car.AddComponent<BoxCollider>();
        // The wall sits just behind the gangster, so touching something other than the car must
        // leave the button hidden.
        Make("wall", 0, 0, -3.5f).AddComponent<BoxCollider>();
        entry.carbutton = Button("car button", 5, -3);
        entry.cam = Camera.main;
        entry.target = Make("target");
        var racer = Add<CharterScript>(entry.target, enabled: false);
        racer.points = new Transform[0];
        Fill(entry, active: false);

        Engine.Frame(0.1f);
        controller.Move(Vector3.zero);
        Assert.False(entry.carbutton.activeSelf);
        // Moving 3.6 along z from z -3 carries the controller into the car's box at z 1.5; the
        // frame after this contact must show the button.
        controller.Move(new Vector3(0, 0, 3.6f));
        Engine.Frame(0.1f);
        controller.Move(Vector3.zero);
        Assert.True(entry.carbutton.activeSelf);

        Tap(Camera.main, entry.carbutton);
        Assert.False(gangster.activeSelf);
        Assert.True(entry.race.activeSelf);
        Assert.True(entry.driver.activeSelf);
        Assert.True(racer.enabled);
        Assert.True(TimeController.isStarted);
    }

    [Fact]
    public void TheLevelTimerCountsWhileOnAndFailsAtZero()
    {
        var dialogs = Dialogs();
        var timer = Timer(Make("time"), 3);
        TimeController.isStarted = false;
        // While isStarted is false a second passes with no change to seconds.
        Run(1);
        Assert.Equal(3, timer.seconds);

        TimeController.isStarted = true;
        Run(1);
        Assert.Equal("2", timer.timeText.text);

        TimeController.isGamePaused = true;
        // Pausing freezes the display at 2 even though a second passes.
        Run(1);
        Assert.Equal("2", timer.timeText.text);

        TimeController.isGamePaused = false;
        // The 2 s left run out inside the 2.5 s, and the timer ends at 0 with the failed dialog
        // shown.
        Run(2.5f);
        Assert.True(TimeController.isTimeOver);
        Assert.Equal("0", timer.timeText.text);
        Assert.True(dialogs.failedDialog.activeSelf);
    }

    [Fact]
    public void TheCountdownShowsThreeTwoOneZeroThenStartsTheRace()
    {
        Dialogs();
        var mission = Make("mission").AddComponent<MissionEvent>();
        var watch = Make("race timer");
        watch.tag = "Camera";
        // The race timer starts disabled on an object tagged Camera; the checks below show the
        // countdown is what turns it on.
        var raceTimer = Add<TimeController1>(watch, enabled: false);
        raceTimer.seconds = 30;
        raceTimer.timeText = watch.AddComponent<TextMesh>();
        mission.pousecollider = Make("pause");
        Add<BoxCollider>(mission.pousecollider, enabled: false);
        mission.user = Make("user");
        mission.user.AddComponent<Rigidbody>();
        Fill(mission, active: false);
        // Each racer type is stored as a CharterScript, so each is a CharterScript or derives from
        // it; all start disabled on hidden objects that Fill made.
        var racers = new CharterScript[] { Add<CharterScript>(mission.c1, false), Add<CharterScript2>(mission.c2, false), Add<CharterScript3>(mission.c3, false), Add<CharterScript4>(mission.c4, false) };
        foreach (var racer in racers)
        {
            racer.points = new Transform[0];
            Add<Animation>(racer.gameObject, enabled: false);
        }

        var signs = new[] { mission.three, mission.two, mission.one, mission.zeero };
        for (int shown = 0; shown < 4; shown++)
        {
            // The first sign shows after 1.5 s, then each next one a second later: three at 1.5,
            // two at 2.5, one at 3.5, zero at 4.5.
            Run(shown == 0 ? 1.5f : 1);
            for (int sign = 0; sign < 4; sign++) Assert.Equal(sign == shown, signs[sign].activeSelf);
        }
        Assert.True(mission.user.rigidbody.isKinematic);
        Assert.False(raceTimer.enabled);

        // At 5.0 s zero hides, and only now do the racers, the race timer and the pause box switch
        // on, and the player's body stops being kinematic.
        Run(0.5f);
        Assert.False(mission.zeero.activeSelf);
        Assert.True(raceTimer.enabled);
        Assert.True(mission.pousecollider.GetComponent<BoxCollider>().enabled);
        Assert.True(mission.jumpbutton.activeSelf);
        foreach (var racer in racers) Assert.True(racer.enabled && racer.GetComponent<Animation>().enabled);
        Assert.False(mission.user.rigidbody.isKinematic);
    }

    [Fact]
    public void ARacerRunsThroughItsPointsAtItsSpeedAndStopsAtTheLast()
    {
        var racer = Make("racer").AddComponent<CharterScript>();
        racer.points = new[] { Make("turn", 0, 0, 10).transform, Make("finish", 10, 0, 10).transform };
        racer.speed = 5;

        Run(1);
        Assert.Equal(5, racer.transform.position.z, 3);
        Assert.InRange(racer.transform.TransformDirection(Vector3.forward).z, 0.99f, 1);

        // At speed 5 the racer reaches the turn at z 10 after 2 s and spends the third second
        // moving along x, so it sits at x 5.
        Run(2);
        Assert.Equal(5, racer.transform.position.x, 3);
        Assert.Equal(10, racer.transform.position.z, 3);

        // It reaches the finish at 4 s, so by 6 s it would be at x 15 if it kept going; it stays
        // at the last point.
        Run(3);
        Assert.Equal(new Vector3(10, 0, 10), racer.transform.position);
    }

    [Fact]
    public void TheRaceTimerCountsDownAndFailsAtZero()
    {
        var dialogs = Dialogs();
        var watch = Make("race timer").AddComponent<TimeController1>();
        watch.seconds = 2;
        watch.timeText = watch.gameObject.AddComponent<TextMesh>();

        // After 1.5 s, 0.5 s remain, which shows as 0, yet the failed dialog waits until the time
        // is fully used.
        Run(1.5f);
        Assert.Equal("0", watch.timeText.text);
        Assert.False(dialogs.failedDialog.activeSelf);

        Run(1);
        Assert.True(dialogs.failedDialog.activeSelf);
    }
}
