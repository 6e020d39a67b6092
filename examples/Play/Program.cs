// Does the host's part for one level, as Unity would: builds the single-officer fight level in code,
// as its scene holds it, then plays it frame by frame with Engine.Frame, giving input as a player does.
// All game behaviour comes from the scripts in src/.
using System;
using System.IO;
using System.Text;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Each Frame advances game time by 0.1 s, so ten frames make one second of any WaitForSeconds.
    /// </summary>
    const float FrameTime = 0.1f;
    /// <summary>
    /// Units per second, so with FrameTime one joystick step covers at most 3 × 0.1 = 0.3 units.
    /// </summary>
    const float WalkSpeed = 3;

    static Camera camera;
    static GameDialogs dialogs;
    static TextMesh cash;
    static GameObject gangster, officer;
    static GameObject[] gangsterLives, officerLives;
    /// <summary>
    /// The state line printed last, kept so that Frame reports only changes.
    /// </summary>
    static string lastState;

    static void Main()
    {
        // The CollapsingConsole reads Console.Out while it is being built, and that happens before
        // SetOut swaps it in, so it writes to the real console and not to itself.
        Console.SetOut(new CollapsingConsole());
        // A first run: the level-selection screen has opened level 1, and this is level 1.
        PlayerPrefs.SetInt("LevelOpen", 1);

        // The "MainCamera" tag is what the scripts' FindWithTag lookups use to reach GameDialogs.
        var mainCamera = Place("Main Camera", 0, 0, -10);
        mainCamera.tag = "MainCamera";
        camera = mainCamera.AddComponent<Camera>();
        dialogs = mainCamera.AddComponent<GameDialogs>();
        // Both dialogs start inactive, so their activeSelf tells Frame and the final report which
        // one a script showed.
        dialogs.successDialog = Place("success dialog", 0, 0, 0, active: false);
        dialogs.failedDialog = Place("failed dialog", 0, 0, 0, active: false);
        // With LevelOpen also 1, a win raises LevelOpen to 2, and the last report line shows that.
        dialogs.level = 1;

        var controls = Place("controls", 0, 0, 0);
        var joystick = Place("joystick", -6, -1, -5);
        var policeman = Place("policeman", 6, 4, -5).AddComponent<TextMesh>();
        cash = Place("cash", 4, 4, -5).AddComponent<TextMesh>();
        // Three icons each: the officer's side scripts hide gangsterLives, and the gangster's
        // CollisionDetect is given officerLives.
        gangsterLives = Icons("gangster life", 3, -4);
        officerLives = Icons("police life", 3, 4);

        gangster = Place("gangster", 0, 0, 0);
        var controller = gangster.AddComponent<CharacterController>();
        gangster.AddComponent<Animation>();
        gangster.AddComponent<AudioSource>();
        // The officer starts 12 units ahead on z, and his BoxCollider is what the tap loop watches
        // for his fall.
        officer = Place("police", 0, 0, 12);
        officer.AddComponent<BoxCollider>();
        officer.AddComponent<Animation>();

        var fight = gangster.AddComponent<CollisionDetect>();
        fight.controls = controls;
        fight.punchSound = new AudioClip { name = "punch" };
        fight.sticksound = new AudioClip { name = "stick" };
        fight.hitsound = new AudioClip { name = "hit" };
        fight.cashAnim = new GameObject[0];
        fight.tmCash = cash;
        fight.gangster = gangster;
        fight.police = officer;
        fight.playerLife = officerLives;
        fight.lifebar = Place("police lifebar", 4, 3, -5);
        fight.policeman = policeman;
        // lifeCount matches the icon count, so the first icon index used is 3 - 1 = 2.
        fight.lifeCount = officerLives.Length;

        // Mybutton passes "Jumpp" to the gangster's behaviours by SendMessage when the button is
        // tapped.
        var hitButton = Button("hit button", -6, -3, "Jumpp");
        Button("stick button", -4, -3, "Jumpp2");

        var front = officer.AddComponent<Front>();
        front.lifebar = Place("gangster lifebar", -4, 3, -5);
        // The four sides of the officer share their fields.
        foreach (dynamic side in new MonoBehaviour[] { front, officer.AddComponent<Back>(), officer.AddComponent<Left>(), officer.AddComponent<Right>() })
        {
            // A dynamic variable binds each field by name at run time, so each of the four classes
            // only needs fields with these names, and a missing one throws at run time.
            side.gangster = gangster;
            side.police = officer;
            side.playerLife = gangsterLives;
            side.lifeCount = gangsterLives.Length;
            side.joystick = joystick;
            side.hitbutton = hitButton;
        }

        var destination = Place("destination", 0, 0, 10);
        // The collider is 3 wide, 2 high and 1 deep, set at z 10 on the gangster's path so that
        // his controller runs into it.
        destination.AddComponent<BoxCollider>().size = new Vector3(3, 2, 1);

        Say("The officer stands 12 units off. The gangster walks up to him with the joystick.");
        // Stops 0.8 units short of the officer: (12 - 0.8) / 0.3 ≈ 37.3, so 38 frames if he stays
        // put.
        WalkTo(controller, officer, 0.8f);
        Say("In reach. The player taps the hit button until the officer falls.");
        // The loop ends when a script turns off the officer's collider, or after 40 taps (24 s at
        // 0.6 s a tap).
        for (int taps = 0; officer.GetComponent<BoxCollider>().enabled && taps < 40; taps++)
        {
            // Aims at the button's screen point, so the ray in Mybutton.HitChecker meets its
            // collider.
            Input.mousePosition = camera.WorldToScreenPoint(hitButton.transform.position);
            // The press is held for exactly one frame, because GetMouseButtonDown is true only in
            // the frame after a frame with no press; the release lets the next tap count.
            Input.leftButtonHeld = true;
            Frame();
            Input.leftButtonHeld = false;
            for (int wait = 0; wait < 5; wait++) Frame();
        }
        // Runs 25 × 0.1 = 2.5 s of frames, so timed coroutines still running after the fall can
        // finish.
        for (int wait = 0; wait < 25; wait++) Frame();
        Say("The gangster walks into the destination.");
        // A reach of 0 walks the gangster straight into the destination collider.
        WalkTo(controller, destination, 0);
        Frame();

        Console.WriteLine();
        Console.WriteLine("Dialog showing:  " + (dialogs.successDialog.activeSelf ? "success" : dialogs.failedDialog.activeSelf ? "failed" : "none"));
        Console.WriteLine("Officer counter: " + policeman.text);
        Console.WriteLine("Cash:            " + cash.text);
        Console.WriteLine("LevelOpen:       " + PlayerPrefs.GetInt("LevelOpen") + " (this is level " + dialogs.level + ")");
    }

    static GameObject Place(string name, float x, float y, float z, bool active = true)
    {
        var placed = new GameObject(name);
        placed.transform.position = new Vector3(x, y, z);
        placed.SetActive(active);
        return placed;
    }

    static GameObject[] Icons(string name, int count, float x)
    {
        var icons = new GameObject[count];
        for (int i = 0; i < count; i++) icons[i] = Place(name + " " + (i + 1), x + i * 0.5f, 4, -5);
        return icons;
    }

    /// <summary>A sprite button that sends its message to the gangster when tapped.</summary>
    static GameObject Button(string name, float x, float y, string message)
    {
        var button = Place(name, x, y, -5);
        button.AddComponent<SpriteRenderer>();
        button.AddComponent<BoxCollider>();
        var sender = button.AddComponent<Mybutton>();
        sender.target = gangster;
        sender.message = message;
        sender.cam = camera;
        return button;
    }

    /// <summary>Pushes the joystick toward the target, as the player would, one frame at a time.</summary>
    static void WalkTo(CharacterController controller, GameObject target, float reach)
    {
        // Walks for 200 frames (20 s) at most; a timeScale of 0 from a paused game ends the walk,
        // because then nothing would move.
        for (int frame = 0; frame < 200 && Time.timeScale > 0; frame++)
        {
            // Measured again each frame, because the target can move.
            Vector3 toTarget = target.transform.position - gangster.transform.position;
            float left = toTarget.magnitude - reach;
            // The 0.01 tolerance stops the loop from taking endless tiny steps.
            if (left <= 0.01f) return;
            // The step is the smaller of the distance left and 0.3: with 0.2 left it moves 0.2 and
            // does not overshoot.
            controller.Move(toTarget.normalized * Math.Min(left, WalkSpeed * FrameTime));
            Frame();
        }
    }

    /// <summary>One frame, then what a player would see change.</summary>
    static void Frame()
    {
        Engine.Frame(FrameTime);
        string state = $"gangster lives {Count(gangsterLives)}, officer lives {Count(officerLives)}"
            + (officer.animation.IsPlaying("death") ? ", the officer falls" : "")
            + (dialogs.successDialog.activeSelf ? ", the success dialog shows" : "")
            + (dialogs.failedDialog.activeSelf ? ", the failed dialog shows" : "")
            + (cash.text != null ? ", cash " + cash.text : "");
        // Printing only on change keeps frames where nothing visible happens silent.
        if (state != lastState) Say(state);
        lastState = state;
    }

    /// <summary>
    /// Counts only the icons still active, that is, the lives left.
    /// </summary>
    static int Count(GameObject[] icons) => Array.FindAll(icons, icon => icon.activeSelf).Length;

    /// <summary>
    /// Prints the game time in a field 5 wide with one decimal, for example "[ 12.3 s]".
    /// </summary>
    static void Say(string line) => Console.WriteLine($"[{Time.timeSinceLevelLoad,5:F1} s] {line}");
}

/// <summary>Like Unity's console with Collapse on: a line logged again frame after frame shows once.</summary>
sealed class CollapsingConsole : TextWriter
{
    /// <summary>
    /// The console as it was before SetOut; every line that is kept goes here.
    /// </summary>
    readonly TextWriter output = Console.Out;
    string last;

    public override Encoding Encoding => output.Encoding;

    public override void WriteLine(string line)
    {
        // Only a line repeated back to back is dropped; any different line in between lets it
        // print again.
        if (line != last) output.WriteLine(line);
        last = line;
    }
}
