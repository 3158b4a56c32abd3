// Stands in for the game server: reads each POSTed CSPkgList and answers what the client's GameNetHandler reads, from the
// account and the game's tables (the build output's Resources); accounts are kept in the file given at start, one log
// line per request goes to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using cspb;
using ProtoBuf;

public class GameServer
{
    [ProtoContract]
    private class Account
    {
        [ProtoMember(1)] public string Name;
        [ProtoMember(2)] public long Uid;
        [ProtoMember(3)] public DateTime Registered = DateTime.Today;
        [ProtoMember(4)] public int SignInDay;
        [ProtoMember(5)] public long FreeTime;
        [ProtoMember(6)] public List<PetInfo> Pets = new List<PetInfo>();
        [ProtoMember(7)] public List<ChipInfo> Chips = new List<ChipInfo>();
        [ProtoMember(8)] public Dictionary<int, KeyPool> Pools = new Dictionary<int, KeyPool>();
    }

    [ProtoContract]
    private class KeyPool
    {
        [ProtoMember(1)] public List<int> Goods = new List<int>();
    }

    // By KeyRandomType value: the key kind (0 copper, 1 silver, 2 gold) and the keys a draw takes (0 = pool request).
    private static readonly int[] sKind = { 0, 0, 1, 2, 0, 1, 2, 1, 2 };
    private static readonly int[] sTaken = { 0, 1, 1, 1, 0, 0, 0, 6, 6 };

