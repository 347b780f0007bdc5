/*
 * Base class for xUnit scene tests. Its constructor resets the preferences, seeds Unity's random
 * generator and starts a host. The helpers then pass lines to that host in order and read back
 * objects, labels and console output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host afresh, with its PlayerPrefs in a new temporary file.
/// </summary>
public abstract class SceneTest
{
    /// <summary>
    /// Every test uses this one fixed path. That, the process-wide environment variable and
    /// Console.Out are all shared, which is why the assembly runs tests one at a time.
    /// </summary>
    protected static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "shooter-tests-prefs.json");
    protected Host m_host;

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
        File.Delete(PrefsFile);
        // A fixed seed makes random values repeat from run to run.
        UnityEngine.Random.InitState(7);
        m_host = Host.Start();
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            m_host.Run(line);
        }
    }

    protected static GameObject Obj(string name)
    {
        return Host.Find(name);
    }

    protected static bool Active(string name)
    {
        return Host.Find(name).activeInHierarchy;
    }

    protected static string Label(string name)
    {
        return Host.Find(name).GetComponent<Text>().text;
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        // First throws if no object of type T exists.
        return Resources.FindObjectsOfTypeAll<T>().First();
    }

    /// <summary>
    /// What the lines print, such as the addresses that Application.OpenURL prints.
    /// </summary>
    protected string Printed(params string[] lines)
    {
        TextWriter old = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Run(lines);
        }
        finally
        {
            // This runs in finally so that a failing line does not leave later output captured.
            Console.SetOut(old);
        }
        return output.ToString();
    }
}
