/*
 * Writes a two-row level table in the fixed-slot layout into a temporary folder and points
 * Resources.Folder at it. It then checks that LoadConfig reads both rows whole, drops a row cut
 * one byte short, and adds nothing for a table that does not exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;
using zoo;

public class TdrRecordTests
{
    [Fact]
    public void LevelTableIsReadRowByRowInFixedSlotsAndStopsAtACutRowOrAMissingTable()
    {
        // A level table as the stage reads it: each row an id, then nine 256-byte C strings, little-endian.
        MemoryStream table = new MemoryStream();
        using (BinaryWriter writer = new BinaryWriter(table))
        {
            foreach (string row in new[] { "SCORE|1000|2000|3000", "PASS|(5,100)" })
            {
                // Each row begins with the int id 7. BinaryWriter writes it little-endian.
                writer.Write(7);
                string[] slots = row.Split('|');
                for (int i = 0; i < 9; i++)
                {
                    byte[] slot = new byte[256];
                    Encoding.ASCII.GetBytes(i < slots.Length ? slots[i] : "").CopyTo(slot, 0);
                    writer.Write(slot);
                }
            }
        }
        byte[] bytes = table.ToArray();
        string folder = Path.Combine(Path.GetTempPath(), "zoo-tables-" + Guid.NewGuid().ToString("N"));
        string tables = Resources.Folder;
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, "Whole.bytes"), bytes);
        // Each row is 4 + 9 × 256 = 2308 bytes, so the full table is 4616. The range keeps 4615,
        // leaving the second row one byte short.
        File.WriteAllBytes(Path.Combine(folder, "Cut.bytes"), bytes[..(bytes.Length - 1)]);
        // Resources.Folder is shared by every test. The finally block puts the old folder back and
        // deletes the temporary one.
        Resources.Folder = folder;
        try
        {
            List<BoardConfig> whole = new List<BoardConfig>(), cut = new List<BoardConfig>();
            LocalConfigs.LoadConfig<BoardConfig>("Whole", value => whole.Add((BoardConfig)value));
            LocalConfigs.LoadConfig<BoardConfig>("Cut", value => cut.Add((BoardConfig)value));
            Assert.Equal(2, whole.Count);
            Assert.Equal(7, whole[0].iID);
            // Slots count from szData0, the keyword, so szData3 of the SCORE row is its third
            // score.
            Assert.Equal("3000", ZooUtils.BytesToString(whole[0].szData3));
            Assert.Equal("(5,100)", ZooUtils.BytesToString(whole[1].szData1));
            Assert.Single(cut);
            LocalConfigs.LoadConfig<BoardConfig>("Missing", value => whole.Add((BoardConfig)value));
            Assert.Equal(2, whole.Count);
        }
        finally
        {
            Resources.Folder = tables;
            Directory.Delete(folder, true);
        }
    }
}
