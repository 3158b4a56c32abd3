// Stands in for the game server: reads each POSTed CSPkgList and answers what the client's GameNetHandler reads, all state in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using cspb;
using ProtoBuf;

public class GameServer
{
    private class Account
    {
        public string Name;
        public long Uid;
        public DateTime Registered = DateTime.Today;
        public int SignInDay;
        public long FreeTime;
        public readonly List<PetInfo> Pets = new List<PetInfo>();
        public readonly List<ChipInfo> Chips = new List<ChipInfo>();
        public readonly Dictionary<int, List<int>> Pools = new Dictionary<int, List<int>>();
    }

    // By KeyRandomType value: the key kind (0 copper, 1 silver, 2 gold) and the keys a draw takes (0 = pool request).
    private static readonly int[] sKind = { 0, 0, 1, 2, 0, 1, 2, 1, 2 };
    private static readonly int[] sTaken = { 0, 1, 1, 1, 0, 0, 0, 6, 6 };

    private readonly Dictionary<string, Account> mAccounts = new Dictionary<string, Account>();
    private readonly List<int> mGoods = new List<int>();
    private readonly Random mRandom = new Random();
    private HttpListener mListener;
    private long mLastUid;

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 9001;
        new GameServer().Start(port);
        Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start(int port)
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", "randomgoods.bytes");
        if (File.Exists(path))
        {
            using (FileStream fs = File.OpenRead(path))
            {
                foreach (deploy.RANDOMGOODS goods in Serializer.Deserialize<deploy.RANDOMGOODS_ARRAY>(fs).items)
                {
                    mGoods.Add(goods.ElementId);
                }
            }
        }
        mListener = new HttpListener();
        mListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        mListener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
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
            CSPkgList answer = Answer(Serializer.Deserialize<CSPkgList>(context.Request.InputStream));
            using (MemoryStream ms = new MemoryStream())
            {
                Serializer.Serialize(ms, answer);
                context.Response.Close(ms.ToArray(), false);
            }
        }
    }

    private CSPkgList Answer(CSPkgList req)
    {
        bool register = req.pkgs.Exists(p => p.head.cmd == (int)Command.kRegistPlayerReq);
        Account a;
        if (register || !mAccounts.TryGetValue(req.s_account ?? "", out a))
        {
            a = NewAccount(register ? null : req.s_account);
        }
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
                    if (q.sign_in_req.flag != 0)
                    {
                        a.SignInDay++;
                        a.FreeTime = (long)(DateTime.Today.AddDays(1) - new DateTime(1970, 1, 1)).TotalSeconds;
                    }
                    Add(res, Command.kSignInNtf).sign_in_ntf = new CSSignInNtf { cur_day = (DateTime.Today - a.Registered).Days + 1, signin_day = a.SignInDay, free_time = a.FreeTime };
                    if (q.sign_in_req.flag != 0)
                    {
                        Add(res, Command.kSignInRes).sign_in_res = new CSSignInRes();
                    }
                    break;
                case Command.kKeyRandomReq:
                    KeyRandom(res, a, q.key_random_req.random_type);
                    break;
                case Command.kPetLevelUpReq:
                case Command.kPetStarUpReq:
                    bool level = q.pet_level_up_req != null;
                    int id = level ? q.pet_level_up_req.pet_id : q.pet_star_up_req.pet_id;
                    PetInfo pet = a.Pets.Find(p => p.pet_id == id);
                    int ret = pet == null ? (int)ErrorCode.PetIdIsInvalid : 0;
                    if (pet != null)
                    {
                        if (level) pet.pet_level++; else pet.pet_star_level++;
                        CSPetNtf changed = new CSPetNtf();
                        changed.pet_list.Add(pet);
                        Add(res, Command.kPetNtf).pet_ntf = changed;
                    }
                    if (level) Add(res, Command.kPetLevelUpRes).pet_level_up_res = new CSPetLevelUpRes { ret = ret };
                    else Add(res, Command.kPetStarUpRes).pet_star_up_res = new CSPetStarUpRes { ret = ret };
                    break;
                case Command.kRandomItemReq:
                    // random item ids are 1 to 23 (zooPoolManager)
                    Add(res, Command.kRandomItemRes).random_item_res = new CSRandomItemRes { item_index = mRandom.Next(1, 24) };
                    break;
                case Command.kReportPetReq:
                    int reported = q.report_pet_req.pet_id;
                    if (!a.Pets.Exists(p => p.pet_id == reported))
                    {
                        a.Pets.Add(new PetInfo { pet_id = reported, pet_level = 1, pet_star_level = 1 });
                    }
                    Add(res, Command.kReportPetRes).report_pet_res = new CSReportPetRes();
                    break;
                case Command.kServerTimeReq:
                    Add(res, Command.kServerTimeRes).server_time_res = new CSServerTimeRes { server_time = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
                    break;
            }
        }
        return res;
    }

    private void KeyRandom(CSPkgList res, Account a, int type)
    {
        int kind = sKind[type];
        int taken = sTaken[type];
        List<int> pool;
        if (!a.Pools.TryGetValue(kind, out pool))
        {
            a.Pools[kind] = pool = NewPool();
        }
        CSKeyRandomRes r = new CSKeyRandomRes { random_type = type };
        if (taken == 0)
        {
            r.goods_list.AddRange(pool);
        }
        else if (pool.Count > 0)
        {
            for (int i = 0; i < taken; i++)
            {
                r.goods_list.Add(pool[mRandom.Next(pool.Count)]);
            }
            a.Pools[kind] = NewPool();
            r.next_goods_list.AddRange(a.Pools[kind]);
            AttrValue keys = new AttrValue();
            if (kind == 0) keys.copper_key = taken; else if (kind == 1) keys.silver_key = taken; else keys.gold_key = taken;
            CSAttrNtf attr = new CSAttrNtf();
            attr.attr_list.Add(new AttrInfo { id = (int)AttrId.CopperKey + kind, value = keys, change_type = (int)ChangeType.Deduct });
            Add(res, Command.kAttrNtf).attr_ntf = attr;
        }
        Add(res, Command.kKeyRandomRes).key_random_res = r;
    }

    private List<int> NewPool()
    {
        List<int> pool = new List<int>();
        for (int i = 0; i < 16 && mGoods.Count > 0; i++)
        {
            pool.Add(mGoods[mRandom.Next(mGoods.Count)]);
        }
        return pool;
    }

    private Account NewAccount(string name)
    {
        Account a = new Account();
        a.Uid = ++mLastUid;
        a.Name = string.IsNullOrEmpty(name) ? "s" + a.Uid : name;
        // A new player's first chips: experience cards for a pet level-up, the free pet's chips for a star-up.
        a.Chips.Add(new ChipInfo { chip_id = 101, chip_type = 0, chip_num = 3, change_type = (int)ChangeType.Total });
        a.Chips.Add(new ChipInfo { chip_id = 1, chip_type = 1, chip_num = 10, change_type = (int)ChangeType.Total });
        mAccounts[a.Name] = a;
        return a;
    }

    private static CSBody Add(CSPkgList res, Command cmd)
    {
        CSPkg pkg = new CSPkg { head = new CSHead { cmd = (int)cmd }, body = new CSBody() };
        res.pkgs.Add(pkg);
        return pkg.body;
    }
}
