// Writes every data table under src/Resources (or the folder given): TDR tables as the records' load reads them
// (little-endian, fixed string slots), protobuf tables as one *_ARRAY message each.
// Run from the repository root: dotnet run --project tools/MakeData
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using deploy;
using static cspb.ElementType;
using tsf4g_tdr_csharp;
using zoo;

string dir = args.Length > 0 ? args[0] : "src/Resources";
string[] petNames = { "", "小熊", "小兔", "小猴", "小狐" };
int[] designed = { 1, 2, 3, 4, 5, 6, 7, 8, 12 };
// Every stage the map shows: main stages 1-80 (the children of its stage container, host/SceneTable.cs) and the
// side stages of the branchstageunlock rows below (21001, 21002), a side stage counting as its main stage.
List<int> stages = new List<int>();
for (int stage = 1; stage <= 80; stage++)
{
    stages.Add(stage);
}
stages.AddRange(new[] { 21001, 21002 });
int MainStage(int stage) => stage > 1000 ? stage / 1000 : stage;

void Ok(TdrError.ErrorType ret)
{
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        throw new InvalidOperationException(ret.ToString());
    }
}

void Tdr(string name, Action<TdrWriteBuf> writeRows)
{
    byte[] buf = new byte[1 << 16];
    TdrWriteBuf dest = new TdrWriteBuf(ref buf, buf.Length);
    dest.disableEndian();
    writeRows(dest);
    File.WriteAllBytes(Path.Combine(dir, name + ".bytes"), buf[..dest.getUsedSize()]);
}

// load reads strings as fixed slots with no length prefix, which pack does not write.
void Slot(TdrWriteBuf dest, string text, int width)
{
    byte[] slot = new byte[width];
    Encoding.UTF8.GetBytes(text).CopyTo(slot, 0);
    Ok(dest.writeCString(slot, width));
}

void Pb<T>(string name, T table)
{
    using (FileStream file = File.Create(Path.Combine(dir, name + ".bytes")))
    {
        ProtoBuf.Serializer.Serialize(file, table);
    }
}

Tdr("Fruit", dest =>
{
    for (uint level = 1; level <= 12; level++)
    {
        Fruit fruit = new Fruit { dwLevel = level, dwAttack = 10 * level, dwCost = 300 * (level - 1), dwLevel2 = (level + 2) / 3 };
        Ok(fruit.pack(ref dest, 0));
    }
});

Tdr("PetLevelConfig", dest =>
{
    for (int level = 1; level <= 20; level++)
    {
        PetLevelConfig row = new PetLevelConfig { iLevel = level, iLevelUpExp = level < 20 ? 100 * level : 0,
            iProvideExpAddtion = 5 * level, iMoneyAddtion = level, iScoreAddtion = level };
        Ok(row.pack(ref dest, 0));
    }
});

Tdr("StageModeBoss", dest =>
{
    int[] life = { 0, 300, 600, 1000, 1500 };
    for (int id = 1; id <= 4; id++)
    {
        Ok(dest.writeInt32(id));
        Slot(dest, (id + 4).ToString(), 128);
        Ok(dest.writeInt32(life[id]));
    }
});

Tdr("ToolConfig", dest =>
{
    string[][] tools =
    {
        new[] { "锤子", "敲掉一个动物" }, new[] { "重排", "重新排列棋盘" }, new[] { "交换", "交换两个相邻的动物" },
        new[] { "冰块", "给一个格子加上冰块" }, new[] { "加5步", "本关增加5步" }, new[] { "开局加1步", "开局时增加1步" },
        new[] { "大怪兽", "开局时放一个大怪兽" }, new[] { "魔法冰", "开局时放一块魔法冰" }, new[] { "随机道具", "开局时随机得到一个道具" },
        new[] { "开局加3步", "开局时增加3步" }, new[] { "旋风鸟", "开局时放一只旋风鸟" },
    };
    // Use scene 1 is before a stage, 2 in it; the random item (9) has neither, since nothing in the game applies it.
    for (int id = 1; id <= 11; id++)
    {
        bool beforeGame = id >= 6;
        Ok(dest.writeInt32(id));
        Slot(dest, tools[id - 1][0], 128);
        Slot(dest, tools[id - 1][1], 256);
        foreach (int value in new[] { id == (int)ChessToolType.RANDOMITEM ? 0 : beforeGame ? 1 : 2, 99, beforeGame ? 1 : 3, 1, 10 + 2 * id, 2 + id / 3, 1 + (id - 1) % 8 })
        {
            Ok(dest.writeInt32(value));
        }
    }
});

