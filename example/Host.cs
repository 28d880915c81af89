// The engine's part at run time: starts the game in SceneMenu, runs frames on the game clock,
// passes on taps and drags, and shows the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    static readonly float[] slotX = { -0.75f, 0.95f, 2.65f };

    /// <summary>Starts the program: the menu scene, the device's first resume call, then the
    /// loading animation.</summary>
    public static void Start()
    {
        Engine.Reset();
        PlayerPrefs.Reload();
        StaticScript.objSoundAll = null;
        Scenes.Register();
        Engine.LoadScene("SceneMenu");
        Engine.ApplicationPause(false);
        Engine.Run(3f);
    }

    /// <summary>Runs one typed command; false once it is "quit".</summary>
    public static bool Command(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        bool done = true;
        switch (w.FirstOrDefault())
        {
            case "tap":
                done = Tap(w[1]);
                Engine.Run(1f);
                break;
            case "drag":
                done = Drag(int.Parse(w[1]), int.Parse(w[2]), int.Parse(w[3]));
                Engine.Run(3f);
                break;
            case "cell":
                done = Cell(int.Parse(w[1]), int.Parse(w[2]));
                Engine.Run(2f);
                break;
            case "wait":
                Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "leave":
                Engine.ApplicationPause(true);
                Engine.Run(0.5f);
                break;
            case "back":
                Engine.ApplicationPause(false);
                Engine.Run(1f);
                break;
            case "quit":
                PlayerPrefs.Save();
                return false;
            default:
                Console.WriteLine("commands: tap <name>, drag <slot 0-2> <row> <col>, cell <row> <col>, wait <seconds>, leave, back, quit");
                break;
        }
        if (!done)
        {
            Console.WriteLine("(nothing there to " + w[0] + ")");
        }
        return true;
    }

    /// <summary>Presses the interactable button of that name in the topmost shown panel.</summary>
    public static bool Tap(string name)
    {
        Button button = Buttons().FirstOrDefault(b => b.name == name);
        if (button == null || !button.interactable)
        {
            return false;
        }
        button.onClick.Invoke();
        return true;
    }

    /// <summary>Picks up the piece in that tray slot, moves it so that its first square lies over
    /// the cell, and lets go.</summary>
    public static bool Drag(int slot, int row, int col)
    {
        GameObject piece = TrayPiece(slot);
        if (piece == null)
        {
            return false;
        }
        Input.mousePosition = piece.transform.position;
        if (!Engine.MouseDown(piece))
        {
            return false;
        }
        Engine.Run(0.1f);
        Input.mousePosition = Scenes.CellPosition(row, col) - piece.transform.GetChild(0).localPosition - new Vector3(0, 1.5f);
        Engine.Run(0.2f);
        Engine.MouseUp();
        return true;
    }

    /// <summary>Taps a board cell, as the hammer needs.</summary>
    public static bool Cell(int row, int col)
    {
        GameObject board = Engine.Objects().First(g => g.name == "Board");
        if (!Engine.MouseDown(board.transform.GetChild(row).GetChild(col).gameObject))
        {
            return false;
        }
        Engine.MouseUp();
        return true;
    }

    /// <summary>The active buttons a tap can reach: those inside the topmost shown panel, the canvas's
    /// last active child that holds a button or a picture (later children are drawn on top).</summary>
    static IEnumerable<Button> Buttons()
    {
        Transform canvas = Engine.Objects().First(g => g.GetComponent<Canvas>() != null && g.activeInHierarchy).transform;
        GameObject top = Enumerable.Range(0, canvas.childCount).Select(i => canvas.GetChild(i).gameObject)
            .LastOrDefault(g => g.activeInHierarchy && Under(g).Any(c => c.GetComponent<Button>() != null || c.GetComponent<Image>() != null));
        return top == null ? Enumerable.Empty<Button>() : Under(top).Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Button>()).Where(b => b != null);
    }

    static IEnumerable<GameObject> Under(GameObject go) =>
        Enumerable.Range(0, go.transform.childCount).SelectMany(i => Under(go.transform.GetChild(i).gameObject)).Prepend(go);

    public static GameObject TrayPiece(int slot) => Engine.Objects().FirstOrDefault(g =>
        g.activeInHierarchy && g.GetComponent<DragingScrpit>() != null && Math.Abs(g.transform.position.x - slotX[slot]) < 0.01f && g.transform.position.y < -3.9f);

    /// <summary>The board (0 empty, 1 block, 3 refresh, 5/7/9 combo) of the mode being played.</summary>
    public static int[][] Board => Engine.ActiveScene == "ScenePlay" ? ControllerScript.objArray : ControllerChallengeScript.objArray;

    public static string Show()
    {
        var s = new StringBuilder("== " + Engine.ActiveScene + " ==\n");
        if (Engine.ActiveScene != "SceneMenu")
        {
            s.Append("   0123456789\n");
            for (int r = 0; r < 10; r++)
            {
                s.Append(r.ToString().PadLeft(2) + " " + string.Concat(Board[r].Select(v => ".#?R?2?3?4*"[Math.Min(v, 10)])) + "\n");
            }
            var pieces = Enumerable.Range(0, 3).Select(TrayPiece).ToArray();
            s.Append("tray: " + string.Concat(pieces.Select((p, i) => ("[" + i + "] " + (p == null ? "-" : p.name.Replace("(Clone)", ""))).PadRight(16))) + "\n");
            for (int line = 0; line < 4; line++)
            {
                s.Append("      " + string.Concat(pieces.Select(p => Shape(p, line).PadRight(16))).TrimEnd() + "\n");
            }
        }
        var active = Engine.Objects().Where(g => g.activeInHierarchy).ToList();
        s.Append("texts: " + string.Join("  ", active.Where(g => g.GetComponent<Text>() != null).Select(g => g.name + "=" + g.GetComponent<Text>().text)) + "\n");
        s.Append("panels: " + string.Join(" ", active.Where(g => g.transform.parent?.GetComponent<Canvas>() != null && g.name != "HUD")
            .Select(g => g.name)) + "\n");
        s.Append("pictures: " + string.Join("  ", active.Where(g => g.GetComponent<Image>()?.sprite != null).Select(g => g.name + "=" + g.GetComponent<Image>().sprite)) + "\n");
        s.Append("buttons: " + string.Join(" ", Buttons().Select(b => b.name + (b.interactable ? "" : "(off)"))) + "\n");
        return s.ToString();
    }

    /// <summary>One line of a tray piece's shape: # for a square, x once it no longer fits.</summary>
    static string Shape(GameObject piece, int line)
    {
        if (piece == null)
        {
            return "";
        }
        var squares = Enumerable.Range(0, piece.transform.childCount).Select(i => piece.transform.GetChild(i)).ToList();
        char mark = squares[0].GetComponent<SpriteRenderer>().sprite?.name == "Over" ? 'x' : '#';
        var cols = new StringBuilder("    ");
        foreach (Transform t in squares.Where(t => Math.Round(-t.localPosition.y / Scenes.CellSize) == line))
        {
            cols[(int)Math.Round(t.localPosition.x / Scenes.CellSize)] = mark;
        }
        return cols.ToString();
    }
}
