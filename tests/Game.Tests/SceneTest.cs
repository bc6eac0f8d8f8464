using System;
using System.IO;
using UnityEngine;
using Xunit;

/// The main scene, driven with the player stand-in's commands (keys of the TV remote).
public abstract class SceneTest : GameTest
{
    /// What the game printed (toasts of the Android side).
    protected readonly StringWriter console = new StringWriter();
    readonly TextWriter stdout = Console.Out;

    protected SceneTest()
    {
        // Output is captured so tests can read the toasts printed by the Android side.
        Console.SetOut(console);
        SkillInfoManager.GetIns().CleanSkillDic();
        // A fixed seed makes maps and item spawns repeat from run to run.
        UnityEngine.Random.seed = 1;
    }

    /// Loads the main scene as the player does; returns the first screen.
    protected static string StartGame()
    {
        EngineLoop.LoadScene("Main");
        Frames(3);
        return Program.Screen();
    }

    /// Runs the commands one by one; returns the screen after the last.
    protected static string Play(params string[] commands)
    {
        foreach (string command in commands)
            Assert.Null(Program.Run(command));
        return Program.Screen();
    }

    protected static UtilsShare Utils
    {
        get { return UtilsShare.GetUtils(); }
    }

    public override void Dispose()
    {
        Console.SetOut(stdout);
        base.Dispose();
    }
}
