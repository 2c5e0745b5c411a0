using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine for each test: no objects, time 0, an empty save file of its own.
/// </summary>
public abstract class Engine
{
    /// <summary>
    /// The event lines printed during the test.
    /// </summary>
    protected readonly List<string> lines = new List<string>();
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + Guid.NewGuid() + ".json");

    protected Engine()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Host.Output = lines.Add;
        Host.Reset();
    }

    /// <summary>
    /// Adds a GameObject with the given components, under a parent if one is given.
    /// </summary>
    protected static GameObject Node(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }
}
