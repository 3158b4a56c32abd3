using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using zoo;

/// <summary>
/// A stage a test lays out itself: its level file is written into a copy of the tables the scene reads
/// as it starts, its guide already done unless the test wants it.
/// </summary>
public static class TestStage
{
    private static string sFolder;
    private static readonly string sTables = Resources.Folder;

    /// <summary>
    /// rows: eight rows of eight cells, each 0-5 (that animal), . (a random one) or a cell in the level
    /// file's own notation such as (C,1,0,0)(2,0,0,0); the top row's cells are drop points. records: a
    /// keyword and its data, split by |, e.g. "PASS|(5,1000)".
    /// </summary>
    public static GameScene Play(int stage, string[] rows, params string[] records)
    {
        return Play(stage, false, rows, records);
    }

    public static GameScene Play(int stage, bool guide, string[] rows, params string[] records)
    {
        TestWorld.Start();
        GameScene earlier = zooGame.Instance.CurrentGameScene;
        if (earlier != null)
        {
            // An earlier test's stage plays on to its end or to the player's next move, so what it
            // has queued happens on that stage.
            GameUIController ui = earlier.GameUiController;
            WaitUntil(() => earlier.CanUserSwap || ui.gameSuccessGameObject.activeSelf || ui.gameFailedOGameObject.activeSelf
                || ui.BuyFiveStepWhenFinishedDialog.activeSelf);
            TestWorld.Host.Wait(5);
        }
        Write(stage, rows, records);
        zooGame.CurrentStage = stage;
        if (guide)
        {
            zooGame.Instance.CurrentPlayer.UserGuideList.RemoveAll(status => status.Stage == stage);
        }
        else
        {
            zooGame.Instance.CurrentPlayer.FinishUserGuide(stage);
        }
        // The stage reads its level as the scene starts; other tests read the game's own levels.
        Resources.Folder = sFolder;
        TestWorld.Load("GameScene");
        Resources.Folder = sTables;
        TestWorld.Host.Wait(0.5f);
        return zooGame.Instance.CurrentGameScene;
    }

    /// <summary>Writes the stage's level file into the copy of the tables, whose folder it returns.</summary>
    public static string Write(int stage, string[] rows, params string[] records)
    {
        if (sFolder == null)
        {
            sFolder = Path.Combine(Path.GetTempPath(), "zoo-levels-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(sFolder, true);
            foreach (string file in Directory.GetFiles(sTables))
            {
                File.Copy(file, Path.Combine(sFolder, Path.GetFileName(file)));
            }
        }
        using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(sFolder, "Level" + stage.ToString("0000") + ".bytes"))))
        {
            var all = records.Concat(new[] { "ANIMALCOUNT|5", "LEVEL|0|20", "SCORE|1000|2000|3000", "PASS|(5,100000)" }.Where(d => !records.Any(r => r.Split('|')[0] == d.Split('|')[0])));
            all = all.Concat(rows.Select((row, r) => "ROW" + (r + 1) + "|" + string.Join("|", row.Split(' ').Select(cell => Cell(cell) + (r == 0 ? "(F,0,0,0)" : "")))));
            foreach (string record in all)
            {
                writer.Write(0);
                string[] slots = record.Split('|');
                for (int i = 0; i < 9; i++)
                {
                    byte[] slot = new byte[256];
                    Encoding.UTF8.GetBytes(i < slots.Length ? slots[i] : "").CopyTo(slot, 0);
                    writer.Write(slot);
                }
            }
        }
        return sFolder;
    }

    private static string Cell(string cell)
    {
        return cell == "." ? "(A,0,0,0)" : cell.Length == 1 ? "(" + cell + ",0,0,0)" : cell;
    }

    /// <summary>Runs the game until the condition holds, for at most the given seconds of game time.</summary>
    public static bool WaitUntil(Func<bool> condition, float seconds = 30)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.1f)
        {
            TestWorld.Host.Wait(0.1f);
        }
        return condition();
    }

    /// <summary>Runs the game until the board is still and the player may swap again.</summary>
    public static void Settle()
    {
        TestWorld.Host.Wait(0.5f);
        WaitUntil(() => zooGame.Instance.CurrentGameScene.CanUserSwap);
    }

    /// <summary>A drag from one cell to another, in board rows and columns.</summary>
    public static void Drag(int row, int col, int toRow, int toCol)
    {
        TestWorld.Host.Execute("drag " + At(row, col) + " " + At(toRow, toCol));
    }

    public static void Touch(int row, int col)
    {
        TestWorld.Host.Execute("touch " + At(row, col));
    }

    /// <summary>The screen point over a cell: the board's root sits at the origin.</summary>
    private static string At(int row, int col)
    {
        Vector3 pos = BoardUtil.GetChessPos(row, col);
        return (int)pos.x + " " + (int)pos.y;
    }

    public static MovingChess Piece(int row, int col)
    {
        return zooGame.Instance.CurrentGameScene.GameLogicManager.GetMovingChess(row, col);
    }
}
