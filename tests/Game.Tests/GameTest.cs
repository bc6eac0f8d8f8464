/*
 * Base for every test: a fresh temporary data folder published through PERSISTENT_DATA_PATH, a
 * reset engine loop, and a check that no engine exceptions were recorded.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts from an empty engine and its own PERSISTENT_DATA_PATH folder.
public abstract class GameTest : IDisposable
{
    protected readonly string dataDir;

    protected GameTest()
    {
        dataDir = Path.Combine(Path.GetTempPath(), "swimmer-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataDir);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataDir);
        EngineLoop.Reset();
    }

    protected static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
            EngineLoop.Step();
    }

    public virtual void Dispose()
    {
        // Errors are copied before Reset and asserted last, so a failing assert still leaves the
        // engine reset and the folder deleted.
        var errors = EngineLoop.Exceptions.ToArray();
        EngineLoop.Reset();
        Directory.Delete(dataDir, true);
        Assert.Empty(errors);
    }
}