// Level cells, one character each, written as the keyword nodes BoardData.ParseChess reads (keyword i is
// StageChessType value i): . piece, # no cell, v drop point (new pieces enter there), i ice, x box, b balloon,
// o balloon exit, 0 and 1 fixed colours (red, yellow), V and H striped pieces (vertical, horizontal), g ghost.
// The fixed pieces lay out the tutorial moves that GameUserGuide shows on stages 1-4, 6 and 8.
const string cellCodes = ".#vixbo01VHg";
string[] cellNodes = { "(A)", "(B)", "(F)", "(C,1)", "(E)", "(12)", "(J)", "(0)", "(1)", "(0,1)", "(1,2)", "(11)" };

// LEVEL is (0 = StageType.Stage_Step, steps); SCORE the one-, two- and three-star scores; PASS always asks for
// the one-star score (keyword 5) before the level's own goals (6 ice, 7 box, 8 collect, 9 boss).
void Level(int stage, int colours, int steps, string scores, string pass, string board, params string[][] more)
{
    string[] score = scores.Split(' ');
    List<string[]> rows = new List<string[]> { new[] { "ANIMALCOUNT", colours.ToString() }, new[] { "LEVEL", "0", steps.ToString() },
        new[] { "SCORE", score[0], score[1], score[2] }, new[] { "PASS", "(5," + score[0] + ")" + pass } };
    rows.AddRange(more);
    string[] lines = board.Split(' ');
    for (int row = 0; row < 8; row++)
    {
        string[] cells = new string[9];
        cells[0] = "ROW" + (row + 1);
        for (int col = 0; col < 8; col++)
        {
            cells[col + 1] = cellNodes[cellCodes.IndexOf(lines[row][col])];
        }
        rows.Add(cells);
    }
    Tdr("Level" + stage.ToString("D4"), dest =>
    {
        for (int id = 1; id <= rows.Count; id++)
        {
            Ok(dest.writeInt32(id));
            for (int slot = 0; slot < 9; slot++)
            {
                Slot(dest, slot < rows[id - 1].Length ? rows[id - 1][slot] : "", 256);
            }
        }
    });
}

const string fullBoard = "vvvvvvvv ........ ........ ........ ........ ........ ........ ........";
Level(1, 4, 20, "15000 30000 45000", "", "vvvvvvv# .......# .......# ....0..# ....100# .......# .......# ########");
Level(2, 4, 20, "8000 20000 30000", "(6,12)", "vvvvvvvv ..iiii.. ..iiii.. ..iiii.. ....0... ..0010.. ........ ........");
Level(3, 5, 25, "8000 20000 30000", "(7,10)", "vvvvvvvv ........ ........ ....0... ..00100. ........ x......x xxxxxxxx");
Level(4, 4, 25, "10000 90000 100000", "(8,0,3)", "vvvvvvvv ........ ....0.b. ..b.100. ....0... ....0... ........ oooooooo",
    new[] { "COLLECTDROPTRIGGER", "(2,2)" });
Level(5, 5, 25, "12000 24000 36000", "(9,1)", fullBoard, new[] { "BOSSID", "2" });
Level(6, 5, 20, "12000 24000 36000", "", "##vvvv## vv....vv ........ ...VH... ........ ........ ........ ........");
Level(7, 5, 20, "12000 24000 36000", "", "vvvvvvvv ........ ........ ........ ........ ........ ........ ########");
Level(8, 5, 20, "11000 22000 33000", "", "vvvvvvvv ......g. ........ ........ ........ ........ #......# ##....##");
Level(12, 5, 25, "16000 32000 48000", "", fullBoard);
// The stages not designed above: plain score stages whose steps and star scores grow with the stage.
foreach (int stage in stages)
{
    if (Array.IndexOf(designed, stage) < 0)
    {
        int main = MainStage(stage), score = 10000 + 250 * main;
        Level(stage, 5, 20 + main / 4, score + " " + 2 * score + " " + 3 * score, "", fullBoard);
    }
}

IPLIST_ARRAY iplist = new IPLIST_ARRAY();
iplist.items.Add(new IPLIST { ServerId = 3, ServerIp = "127.0.0.1", ServerPort = 9001, ServerName = "local" });
Pb("iplist", iplist);

