// The start: plays the engine's part for the game's scripts. It registers the scenes of the build, loads build
// index 0 and runs frames at the game's frame rate, taking a player's typed commands between frames.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public class GameHost
{
    private readonly Stopwatch mClock = Stopwatch.StartNew();
    private double mNextFrame;

    /// <summary>Frames keep pace with the clock, so game time and real time agree (network time-outs, hearts).</summary>
    public bool Paced = true;

    public void Start()
    {
        SceneTable.Register();
        EngineStandIn.LoadNow(0);
    }

    public void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineStandIn.Frame();
            if (!Paced) continue;
            mNextFrame += Time.FrameLength * 1000;
            double wait = mNextFrame - mClock.Elapsed.TotalMilliseconds;
            if (wait > 0) System.Threading.Thread.Sleep((int)wait);
            else mNextFrame = mClock.Elapsed.TotalMilliseconds;
        }
    }

    public void Wait(float seconds) { Step(Math.Max(1, (int)Math.Round(seconds / Time.FrameLength))); }

    /// <summary>Runs one typed command; returns false for quit.</summary>
    public bool Execute(string line)
    {
        var a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return true;
        try
        {
            switch (a[0])
            {
                case "quit": return false;
                case "wait": Wait(F(a[1])); break;
                case "show": Console.Write(Show()); break;
                case "click": Click(string.Join(" ", a.Skip(1))); break;
                case "call": Call(a[1], a[2], a.Skip(3).ToArray()); break;
                case "touch":
                    Input.MouseDown(F(a[1]), F(a[2])); Step();
                    Input.MouseUp(F(a[1]), F(a[2])); Step();
                    break;
                case "drag":
                    Input.MouseDown(F(a[1]), F(a[2])); Step();
                    for (int i = 1; i <= 4; i++)
                    {
                        Input.MouseMove(F(a[1]) + (F(a[3]) - F(a[1])) * i / 4, F(a[2]) + (F(a[4]) - F(a[2])) * i / 4);
                        Step();
                    }
                    Input.MouseUp(F(a[3]), F(a[4])); Step();
                    break;
                case "key":
                    Input.KeyUp(a[1] == "escape" ? KeyCode.Escape : (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); Step();
                    break;
                case "pause": EngineStandIn.SendToAll("OnApplicationPause", true); Step(); break;
                case "resume": EngineStandIn.SendToAll("OnApplicationPause", false); Step(); break;
                default: Console.WriteLine("Commands: click NAME | call TYPE METHOD [ARGS] | touch X Y | drag X1 Y1 X2 Y2 | key escape | pause | resume | wait SECONDS | show | quit"); break;
            }
        }
        catch (Exception e) when (!(e is TargetInvocationException))
        {
            Console.WriteLine("Command failed: " + e.Message);
        }
        return !EngineStandIn.QuitRequested;
    }

    private static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>A tap on the named active object: its components get OnClick, as NGUI sends it, then its
    /// UIEventListener's onClick runs.</summary>
    public void Click(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) { Console.WriteLine("No active object named " + name); return; }
        EngineStandIn.SendMessage(go, "OnClick");
        foreach (var l in go.GetComponents<UIEventListener>())
            if (l.onClick != null) l.onClick(go);
        Step();
    }

    /// <summary>A tap on a button whose inspector names a public handler of a live component; what only the
    /// device calls back (a payment's result) no button reaches.</summary>
    public void Call(string typeName, string method, string[] args)
    {
        if (AndroidJavaObject.Callbacks.Contains(method)) { Console.WriteLine("Only the device calls " + method); return; }
        var type = SceneTable.FindType(typeName);
        var target = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
        if (target == null) { Console.WriteLine("No live " + typeName); return; }
        var m = type.GetMethods().First(mi => mi.Name == method && mi.GetParameters().Length == args.Length);
        var ps = m.GetParameters();
        m.Invoke(target, args.Select((s, i) => ps[i].ParameterType.IsEnum ? Enum.Parse(ps[i].ParameterType, s)
            : Convert.ChangeType(s, ps[i].ParameterType, CultureInfo.InvariantCulture)).ToArray());
        Step();
    }

    /// <summary>The screen: the active objects, indented by depth, with what their widgets show and the sounds
    /// playing.</summary>
    public string Show()
    {
        var sb = new StringBuilder("scene " + EngineStandIn.LoadedLevelName + "\n");
        foreach (var root in EngineStandIn.Roots()) ShowTree(root.transform, 0, sb);
        return sb.ToString();
    }

    private static void ShowTree(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        sb.Append(' ', depth * 2).Append(t.gameObject.name);
        foreach (var c in t.gameObject.GetComponents<Component>())
        {
            var shown = Widget(c);
            if (shown != null) sb.Append(" [").Append(shown).Append(']');
        }
        sb.Append('\n');
        foreach (Transform child in t) ShowTree(child, depth + 1, sb);
    }

    private static string Widget(Component c)
    {
        if (c is zoo.Chess piece && piece.MovingChess != null) return Piece(piece);
        if (c is AudioSource audio) return audio.isPlaying ? "playing " + audio.clip.name : null;
        return c is UILabel label ? label.text : c is UISprite sprite ? "sprite " + sprite.spriteName : null;
    }

    /// <summary>A board piece: its animal (and special kind) and the point a touch or drag takes it at.</summary>
    private static string Piece(zoo.Chess piece)
    {
        var special = piece.MovingChess.GetAttr() == zoo.MovingChessAttr.CT_NormalUnit ? "" : " " + piece.MovingChess.GetAttr();
        var at = piece.transform.position;
        return "animal " + (int)piece.MovingChess.GetMovingChessType() + special + " at " + Math.Round(at.x) + " " + Math.Round(at.y);
    }
}
