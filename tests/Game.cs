// Starts a scene as the Player does and feeds it the Player's commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public static void Start(string scene)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Player.Program.Start(scene);
    }

    public static void Run(params string[] commands)
    {
        foreach (string c in commands)
            Player.Program.Run(c);
    }

    // The Player's `show`, as text.
    public static string Screen()
    {
        TextWriter console = Console.Out;
        StringWriter screen = new StringWriter();
        Console.SetOut(screen);
        try
        {
            Player.Program.Show();
        }
        finally
        {
            Console.SetOut(console);
        }
        return screen.ToString();
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    public static void NoErrors()
    {
        Assert.Empty(Engine.Errors);
    }
}
