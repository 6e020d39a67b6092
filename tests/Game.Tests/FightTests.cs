/*
 * Plays out fights between the gangster and police officers through Front, Back, the side scripts,
 * CollisionDetect and the staged Kill and Police scripts, and checks lives, animations, dialogs
 * and cash. Many scripts are named by string and filled by reflection, so one helper arms any of
 * them with the shared fields and skips those a script lacks. Time passes with Run and
 * Engine.Frame. Most checks lean on the stub Animation, where a clip counts as playing until
 * another replaces it, and on stub colliders as plain boxes.
 */
using System;
using UnityEngine;
using Xunit;

public class FightTests : SceneTest
{
    /// <summary>
    /// The success and failed dialogs from Dialogs(), read to tell whether and how a fight ended.
    /// </summary>
    readonly GameDialogs dialogs;
    readonly Camera camera;
    readonly GameObject gangster, hit, stick;

    /// <summary>The gangster at the origin, and the hit and stick buttons that send him Jumpp and Jumpp2.</summary>
    public FightTests()
    {
        dialogs = Dialogs();
        camera = Camera.main;
        gangster = Make("gangster");
        gangster.AddComponent<CharacterController>();
        gangster.AddComponent<Animation>();
        gangster.AddComponent<AudioSource>();
        hit = Button("hit", -6, -3);
        stick = Button("stick", -4, -3);
        // The tests tap these buttons through the same camera the Mybutton scripts are given, so a
        // tap lands where the scripts look for it.
        foreach (var (button, message) in new[] { (hit, "Jumpp"), (stick, "Jumpp2") })
        {
            var sender = button.AddComponent<Mybutton>();
            sender.target = gangster;
            sender.message = message;
            sender.cam = camera;
        }
    }

    /// <summary>
    /// An officer is a unit box collider with an Animation; active: false keeps later stages out of
    /// the fight until an earlier one brings them in.
    /// </summary>
    static GameObject Officer(float x, float z, bool active = true)
    {
        var officer = Make("police", x, 0, z, active);
        officer.AddComponent<BoxCollider>();
        officer.AddComponent<Animation>();
        return officer;
    }

    /// <summary>
    /// GetField finds only public fields and gives null for a name the script lacks, so that name
    /// is skipped instead of failing; Arm relies on this.
    /// </summary>
    static void Set(object target, string field, object value) => target.GetType().GetField(field)?.SetValue(target, value);