PET_ARRAY pets = new PET_ARRAY();
STAR_ARRAY stars = new STAR_ARRAY();
PETDIALOG_ARRAY dialogs = new PETDIALOG_ARRAY();
int[] unlockStage = { 0, 0, 3, 6, 12 };
for (int pet = 1; pet <= 4; pet++)
{
    pets.items.Add(new PET { PetId = pet, Name = petNames[pet], Version = "1.0", Order = pet, StartStarLevel = 1, MaxStarLevel = 4,
        UnlockDiamond = 40 * (pet - 1), UnlockStage = unlockStage[pet] });
    for (int star = 1; star <= 4; star++)
    {
        stars.items.Add(new STAR { PetId = pet, Name = petNames[pet], StarLevel = star, LevelLimitUp = 5 * star, BaseHurt = 10 + 5 * pet + 10 * (star - 1),
            LevelAddHurt = star, BaseScoreAddition = 5 * star, BaseGoldAddition = 2 * star, NeedChipNum = 10 * (star - 1) });
    }
    dialogs.items.Add(new PETDIALOG { PetId = pet, Name = petNames[pet], Dialog1 = "一起加油吧！", Dialog2 = "再消几个就过关了！", Dialog3 = "看我的厉害！" });
}
Pb("pet", pets);
Pb("star", stars);
Pb("petdialog", dialogs);

PETLEVEL_ARRAY levels = new PETLEVEL_ARRAY();
for (int level = 1; level <= 20; level++)
{
    levels.items.Add(new PETLEVEL { Level = level, NextLevelNeedExp = level < 20 ? 100 * level : 0, GoldAddition = level, ScoreAddition = level });
}
Pb("petlevel", levels);

// Key pools: every row has a weight in each pool it can be drawn from; each pool holds at least 16 rows.
RANDOMGOODS_ARRAY goods = new RANDOMGOODS_ARRAY();
void Goods(int type, int subId, int num, string name, int copper, int silver, int gold)
{
    goods.items.Add(new RANDOMGOODS { ElementId = goods.items.Count + 1, ElementType = type, SubId = subId, Num = num, Name = name,
        CopperKeyRandom = copper, SilverKeyRandom = silver, GoldKeyRandom = gold });
}
for (int pet = 1; pet <= 4; pet++)
{
    Goods(rPet, pet, 1, petNames[pet], 0, 0, 6 - pet);
}
for (int pet = 1; pet <= 4; pet++)
{
    Goods(rChip, pet, 2, petNames[pet] + "碎片", 5, 10, 10);
}
for (int chip = 101; chip <= 103; chip++)
{
    Goods(rChip, chip, 1, "经验碎片", 10, 10, 5);
}
for (int tool = 1; tool <= 11; tool++)
{
    if (tool != (int)ChessToolType.RANDOMITEM)
    {
        Goods(rItem, tool, 1, "道具", 10, 8, 5);
    }
}
Goods(rGold, 0, 500, "金币", 20, 10, 5);
Goods(rGold, 0, 2000, "金币", 5, 10, 10);
Goods(rDiamond, 0, 5, "钻石", 5, 5, 5);
Goods(rDiamond, 0, 20, "钻石", 1, 2, 5);
Goods(rFlower, 0, 5, "小红花", 15, 10, 5);
Pb("randomgoods", goods);

// Chips drawn with keys: a pet's chip has the pet's id (type 1), experience cards are 101-103 (type 0).
CHIP_ARRAY chips = new CHIP_ARRAY();
for (int pet = 1; pet <= 4; pet++)
{
    chips.items.Add(new CHIP { ChipId = pet, Name = petNames[pet] + "碎片", ChipType = 1, Version = "1.0", Image = pet });
}
for (int card = 101; card <= 103; card++)
{
    chips.items.Add(new CHIP { ChipId = card, Name = "经验碎片", ChipType = 0, Version = "1.0", ProvideExp = 50 * (card - 100), Image = card });
}
Pb("chip", chips);

// Chapters 2-4 of the map (stages 21, 41, 61) open with bear paws.
BIGSTAGEUNLOCK_ARRAY bigStages = new BIGSTAGEUNLOCK_ARRAY();
for (int chapter = 1; chapter <= 3; chapter++)
{
    bigStages.items.Add(new BIGSTAGEUNLOCK { StageId = 20 * chapter + 1, BearPaw = 20 * chapter });
}
Pb("bigstageunlock", bigStages);