    private List<Account> mAccounts = new List<Account>();
    private List<deploy.RANDOMGOODS> mGoods;
    private List<deploy.CHIP> mChips;
    private List<deploy.PETLEVEL> mLevels;
    private List<deploy.STAR> mStars;
    private readonly Random mRandom = new Random();
    private HttpListener mListener;
    private string mFile;

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 9001;
        new GameServer().Start(port, args.Length > 1 ? args[1] : null);
        Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Listens on the port; with a file, the accounts are read from it and written to it on each request.</summary>
    public void Start(int port, string file = null)
    {
        mGoods = Table<deploy.RANDOMGOODS_ARRAY>("randomgoods").items;
        mChips = Table<deploy.CHIP_ARRAY>("chip").items;
        mLevels = Table<deploy.PETLEVEL_ARRAY>("petlevel").items;
        mStars = Table<deploy.STAR_ARRAY>("star").items;
        mFile = file;
        if (file != null && File.Exists(file))
        {
            using (FileStream fs = File.OpenRead(file))
            {
                mAccounts = Serializer.Deserialize<List<Account>>(fs);
            }
        }
        mListener = new HttpListener();
        mListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        mListener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    private static T Table<T>(string name)
    {
        using (FileStream fs = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".bytes")))
        {
            return Serializer.Deserialize<T>(fs);
        }
    }

    public void Stop()
    {
        mListener.Close();
    }

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = mListener.GetContext();
            }
            catch (Exception)
            {
                return; // closed by Stop
            }
            CSPkgList req = Serializer.Deserialize<CSPkgList>(context.Request.InputStream);
            CSPkgList answer = Answer(req);
            if (mFile != null)
            {
                using (FileStream fs = File.Create(mFile))
                {
                    Serializer.Serialize(fs, mAccounts);
                }
            }
            Console.WriteLine("[{0}] {1} -> {2}", answer.s_account, Names(req), Names(answer));
            using (MemoryStream ms = new MemoryStream())
            {
                Serializer.Serialize(ms, answer);
                context.Response.Close(ms.ToArray(), false);
            }
        }
    }

    private static string Names(CSPkgList list)
    {
        return string.Join(" ", list.pkgs.Select(p => ((Command)p.head.cmd).ToString()));
    }

    private CSPkgList Answer(CSPkgList req)
    {
        // Only registration makes an account; a request of no known account is answered from a blank one, not kept.
        Account a = req.pkgs.Exists(p => p.head.cmd == (int)Command.kRegistPlayerReq) ? NewAccount()
            : mAccounts.Find(x => x.Name == req.s_account) ?? new Account { Name = "" };
        CSPkgList res = new CSPkgList { c_account = req.c_account, s_account = a.Name, seq = req.seq, uid = a.Uid };
        foreach (CSPkg pkg in req.pkgs)
        {
            CSBody q = pkg.body;
            switch ((Command)pkg.head.cmd)
            {
                case Command.kRegistPlayerReq:
                    Add(res, Command.kRegistPlayerRes).regist_player_res = new CSRegistPlayerRes();
                    break;
                case Command.kPetListReq:
                    CSPetNtf pets = new CSPetNtf();
                    pets.pet_list.AddRange(a.Pets);
                    Add(res, Command.kPetNtf).pet_ntf = pets;
                    Add(res, Command.kPetListRes).pet_list_res = new CSPetListRes();
                    break;
                case Command.kChipListReq:
                    CSChipNtf chips = new CSChipNtf();
                    chips.chip_list.AddRange(a.Chips);
                    Add(res, Command.kChipNtf).chip_ntf = chips;
                    Add(res, Command.kChipListRes).chip_list_res = new CSChipListRes();
                    break;
                case Command.kSignInReq:
                    // A sign-in is refused, with nothing changed, once every day so far is signed.
                    int today = (DateTime.Today - a.Registered).Days + 1;
                    int signIn = a.SignInDay < today ? 0 : (int)ErrorCode.SignInHasDone;
                    if (q.sign_in_req.flag != 0 && signIn == 0)
                    {
                        a.SignInDay++;
                        a.FreeTime = (long)(DateTime.Today.AddDays(1) - new DateTime(1970, 1, 1)).TotalSeconds;
                    }
                    Add(res, Command.kSignInNtf).sign_in_ntf = new CSSignInNtf { cur_day = today, signin_day = a.SignInDay, free_time = a.FreeTime };
                    if (q.sign_in_req.flag != 0)
                    {
                        Add(res, Command.kSignInRes).sign_in_res = new CSSignInRes { ret = signIn };
                    }
                    break;
                case Command.kKeyRandomReq:
                    KeyRandom(res, a, q.key_random_req.random_type);
                    break;
                case Command.kPetLevelUpReq:
                    int ret = LevelUp(res, a, q.pet_level_up_req);
                    Add(res, Command.kPetLevelUpRes).pet_level_up_res = new CSPetLevelUpRes { ret = ret };
                    break;
                case Command.kPetStarUpReq:
                    ret = StarUp(res, a, q.pet_star_up_req.pet_id);
                    Add(res, Command.kPetStarUpRes).pet_star_up_res = new CSPetStarUpRes { ret = ret };
                    break;
                case Command.kRandomItemReq:
                    // random item ids are 1 to 23 (zooPoolManager)
                    Add(res, Command.kRandomItemRes).random_item_res = new CSRandomItemRes { item_index = mRandom.Next(1, 24) };
                    break;
                case Command.kReportPetReq:
                    Pet(a, q.report_pet_req.pet_id);
                    Add(res, Command.kReportPetRes).report_pet_res = new CSReportPetRes();
                    break;
                case Command.kServerTimeReq:
                    Add(res, Command.kServerTimeRes).server_time_res = new CSServerTimeRes { server_time = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
                    break;
            }
        }
        return res;
    }

    /// <summary>Adds the experience of the cards named (the chip table's per card) and raises the level as far as the
    /// petlevel table lets it; the cards are spent.</summary>
    private int LevelUp(CSPkgList res, Account a, CSPetLevelUpReq req)
    {
        PetInfo pet = a.Pets.Find(p => p.pet_id == req.pet_id);
        if (pet == null)
        {
            return (int)ErrorCode.PetIdIsInvalid;
        }
        int exp = 0;
        foreach (PetLevelUpChipInfo card in req.chip_list)
        {
            deploy.CHIP config = mChips.Find(c => c.ChipId == card.chip_id);
            ChipInfo held = a.Chips.Find(c => c.chip_id == card.chip_id);
            if (config == null)
            {
                return (int)ErrorCode.ChipIdIsInvalid;
            }
            if (held == null || held.chip_num < card.chip_num)
            {
                return (int)ErrorCode.ChipNumIsNotEnough;
            }
            exp += config.ProvideExp * card.chip_num;
        }
        foreach (PetLevelUpChipInfo card in req.chip_list)
        {
            Chip(res, a, card.chip_id, -card.chip_num);
        }
        pet.pet_total_exp += exp;
        pet.pet_cur_exp += exp;
        deploy.PETLEVEL level;
        while ((level = mLevels.Find(l => l.Level == pet.pet_level)) != null && level.NextLevelNeedExp > 0 && pet.pet_cur_exp >= level.NextLevelNeedExp)
        {
            pet.pet_cur_exp -= level.NextLevelNeedExp;
            pet.pet_level++;
        }
        PetNtf(res, pet);
        return 0;
    }

    /// <summary>Spends the pet's chips that the star table asks for the next star.</summary>
    private int StarUp(CSPkgList res, Account a, int petId)
    {
        PetInfo pet = a.Pets.Find(p => p.pet_id == petId);
        if (pet == null)
        {
            return (int)ErrorCode.PetIdIsInvalid;
        }
        deploy.STAR next = mStars.Find(s => s.PetId == petId && s.StarLevel == pet.pet_star_level + 1);
        if (next == null)
        {
            return (int)ErrorCode.PetStarLevelIsMax;
        }
        ChipInfo held = a.Chips.Find(c => c.chip_id == petId && c.chip_type != (int)PetChipType.PET_CHIP_TYPE_EXP_CARD);
        if (held == null || held.chip_num < next.NeedChipNum)
        {
            return (int)ErrorCode.ChipNumIsNotEnough;
        }
        Chip(res, a, petId, -next.NeedChipNum);
        pet.pet_star_level++;
        PetNtf(res, pet);
        return 0;
    }

    private void KeyRandom(CSPkgList res, Account a, int type)
    {
        int kind = sKind[type];
        int taken = sTaken[type];
        KeyPool pool;
        if (!a.Pools.TryGetValue(kind, out pool))
        {
            a.Pools[kind] = pool = NewPool(kind);
        }
        CSKeyRandomRes r = new CSKeyRandomRes { random_type = type };
        if (taken == 0)
        {
            r.goods_list.AddRange(pool.Goods);
        }
        else
        {
            AttrValue keys = new AttrValue();
            if (kind == 0) keys.copper_key = taken; else if (kind == 1) keys.silver_key = taken; else keys.gold_key = taken;
            CSAttrNtf attr = new CSAttrNtf();
            attr.attr_list.Add(new AttrInfo { id = (int)AttrId.CopperKey + kind, value = keys, change_type = (int)ChangeType.Deduct });
            for (int i = 0; i < taken; i++)
            {
                deploy.RANDOMGOODS goods = Draw(pool, kind);
                r.goods_list.Add(goods.ElementId);
                Credit(res, attr, a, goods);
            }
            a.Pools[kind] = NewPool(kind);
            r.next_goods_list.AddRange(a.Pools[kind].Goods);
            Add(res, Command.kAttrNtf).attr_ntf = attr;
        }
        Add(res, Command.kKeyRandomRes).key_random_res = r;
    }

    private static int Weight(deploy.RANDOMGOODS goods, int kind)
    {
        return kind == 0 ? goods.CopperKeyRandom : kind == 1 ? goods.SilverKeyRandom : goods.GoldKeyRandom;
    }

    /// <summary>16 of the goods the key can draw (a weight above 0), each once.</summary>
    private KeyPool NewPool(int kind)
    {
        List<deploy.RANDOMGOODS> rows = mGoods.FindAll(g => Weight(g, kind) > 0);
        KeyPool pool = new KeyPool();
        while (pool.Goods.Count < 16 && rows.Count > 0)
        {
            int i = mRandom.Next(rows.Count);
            pool.Goods.Add(rows[i].ElementId);
            rows.RemoveAt(i);
        }
        return pool;
    }

    /// <summary>One of the pool's goods, by the key's weights.</summary>
    private deploy.RANDOMGOODS Draw(KeyPool pool, int kind)
    {
        List<deploy.RANDOMGOODS> rows = mGoods.FindAll(g => pool.Goods.Contains(g.ElementId));
        int roll = mRandom.Next(rows.Sum(g => Weight(g, kind)));
        foreach (deploy.RANDOMGOODS goods in rows)
        {
            roll -= Weight(goods, kind);
            if (roll < 0)
            {
                return goods;
            }
        }
        return null;
    }

    /// <summary>Gives a drawn good: a pet or chips with their notifies, the rest as an attribute that adds.</summary>
    private void Credit(CSPkgList res, CSAttrNtf attr, Account a, deploy.RANDOMGOODS goods)
    {
        AttrInfo info = new AttrInfo { value = new AttrValue(), change_type = (int)ChangeType.Add };
        switch (goods.ElementType)
        {
            case ElementType.rPet:
                PetNtf(res, Pet(a, goods.SubId));
                return;
            case ElementType.rChip:
                Chip(res, a, goods.SubId, goods.Num);
                return;
            case ElementType.rItem:
                info.id = (int)AttrId.Item;
                info.value.item_list.Add(new AttrItem { item_id = goods.SubId, item_num = goods.Num });
                break;
            case ElementType.rGold:
                info.id = (int)AttrId.Gold;
                info.value.gold = goods.Num;
                break;
            case ElementType.rDiamond:
                info.id = (int)AttrId.Diamond;
                info.value.diamond = goods.Num;
                break;
            case ElementType.rFlower:
                info.id = (int)AttrId.Flower;
                info.value.flower = goods.Num;
                break;
        }
        attr.attr_list.Add(info);
    }

    /// <summary>The account's pet, added at level 1 and star 1 when it has none.</summary>
    private static PetInfo Pet(Account a, int petId)
    {
        PetInfo pet = a.Pets.Find(p => p.pet_id == petId);
        if (pet == null)
        {
            a.Pets.Add(pet = new PetInfo { pet_id = petId, pet_level = 1, pet_star_level = 1 });
        }
        return pet;
    }

    private static void PetNtf(CSPkgList res, PetInfo pet)
    {
        CSPetNtf ntf = new CSPetNtf();
        ntf.pet_list.Add(pet);
        Add(res, Command.kPetNtf).pet_ntf = ntf;
    }

    /// <summary>Changes the account's count of a chip by num and tells the client the change.</summary>
    private void Chip(CSPkgList res, Account a, int chipId, int num)
    {
        ChipInfo held = a.Chips.Find(c => c.chip_id == chipId);
        if (held == null)
        {
            a.Chips.Add(held = new ChipInfo { chip_id = chipId, chip_type = mChips.Find(c => c.ChipId == chipId).ChipType, change_type = (int)ChangeType.Total });
        }
        held.chip_num += num;
        CSChipNtf ntf = new CSChipNtf();
        ntf.chip_list.Add(new ChipInfo { chip_id = chipId, chip_type = held.chip_type, chip_num = Math.Abs(num), change_type = (int)(num < 0 ? ChangeType.Deduct : ChangeType.Add) });
        Add(res, Command.kChipNtf).chip_ntf = ntf;
    }

    private Account NewAccount()
    {
        Account a = new Account();
        a.Uid = mAccounts.Count + 1;
        a.Name = "s" + a.Uid;
        // A new player's first chips: experience cards for a pet level-up, the free pet's chips for one star-up and some over.
        a.Chips.Add(new ChipInfo { chip_id = 101, chip_type = 0, chip_num = 3, change_type = (int)ChangeType.Total });
        a.Chips.Add(new ChipInfo { chip_id = 1, chip_type = 1, chip_num = 15, change_type = (int)ChangeType.Total });
        mAccounts.Add(a);
        return a;
    }

    private static CSBody Add(CSPkgList res, Command cmd)
    {
        CSPkg pkg = new CSPkg { head = new CSHead { cmd = (int)cmd }, body = new CSBody() };
        res.pkgs.Add(pkg);
        return pkg.body;
    }
}
