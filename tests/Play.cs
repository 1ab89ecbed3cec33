/*
 * Helpers that drive the game as the start does: the start's own scenes, its typed lines and the
 * stand-in's frames. The world is static, so tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new game; it fails when a script wrote an exception on the way.
/// </summary>
public abstract class Play : IDisposable
{
    readonly StringWriter errors = new StringWriter();

    protected Play()
    {
        Console.SetError(errors);
        UnityEngine.Random.InitState(7);
        Program.Start();
    }

    public void Dispose() => Assert.Equal("", errors.ToString());

    protected static void Run(params string[] lines) => Array.ForEach(lines, Program.Run);

    /// <summary>
    /// Names typed, the menu finished and the map loaded and started, with the countdown at "3".
    /// </summary>
    protected static void Load(string map)
    {
        Run("type P1Name Ann", "type P2Name Bob", "click NextButton", "click FinishButton");
        SceneManager.LoadScene(map);
        Run("2");
    }

    /// <summary>
    /// The map after the countdown, with both circles standing on the ground.
    /// </summary>
    protected static void Fight(string map = "PoisonMap")
    {
        Load(map);
        Run("200");
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static GameObject One => GameObject.FindGameObjectWithTag("Player");
    protected static GameObject Two => GameObject.FindGameObjectWithTag("Player2");
    protected static Rigidbody2D Body(GameObject shape) => shape.GetComponent<Rigidbody2D>();
    protected static GameObject[] All(string name) => World.Objects.Where(o => o.name == name).ToArray();
}
