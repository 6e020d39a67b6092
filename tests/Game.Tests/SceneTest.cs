using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine for each test, and the few things a scene holds.</summary>
public abstract class SceneTest
{
    protected SceneTest() { Engine.Reset(); }

    protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, z);
        made.SetActive(active);
        return made;
    }

    protected static T Add<T>(GameObject holder, bool enabled = true) where T : Behaviour, new()
    {
        var added = holder.AddComponent<T>();
        added.enabled = enabled;
        return added;
    }

    /// <summary>A sprite button with a box, in front of the camera.</summary>
    protected static GameObject Button(string name, float x, float y, bool active = true)
    {
        var button = Make(name, x, y, -5, active);
        button.AddComponent<BoxCollider>();
        button.AddComponent<SpriteRenderer>();
        return button;
    }

    protected static GameObject[] Icons(int count)
    {
        var icons = new GameObject[count];
        for (int i = 0; i < count; i++) icons[i] = Make("life" + i);
        return icons;
    }

    /// <summary>The MainCamera at z -10, looking along +z, with its two dialogs hidden.</summary>
    protected static GameDialogs Dialogs(int level = 0)
    {
        var camera = Make("Main Camera", 0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var dialogs = camera.AddComponent<GameDialogs>();
        dialogs.successDialog = Make("success", active: false);
        dialogs.failedDialog = Make("failed", active: false);
        dialogs.level = level;
        return dialogs;
    }

    protected static void Run(float seconds, float step = 0.1f)
    {
        for (int frame = 0; frame < System.Math.Round(seconds / step); frame++) Engine.Frame(step);
    }

    /// <summary>Holds the left button down over the object for one frame.</summary>
    protected static void Press(Camera camera, GameObject target)
    {
        Input.mousePosition = camera.WorldToScreenPoint(target.transform.position);
        Input.leftButtonHeld = true;
        Engine.Frame(0.1f);
    }

    protected static void Release()
    {
        Input.leftButtonHeld = false;
        Engine.Frame(0.1f);
    }

    /// <summary>Presses the left button over the object for one frame, then lets go.</summary>
    protected static void Tap(Camera camera, GameObject target)
    {
        Press(camera, target);
        Release();
    }
}