RANDOMITEM_ARRAY items = new RANDOMITEM_ARRAY();
for (int index = 1; index <= 5; index++)
{
    items.items.Add(new RANDOMITEM { Index = index, Name = "随机道具" + index, Desc = "随机得到的开局道具", ItemType = 5 + index, Value = 1, Version = "1.0", RandomNum = 20 });
}
Pb("randomitem", items);

STAGEKEYDROP_ARRAY keyDrops = new STAGEKEYDROP_ARRAY();
STAGEBASE_ARRAY stageBase = new STAGEBASE_ARRAY();
FIRSTPASS_ARRAY firstPass = new FIRSTPASS_ARRAY();
foreach (int stage in stages)
{
    int rare = Math.Min(MainStage(stage) / 4, 5);
    STAGEKEYDROP keyDrop = new STAGEKEYDROP { StageId = stage };
    keyDrop.KeyDropList.Add(new STAGEKEYDROP.KeyDrops { NoKeyPercent = 70 - 5 * rare, CopperKeyPercent = 20, SilverKeyPercent = 8 + 3 * rare, GoldKeyPercent = 2 + 2 * rare });
    keyDrops.items.Add(keyDrop);
    STAGEBASE baseRow = new STAGEBASE { StageId = stage };
    baseRow.BonusList.Add(new STAGEBASE.Bonus { BonusId = 5, OneStar = 1, TwoStar = 1, ThreeStar = 1 });
    baseRow.BonusList.Add(new STAGEBASE.Bonus { BonusId = 11, ThreeStar = 1 });
    stageBase.items.Add(baseRow);
    FIRSTPASS first = new FIRSTPASS { StageId = stage };
    first.FirstBonusList.Add(new FIRSTPASS.FirstBonus { BonusId = 7, OneStar = 100 + 10 * MainStage(stage), TwoStar = 50, ThreeStar = 50 });
    first.FirstBonusList.Add(new FIRSTPASS.FirstBonus { BonusId = 6, ThreeStar = 5 });
    firstPass.items.Add(first);
}
Pb("stagekeydrop", keyDrops);
Pb("stagebase", stageBase);
Pb("firstpass", firstPass);

// Side stages 21001 and 21002 (BigStageId * 1000 + StageId) beside main stage 21; Index is the 1-based place
// on the map.
BRANCHSTAGEUNLOCK_ARRAY branches = new BRANCHSTAGEUNLOCK_ARRAY();
for (int branch = 1; branch <= 2; branch++)
{
    branches.items.Add(new BRANCHSTAGEUNLOCK { Index = branch, StageId = branch, BigStageId = 21, PetId = 1, PetStar = 1, PetLevel = 5 * branch,
        StageName = "支线" + branch });
}
Pb("branchstageunlock", branches);

// Goods types as DailyLoginItemData.DailyItemType: 1 diamond, 2 coin, 3 flower, 4 item (SubType is the tool id).
DAILYLOGIN_ARRAY daily = new DAILYLOGIN_ARRAY();
int[][] week = { new[] { 1, 0, 20 }, new[] { 2, 0, 200 }, new[] { 3, 0, 3 }, new[] { 4, 1, 1 }, new[] { 2, 0, 500 }, new[] { 1, 0, 5 }, new[] { 4, 5, 1 } };
for (int day = 1; day <= 30; day++)
{
    int[] gift = week[day % 7];
    DAILYLOGIN row = new DAILYLOGIN { Days = day, ReSignInDiamond = 5 + 5 * (day / 10) };
    row.GoodsList.Add(new DAILYLOGIN.Goods { Type = gift[0], SubType = gift[1], Num = gift[2] });
    daily.items.Add(row);
}
Pb("dailylogin", daily);

STAGEADD_ARRAY stageAdd = new STAGEADD_ARRAY();
stageAdd.items.Add(new STAGEADD { Id = 1, Name = "金币", Desc = "每颗星的通关金币", Value = 50 });
stageAdd.items.Add(new STAGEADD { Id = 2, Name = "钻石", Desc = "三星通关的钻石", Value = 5 });
stageAdd.items.Add(new STAGEADD { Id = 3, Name = "小红花", Desc = "通关返还的小红花", Value = 1 });
Pb("stageadd", stageAdd);
