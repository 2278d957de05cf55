using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine and a data folder of its own, and puts back the game's static
/// state when it ends.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Host.Output = line => { };
        Host.Reset();
        Host.DataPath = Data;
    }

    protected void Load(string scene, bool vuforia = false, int width = 1280, int height = 720) =>
        Program.Start(scene, vuforia, width, height, Data);

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame();
    }

    protected static GameObject Get(string name) => Host.Objects.FirstOrDefault(g => g.name == name);
    protected static bool Logged(string text) => Host.Log.Any(line => line.Contains(text));
    protected static Sprite SpriteOf(string name) => Get(name).GetComponent<SpriteRenderer>().sprite;

    // Builds a figure as the scenes hold one: an Animation with the given clips ("dj" ones loop).
    protected static GameObject Figure(string name, Transform parent, params string[] clips)
    {
        var figure = new GameObject(name);
        figure.transform.parent = parent;
        var animation = figure.AddComponent<Animation>();
        foreach (var clip in clips)
            animation.AddClip(new AnimationClip { name = clip, length = 1, wrapMode = clip.StartsWith("dj") ? WrapMode.Loop : WrapMode.Once }, clip);
        return figure;
    }

    public void Dispose()
    {
        Host.Reset();
        foreach (var type in typeof(Manager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            type.TypeInitializer?.Invoke(null, null);
        }
        if (Directory.Exists(Data)) Directory.Delete(Data, true);
    }
}
