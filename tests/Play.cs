// Plays the example's scene with the commands a player types, one test at a time, each from a
// fresh scene, fresh static state and its own persistentDataPath.
using System;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "escape-test-" + Guid.NewGuid().ToString("N"));
    protected Scene Scene;

    protected Play()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Data);
        Console.SetOut(output);
    }

    /// <summary>A start with the given progress saved (none for stage 0), once the splash has gone.</summary>
    protected string Start(int stage = 0, int level = 24)
    {
        if (stage > 0)
        {
            PlayerPrefs.SetInt("StageLevel", level);
            PlayerPrefs.SetInt("StageNum", stage);
        }
        return Launch();
    }

    /// <summary>A new start, as a new process would make it: the scripts' static fields are reset.</summary>
    protected string Launch()
    {
        foreach (var type in typeof(GameManager).Assembly.GetTypes())
            if (type.IsSubclassOf(typeof(MonoBehaviour)))
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!field.IsLiteral && !field.IsInitOnly)
                        field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        Scene = new Scene();
        return Do("wait 200");
    }

    /// <summary>Runs the commands, separated by commas, and gives what the screen shows after the last.</summary>
    protected string Do(params string[] commands)
    {
        string status = null;
        foreach (var line in commands)
            foreach (var command in line.Split(','))
            {
                status = Scene.Run(command.Trim());
                Assert.DoesNotContain("out of view", status);
            }
        return status;
    }

    protected string Select(int stage) => Do("key m", "button StageBtn" + stage, "wait 60");

    protected GameObject Item(string name) => Scene.Find(name);

    protected bool Stands(string name) => Item(name).activeSelf;

    protected Color Emission(string name) => Item(name).GetComponent<Renderer>().material.GetColor("_EmissionColor");

    protected string Output => output.ToString();

    /// <summary>How many lines printed so far start with the text.</summary>
    protected int Printed(string start)
    {
        int count = 0;
        foreach (var line in Output.Split('\n'))
            if (line.StartsWith(start)) count++;
        return count;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(Data)) Directory.Delete(Data, true);
    }
}