    /// <summary>
    /// Calls the generic AddComponent with the type found by name in the assembly holding Front, so
    /// InlineData strings can pick the script, then sets enabled on the result.
    /// </summary>
    static Behaviour Add(GameObject holder, string type, bool enabled = true)
    {
        var added = (Behaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(typeof(Front).Assembly.GetType(type)).Invoke(holder, null);
        added.enabled = enabled;
        return added;
    }

    /// <summary>Fills the fields every fight script shares.</summary>
    static void Arm(object script, GameObject gangster, GameObject police, int lives)
    {
        // Each UI object is a fresh, active object of its own, so a test can tell from activeSelf
        // which ones a script has hidden.
        foreach (var field in new[] { "controls", "joystick", "hitbutton", "lifebar", "lifebar1", "lifebar2", "round" })
            Set(script, field, Make(field));
        Set(script, "gangster", gangster);
        Set(script, "police", police);
        // The tests see icon lives-1 go off first as blows land, then the lower ones.
        Set(script, "playerLife", Icons(lives));
        Set(script, "lifeCount", lives);
        Set(script, "policeman", Make("policeman").AddComponent<TextMesh>());
        Set(script, "tmCash", Make("cash").AddComponent<TextMesh>());
    }

    [Fact]
    public void TheForwardOfficerWalksUpAndPunchesTheGangsterDown()
    {
        // The officer starts 25 units ahead on z with the gangster at the origin, too far to act:
        // after Run(0.5f) he is still at 25 and idle.
        var officer = Officer(0, 25);
        var front = officer.AddComponent<Front>();
        Arm(front, gangster, officer, 2);

        Run(0.5f);
        Assert.Equal(25, officer.transform.position.z);
        Assert.True(officer.animation.IsPlaying("idle"));

        // At z = 15 the gangster is 10 away; within Run(0.2f) the officer walks about one unit, to
        // between 24 and 24.1.
        gangster.transform.position = new Vector3(0, 0, 15);
        Run(0.2f);
        Assert.True(officer.animation.IsPlaying("walk"));
        Assert.InRange(officer.transform.position.z, 24, 24.1f);

        // He stops 4 to 4.5 units short and by then has taken one of the two lives; Run(4) brings
        // the second down.
        Run(5);
        Assert.InRange(Vector3.Distance(officer.transform.position, gangster.transform.position), 4, 4.5f);
        Assert.False(front.playerLife[1].activeSelf);
        Assert.True(front.playerLife[0].activeSelf);

        Run(4);
        Assert.False(front.playerLife[0].activeSelf);
        Assert.True(gangster.animation.IsPlaying("death"));
        // Death hides the joystick and hit button at once, but the failed dialog only appears
        // after a further Run(2).
        Assert.False(front.joystick.activeSelf);
        Assert.False(front.hitbutton.activeSelf);
        Assert.False(dialogs.failedDialog.activeSelf);

        Run(2);
        Assert.True(dialogs.failedDialog.activeSelf);
    }

    [Theory]
    [InlineData("Back", 0, -2)]
    [InlineData("Left", -2, 0)]
    [InlineData("Right", 2, 0)]
    [InlineData("Back1", 0, -0.8f)]
    [InlineData("Back4", 0, -0.8f)]
    [InlineData("Right1", 0.8f, 0)]
    [InlineData("Right2", 0.8f, 0)]
    [InlineData("Right3", 0.8f, 0)]
    public void ASideOfficerStrikesAgainAfterAStepAwayAndAHitUntilTheGangsterFails(string side, float x, float z)
    {
        // The side's ray comes from a sensor that the officer's turns toward the gangster leave as it is.
        var attack = Add(Make("sensor"), side);
        // The officer stands at the origin and the gangster at the side's offset: 2 units for
        // Back, Left and Right, 0.8 for the numbered ones.
        Arm(attack, gangster, Officer(0, 0), 2);
        var lives = (GameObject[])attack.GetType().GetField("playerLife").GetValue(attack);
        gangster.transform.position = new Vector3(x, 0, z);

        Run(1.5f);
        // Ten times the offset, 20 or 8 units away, is out of reach, and no life is lost over
        // Run(1.7f).
        gangster.transform.position = new Vector3(x * 10, 0, z * 10);
        Run(1.7f);
        Assert.True(lives[1].activeSelf);

        // Back at the offset, one blow lands within Run(3.2f) and the next within Run(3.1f),
        // taking lives 1 then 0.
        gangster.transform.position = new Vector3(x, 0, z);
        Run(3.2f);
        Assert.False(lives[1].activeSelf);
        Assert.True(lives[0].activeSelf);

        Run(3.1f);
        Assert.False(lives[0].activeSelf);
        Assert.True(gangster.animation.IsPlaying("death"));
        Assert.False(dialogs.failedDialog.activeSelf);

        Run(2);
        Assert.True(dialogs.failedDialog.activeSelf);

        // The fallen gangster is struck no more.
        dialogs.failedDialog.SetActive(false);
        // With the dialog hidden again, Run(5) shows whether any further blow would reopen it.
        Run(5);
        Assert.False(dialogs.failedDialog.activeSelf);
    }

    [Theory]
    [InlineData(0.1f)]
    [InlineData(1.5f)]
    public void WithBClearedBeforeTheSwingOrDuringTheWindUpTheSideOfficerLandsNoBlow(float clearedAt)
    {
        var officer = Officer(0, 0);
        var back = officer.AddComponent<Back>();
        Arm(back, gangster, officer, 1);
        gangster.transform.position = new Vector3(0, 0, -2);
        // Back.canFight is static and cleared mid-fight: at 0.1 before any swing, at 1.5 during
        // the wind-up, when punch has begun but no blow has landed.
        Run(clearedAt);
        Back.canFight = false;

        Run(4);

        Assert.True(back.playerLife[0].activeSelf);
        Assert.False(gangster.animation.IsPlaying("hit"));
        // The stub keeps punch playing once started, so it reads true only for 1.5, where the
        // wind-up began before canFight was cleared.
        Assert.Equal(clearedAt > 1, officer.animation.IsPlaying("punch"));
    }

    [Fact]
    public void TheHitAndStickButtonsFellTheOfficerInReachOnly()
    {
        // At z = 3 the officer is out of reach: the punch still plays, but no life icon goes off.
        var officer = Officer(0, 3);
        var fight = gangster.AddComponent<CollisionDetect>();
        Arm(fight, gangster, officer, 2);

        Tap(camera, hit);
        Assert.True(gangster.animation.IsPlaying("punch"));
        Run(3);
        Assert.True(fight.playerLife[1].activeSelf);

        // At z = 0.5 he is in reach; a frame runs at the new position before the tap.
        officer.transform.position = new Vector3(0, 0, 0.5f);
        Engine.Frame(0.1f);
        Tap(camera, hit);
        Run(2.2f);
        Assert.False(fight.playerLife[1].activeSelf);
        Assert.True(fight.playerLife[0].activeSelf);

        Tap(camera, stick);
        Assert.True(gangster.animation.IsPlaying("stick"));
        Run(2.2f);
        Assert.False(fight.playerLife[0].activeSelf);
        Assert.True(officer.animation.IsPlaying("death"));
        // The fallen officer loses his collider, and the policeman text becomes 1.
        Assert.False(officer.GetComponent<BoxCollider>().enabled);
        Assert.Equal("1", fight.policeman.text);
        Assert.False(dialogs.successDialog.activeSelf);

        Run(2);
        Assert.True(dialogs.successDialog.activeSelf);

        // Blows at the fallen officer win nothing more.
        dialogs.successDialog.SetActive(false);
        // A hit and Run(4.5f) give any blow time to land and any dialog time to show.
        Tap(camera, hit);
        Run(4.5f);
        Assert.False(dialogs.successDialog.activeSelf);
    }

    [Fact]
    public void TheDestinationPaysOnceAndWinsAndAFailBoxLoses()
    {
        var fight = gangster.AddComponent<CollisionDetect>();
        Arm(fight, gangster, Officer(0, 10), 1);
        Make("destination", 0, 0, -3).AddComponent<BoxCollider>();
        var trap = Make("pit", 0, 0, 3);
        trap.tag = "fail";
        trap.AddComponent<BoxCollider>();
        Engine.Frame(0.1f);
        var controller = gangster.GetComponent<CharacterController>();

        // The destination spans z -3.5 to -2.5 and the gangster's unit box -0.5 to 0.5; after -2.5
        // it spans -3 to -2 and overlaps, and after -0.1 it still does, so the destination is
        // reported twice yet pays 100 once.
        controller.Move(new Vector3(0, 0, -2.5f));
        controller.Move(new Vector3(0, 0, -0.1f));
        Assert.Equal(100, PlayerPrefs.GetInt("myCash"));
        Assert.Equal("100", fight.tmCash.text);
        Assert.True(dialogs.successDialog.activeSelf);
        Assert.False(fight.controls.activeSelf);
        Assert.Equal(0, Time.timeScale);

        // From -2.6 a move of 5.1 ends at 2.5, where the box spans 2 to 3 and touches the pit's
        // 2.5 to 3.5; the move jumps there, so nothing between is touched.
        controller.Move(new Vector3(0, 0, 5.1f));
        Assert.True(dialogs.failedDialog.activeSelf);
    }

    [Theory]
    [InlineData(new[] { "Kill_4", "Kill_5", "Kill_6", "Kill_7" }, new[] { "1", "2", "3", "" }, new[] { 1, 2, 3, 4 }, new[] { 2, 3, 4 })]
    [InlineData(new[] { "Police2", "Police3", "Police4", "Police6" }, new[] { "2", "3", "4", "" }, new[] { 2, 3, 4, 5 }, new[] { 3, 4, 5 })]
    [InlineData(new[] { "Police5", "Police6" }, new[] { "5", "" }, new[] { 5, 5 }, new[] { 5 })]
    [InlineData(new[] { "Police7", "Police8", "Police9", "Police10" }, new[] { "1", "2", "3", "" }, new[] { 1, 2, 3, 4 }, new[] { 1, 2, 3 })]
    public void EachFallenOfficerBringsInTheNextStageAndTheLastWins(string[] stages, string[] families, int[] ns, int[] arrows)
    {
        // Each row gives the stage scripts in order, the suffix of each stage's officer scripts
        // (empty for plain Front, Back, Left and Right), the n each stage holds after its officer
        // falls, and the arrowTar after each handover.
        var officers = new GameObject[stages.Length];
        var scripts = new Behaviour[stages.Length];
        for (int i = 0; i < stages.Length; i++)
        {
            // Officers stand 10 apart on x so only the one being fought is in reach; only the
            // first officer is active and only the first stage enabled.
            officers[i] = Officer(10 * i, 0, active: i == 0);
            // The officer scripts start disabled, and each stage is armed with one life, so a
            // single blow fells each officer.
            foreach (var part in new[] { "Front", "Back", "Left", "Right" }) Add(officers[i], part + families[i], enabled: false);
            scripts[i] = Add(gangster, stages[i], enabled: i == 0);
        }
        for (int i = 0; i < stages.Length; i++)
        {
            Arm(scripts[i], gangster, officers[i], 1);
            Set(scripts[i], "police1", officers[i]);
            // The last stage gets no police2, having no officer to hand over to.
            if (i + 1 < stages.Length) Set(scripts[i], "police2", officers[i + 1]);
        }
        // arrowTar is static, so it is reset before the stages run.
        TargetPod.arrowTar = 0;

        for (int i = 0; i < stages.Length; i++)
        {
            // Half a unit behind the officer on z is within reach of the hit button.
            gangster.transform.position = officers[i].transform.position + new Vector3(0, 0, -0.5f);
            Engine.Frame(0.1f);
            Tap(camera, hit);
            Run(4.5f);
            // For the Police5 row both stages hold 5; for the Police7 row n runs 1 to 4 while
            // arrowTar runs 1, 2, 3.
            Assert.Equal(ns[i], scripts[i].GetType().GetField("n").GetValue(scripts[i]));
            if (i + 1 == stages.Length) break;
            Assert.Equal(arrows[i], TargetPod.arrowTar);
            Assert.True(officers[i + 1].activeSelf);
            Assert.False(scripts[i].enabled);
            Assert.True(scripts[i + 1].enabled);
            Assert.False(dialogs.successDialog.activeSelf);
        }
        Assert.True(dialogs.successDialog.activeSelf);

        // Blows at the fallen last officer win nothing more.
        dialogs.successDialog.SetActive(false);
        Tap(camera, hit);
        Run(4.5f);
        Assert.False(dialogs.successDialog.activeSelf);
    }

    [Fact]
    public void TheArrowTurnsToTheTargetArrowTarNames()
    {
        var arrow = Make("arrow").AddComponent<TargetPod>();
        arrow.targets = new[] { Make("first", 0, 0, 10), Make("second", 10, 0, 0) };
        // The arrow sits at the origin: arrowTar 3 must leave it facing +z, toward the first
        // target, and 1 facing +x, toward the second.
        TargetPod.arrowTar = 3;

        Engine.Frame(0.1f);
        Assert.InRange(arrow.transform.TransformDirection(Vector3.forward).z, 0.99f, 1);

        TargetPod.arrowTar = 1;
        Engine.Frame(0.1f);
        Assert.InRange(arrow.transform.TransformDirection(Vector3.forward).x, 0.99f, 1);
    }
}
