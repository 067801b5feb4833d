/*
 * What every test shares: its own save folder, no installed apps and no Play Games account, the
 * printed output kept, and the start's own calls to run the game. Scripts and stand-ins keep static
 * state, as in Unity, so the tests run one at a time.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Environment.SetEnvironmentVariable("INSTALLED_APPS", null);
        Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", null);
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.SetOut(output);
    }

    protected static object Run(string line)
    {
        return Program.Run(line);
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return (T)UnityEngine.Object.FindObjectsOfType(typeof(T), true).First();
    }

    protected static void AssertPose(Vector3 position, Quaternion rotation, Transform actual)
    {
        Vector3 p = actual.position;
        Quaternion r = actual.rotation;
        Assert.Equal(new[] { position.x, position.y, position.z, rotation.x, rotation.y, rotation.z, rotation.w },
            new[] { p.x, p.y, p.z, r.x, r.y, r.z, r.w }, (a, b) => Math.Abs(a - b) < 0.0001f);
    }

    /// <summary>
    /// Drives from the lobby into the game, as the lobby's drive button does.
    /// </summary>
    protected static void Drive()
    {
        Run("Loading.SetActive true");
        Host.Run(1);
    }
}
