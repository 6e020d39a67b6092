/*
 * Checks the menu scripts: the play button of MainButtons, the locked and open levels of
 * LevelSelection with its back, escape and Android exit-dialog handling, and the success and
 * failed dialogs of GameDialogs. Scene changes are read from Application.levelToLoad and saved
 * progress from PlayerPrefs. Selection builds the screen and first turns every level's collider
 * off, so any collider a test finds on was turned on by LevelSelection.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void PlayAsksForTheNextSceneInBuildOrder()
    {
        var menu = Make("menu").AddComponent<MainButtons>();
        // From build index 1 the scene asked for is the next one, given as the string "2".
        Application.loadedLevel = 1;

        menu.Btn_Play();

        Assert.Equal("2", Application.levelToLoad);
    }

    LevelSelection Selection(GameObject[] levels)
    {
        Dialogs();
        var screen = Make("selection");
        screen.AddComponent<AudioSource>();
        var selection = screen.AddComponent<LevelSelection>();
        selection.levels = levels;
        selection.loading = Make("loading", active: false);
        selection.backBtn = Button("back", -6, 4);
        selection.left = Button("left", -6, 0);
        selection.rite = Button("rite", 6, 0);
        // With every collider off first, a level takes taps only if the script opens it.
        foreach (var level in levels) level.GetComponent<BoxCollider>().enabled = false;
        return selection;
    }

    GameObject[] Levels() => new[] { Button("Level1", -2, 0), Button("Level2", 0, 0), Button("Level3", 2, 0) };

    [Fact]
    public void AFirstRunOpensLevelOneAndAStoredSixteenReadsAsFifteen()
    {
        var first = Selection(Levels());
        Engine.Frame(0.1f);
        // With no LevelOpen stored, the first frame opens level 1 only.
        Assert.Equal(1, first.levelOpen);

        Engine.Reset();
        // A stored 16 comes out as 15, both in levelOpen and written back to PlayerPrefs, even
        // with sixteen level buttons.
        PlayerPrefs.SetInt("LevelOpen", 16);
        var levels = new GameObject[16];
        for (int i = 0; i < 16; i++) levels[i] = Button("Level" + (i + 1), i, 0);
        var later = Selection(levels);
        Engine.Frame(0.1f);
        Assert.Equal(15, later.levelOpen);
        Assert.Equal(15, PlayerPrefs.GetInt("LevelOpen"));
    }

    [Fact]
    public void TheOpenLevelsTakeTapsAndLoadTheSceneNamedLikeThem()
    {
        PlayerPrefs.SetInt("LevelOpen", 2);
        var levels = Levels();
        var selection = Selection(levels);
        Engine.Frame(0.1f);

        // An open level gets its collider on and its SpriteRenderer off; a locked one the reverse.
        Assert.True(levels[1].GetComponent<BoxCollider>().enabled);
        Assert.False(levels[1].GetComponent<SpriteRenderer>().enabled);
        Assert.False(levels[2].GetComponent<BoxCollider>().enabled);
        Assert.True(levels[2].GetComponent<SpriteRenderer>().enabled);

        // A tap on a locked level loads nothing and leaves the loading screen hidden.
        Tap(Camera.main, levels[2]);
        Assert.Null(Application.levelToLoad);
        Assert.False(selection.loading.activeSelf);

        Tap(Camera.main, levels[1]);
        // An open level loads the scene named like its button and shows the loading screen.
        Assert.Equal("Level2", Application.levelToLoad);
        Assert.True(selection.loading.activeSelf);
    }

    [Fact]
    public void BackAndTheAndroidEscapeKeyAskForThePreviousScene()
    {
        Application.loadedLevel = 3;
        var selection = Selection(Levels());
        Engine.Frame(0.1f);

        Tap(Camera.main, selection.backBtn);
        // From scene 3 back asks for "2", one index down, without the loading screen.
        Assert.Equal("2", Application.levelToLoad);
        Assert.False(selection.loading.activeSelf);

        Application.levelToLoad = null;
        // Escape does nothing off Android; the same released key on Android asks for "2" as back
        // does.
        Input.releasedKey = KeyCode.Escape;
        Engine.Frame(0.1f);
        Assert.Null(Application.levelToLoad);

        Application.platform = RuntimePlatform.Android;
        Input.releasedKey = KeyCode.Escape;
        Engine.Frame(0.1f);
        Assert.Equal("2", Application.levelToLoad);
    }

    [Fact]
    public void OnAndroidTheSelectionAsksThePlugInForTheExitDialog()
    {
        Application.platform = RuntimePlatform.Android;
        Selection(Levels());
        Engine.Frame(0.1f);

        // calls lists the names asked of the plug-in, in order: the activity instance first, then
        // CreateExitDialog.
        Assert.Equal(new[] { "com.unity.exitdialog.MainActivity.instance", "com.unity.exitdialog.MainActivity.CreateExitDialog" }, AndroidJavaObject.calls);
    }

    [Fact]
    public void SuccessShowsItsDialogPausesAndOpensTheNextLevelOnlyFromItsOwn()
    {
        var dialogs = Dialogs(level: 3);
        PlayerPrefs.SetInt("LevelOpen", 5);
        // Success raises LevelOpen only when it equals the dialogs' own level, 3, taking it to 4;
        // a stored 5 stays 5.
        dialogs.Dia_Success();
        Assert.True(dialogs.successDialog.activeSelf);
        Assert.True(TimeController.isGamePaused);
        Assert.Equal(5, PlayerPrefs.GetInt("LevelOpen"));

        PlayerPrefs.SetInt("LevelOpen", 3);
        dialogs.Dia_Success();
        Assert.Equal(4, PlayerPrefs.GetInt("LevelOpen"));
        Assert.False(dialogs.failedDialog.activeSelf);
    }

    [Fact]
    public void FailedShowsItsDialogAndPauses()
    {
        var dialogs = Dialogs();
        // Cleared first so the pause check shows that Dia_Failed set it.
        TimeController.isGamePaused = false;

        dialogs.Dia_Failed();

        Assert.True(dialogs.failedDialog.activeSelf);
        Assert.False(dialogs.successDialog.activeSelf);
        Assert.True(TimeController.isGamePaused);
    }
}
