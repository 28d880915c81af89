/*
 * Each test gets a fresh PlayerPrefs file, captured console output, a fixed random seed, an unpaid
 * store answer and a fixed screen size. The helpers build saved key/value pairs, drive Host with
 * text commands and read the board and scene back. A test calls Start with pairs built from
 * Blocks, Line and With, sends commands through Do, and then asserts through Row, Filled, Find,
 * Label and Tray.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program afresh, as the example does, on an empty save file.</summary>
public abstract class GameTest : IDisposable
{
    static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "blockpuzzle-tests", "prefs.txt");
    /// <summary>
    /// Read once, before any constructor redirects output, so Dispose restores the real console.
    /// </summary>
    static readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(prefsFile));
        // Deleting the file before Reload leaves nothing from an earlier test; File.Delete does
        // nothing when the file is absent.
        File.Delete(prefsFile);
        PlayerPrefs.FilePath = prefsFile;
        PlayerPrefs.Reload();
        Console.SetOut(output);
        UnityEngine.Random.InitState(7);
        Billing.Store.AnswerPaidForTest(false);
        Screen.currentResolution = new Resolution { width = 1080, height = 1920 };
        // No time service unless a test starts one: the request is refused.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>Starts the program with these saved values.</summary>
    protected static void Start(params (string key, int value)[] saved)
    {
        // Pairs are written in order, so a later pair for the same key overwrites an earlier one;
        // Save runs before Host.Start.
        foreach (var (key, value) in saved)
        {
            PlayerPrefs.SetInt(key, value);
        }
        PlayerPrefs.Save();
        Host.Start();
    }

    /// <summary>Saved board cells: every (row, col) listed holds a block of colour 0.</summary>
    protected static (string, int)[] Blocks(string prefix, params (int row, int col)[] cells) =>
        cells.SelectMany(c => new[] { (prefix + "objArray" + c.row + c.col, 1), (prefix + "colorArray" + c.row + c.col, 0) }).ToArray();

    protected static (string, int)[] FullBoard(string prefix) => Blocks(prefix, Enumerable.Range(0, 10).SelectMany(r => Line(r, 0, 9)).ToArray());

    /// <summary>
    /// Line(0, 0, 8) yields (0,0) to (0,8), nine cells. In Blocks keys the row and column join
    /// without a separator, so (3, 4) with prefix C gives CobjArray34 = 1 and CcolorArray34 = 0.
    /// </summary>
    protected static (int, int)[] Line(int row, int from, int to) => Enumerable.Range(from, to - from + 1).Select(c => (row, c)).ToArray();

    protected static (string, int)[] With(params (string, int)[][] parts) => parts.SelectMany(p => p).ToArray();

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands)
        {
            Host.Command(c);
        }
    }

    protected static string Row(int row) => string.Concat(Host.Board[row]);

    protected static int Filled() => Host.Board.Sum(r => r.Count(v => v != 0));

    /// <summary>
    /// Returns null when no active object has that name, which the Assert.Null checks rely on.
    /// </summary>
    protected static GameObject Find(string name) => Engine.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    protected static string Label(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// An empty slot gives null, which callers filter with t != null.
    /// </summary>
    protected static string[] Tray() => Enumerable.Range(0, 3).Select(i => Host.TrayPiece(i)?.name).ToArray();
}
