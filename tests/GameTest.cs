using System;
using System.Collections;
using System.Collections.Generic;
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
        Initial = Initial ?? Snapshot();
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

    // The game's static fields as they are before any test runs.
    static Dictionary<FieldInfo, object> Initial;

    static Dictionary<FieldInfo, object> Snapshot() => typeof(Manager).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.ContainsGenericParameters)
        .ToDictionary(f => f, f => f.GetValue(null) is IList list ? Copy(list) : f.GetValue(null));

    static IList Copy(IList list)
    {
        var copy = (IList)Activator.CreateInstance(list.GetType());
        foreach (var item in list) copy.Add(item);
        return copy;
    }

    public void Dispose()
    {
        Host.Reset();
        foreach (var field in Initial) field.Key.SetValue(null, field.Value is IList list ? Copy(list) : field.Value);
        if (Directory.Exists(Data)) Directory.Delete(Data, true);
    }
}
