/*
 * Loads game data tables from local config files through LocalConfigs.LoadPbConfig and answers
 * lookups on them. GameConfig is a lazily created singleton that owns one loader object per table,
 * and Init must run before any lookup because each loader holds no rows until its Load fills a
 * private array from a named table. Lookups scan the loaded items in order and return the first
 * row whose key field matches. Every loader except StarConfig returns null when nothing has been
 * loaded; all of them return null when no row matches.
 */
using UnityEngine;
using System.Collections.Generic;
using deploy;
using System;
using System.Linq;


namespace zoo
{
    public class GameConfig
    {//singleton
        /// <summary>
        /// Created on the first read of Instance and then reused, so every caller shares the same
        /// loaders and loaded tables.
        /// </summary>
        private static GameConfig s_Instance;
        private readonly PetDataConfig m_PetConfig = new PetDataConfig();
        private readonly ChipConfig m_ChipConfig = new ChipConfig();
        private readonly KeyDropDataConfig m_KeyDropDataConfig = new KeyDropDataConfig();
        private readonly RandItemConfig m_RandItemConfig = new RandItemConfig();
        private readonly PetLevelData m_PetLevelData = new PetLevelData();
        private readonly RandomGoodsData m_RandomGoodsData = new RandomGoodsData();
        private readonly ServerDataConfig m_ServerDataConfig = new ServerDataConfig();
        private readonly StageBaseConfig m_StageBase = new StageBaseConfig();
        private readonly StageFirstPass m_StageFirstPass = new StageFirstPass();
        private readonly BigStageUnlockConfig m_BigStageUnlock = new BigStageUnlockConfig();
        private readonly DailyLoginConfig m_DailyLoginConfig = new DailyLoginConfig();
        private readonly BranchStageUnlockConfig m_BranchStageUnlockConfig = new BranchStageUnlockConfig();
        private readonly PetDialogConfig m_PetDialogConfig = new PetDialogConfig();
        public static GameConfig Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new GameConfig();
                }
                return s_Instance;
            }
        }
        /// <summary>
        /// Unlike the other tables, this stays null until Init creates it, so reading StarConfig
        /// before Init yields null rather than an empty loader.
        /// </summary>
        public StarConfig StarConfig { get; private set; }
        public PetDataConfig GetPetConfig { get { return m_PetConfig; } }
        public ChipConfig GetChipConfig { get { return m_ChipConfig; } }
        public KeyDropDataConfig GetKeyDropConfig { get { return m_KeyDropDataConfig; } }
        public RandItemConfig RandItemConfig { get { return m_RandItemConfig; } }
        public PetLevelData PetLevelDataConfig { get { return m_PetLevelData; } }
        public RandomGoodsData RandomGoodsDataConfig { get { return m_RandomGoodsData; } }
        public ServerDataConfig ServerConfig { get { return m_ServerDataConfig; } }
        public StageBaseConfig BaseDropConfig { get { return m_StageBase; } }
        public StageFirstPass FirstPassDrop { get { return m_StageFirstPass; } }
        public BigStageUnlockConfig BigStageUnlock { get { return m_BigStageUnlock; } }
        public DailyLoginConfig DailyLogin { get { return m_DailyLoginConfig; } }
        public BranchStageUnlockConfig BranchStageUnlock { get { return m_BranchStageUnlockConfig; } }
        public PetDialogConfig PetDialog { get { return m_PetDialogConfig; } }
        /// <summary>
        /// Loads all tables in a fixed order and always returns true, because each Load also
        /// returns true and nothing is checked. Calling it again reloads every table and replaces
        /// StarConfig with a new instance.
        /// </summary>
        public bool Init()
        {
            m_PetConfig.Load();
            m_ChipConfig.Load();
            m_KeyDropDataConfig.Load();
            m_RandItemConfig.Load();
            m_PetLevelData.Load();
            m_RandomGoodsData.Load();
            m_ServerDataConfig.Load();
            m_StageBase.Load();
            m_StageFirstPass.Load();
            m_BigStageUnlock.Load();
            m_DailyLoginConfig.Load();
            m_BranchStageUnlockConfig.Load();
            StarConfig = new StarConfig();
            StarConfig.Load();
            m_PetDialogConfig.Load();
            return true;
        }
    }

    //------------------------------------star config--------------------------

    public class StarConfig
    {
        /// <summary>
        /// Null until Load runs; the lookups below do not guard against that.
        /// </summary>
        private STAR_ARRAY mStarData;
        public bool Load()
        {
            mStarData = LocalConfigs.LoadPbConfig<STAR_ARRAY>("star");
            return true;
        }

        /// <summary>
        /// Collects every star row for the pet in table order, returning an empty list when none
        /// match. If Load has not run, the foreach over the null array throws.
        /// </summary>
        public List<STAR> GetAllStar(int petId)
        {
            List<STAR> star_list = new List<STAR>();
            foreach(STAR star in mStarData.items)
            {
                if(star.PetId == petId)
                {
                    star_list.Add(star);
                }
            }
            return star_list;
        }

        /// <summary>
        /// Takes the highest StarLevel among the pet's rows; for rows at levels 1, 2 and 3 it
        /// returns 3.
        /// </summary>
        public int GetMaxStarLevel(int petId)
        {
            var starArray = GetAllStar(petId);
            return starArray.Max(star => star.StarLevel);
        }
        
        /// <summary>
        /// Filters by pet first, then returns the first row with the requested level, or null; for
        /// a pet with levels 1 to 3, asking for level 4 gives null.
        /// </summary>
        public STAR GetEachStarConfig(int petId,int starLevel)
        {
            var allStar = GetAllStar(petId);
            foreach(var star in allStar)
            {
                if(star.StarLevel == starLevel)
                {
                    return star;
                }
            }
            return null;
        }
    }

    //-------------------------------------------------------------------------

    /*
     * 英雄数据，主要此功能在做数值调整使用，所以新建了个类去加载数据，而不是直接走之前的网络协议
     */
    public class PetDataConfig
    {
        /// <summary>
        /// Null until Load runs; GetPetData and LoadAllPet check for that and return null.
        /// </summary>
        private PET_ARRAY m_PetData;


        public bool Load()
        {
            m_PetData = LocalConfigs.LoadPbConfig<PET_ARRAY>("pet");
            return true;
        }

        /// <summary>
        /// Linear scan keyed on PetId; if the table holds duplicate ids, only the first is ever
        /// returned.
        /// </summary>
        public PET GetPetData(int petid)
        {
            if (m_PetData == null)
                return null;

            foreach (PET pet in m_PetData.items)
            {
                if (pet.PetId == petid)
                    return pet;
            }

            return null;
        }

        /// <summary>
        /// Does no loading itself: it returns null before Load, otherwise the items collection from
        /// the loaded table.
        /// </summary>
        public List<PET> LoadAllPet()
        {
            if (m_PetData == null)
                return null;

            return m_PetData.items;
        }
    }

    /*
     * 英雄等级数据
     */
    public class PetLevelData
    {
        private PETLEVEL_ARRAY m_LevelData;

        public bool Load()
        {
            m_LevelData = LocalConfigs.LoadPbConfig<PETLEVEL_ARRAY>("petlevel");
            return true;
        }

        /// <summary>
        /// Matches on the Level field, so the argument is a level value, not a position in the
        /// table.
        /// </summary>
        public PETLEVEL GetLevelData(int level)
        {
            if (m_LevelData == null)
                return null;

            foreach (PETLEVEL petlevel in m_LevelData.items)
            {
                if (petlevel.Level == level)
                    return petlevel;
            }

            return null;
        }
    }

    /*
     * 碎片数据
     */

    public class ChipConfig
    {
        private CHIP_ARRAY m_ChipData;

        public bool Load()
        {
            m_ChipData = LocalConfigs.LoadPbConfig<CHIP_ARRAY>("chip");
            return true;
        }

        /// <summary>
        /// Returns the first row whose ChipId equals chipid, or null.
        /// </summary>
        public CHIP GetChipData(int chipid)
        {
            if (m_ChipData == null)
                return null;

            foreach (CHIP chip in m_ChipData.items)
            {
                if (chip.ChipId == chipid)
                    return chip;
            }

            return null;
        }
    }

    /*
     * 关卡随机物资配置
     */

    public class KeyDropDataConfig
    {
        private STAGEKEYDROP_ARRAY m_KeyDropData;

        public bool Load()
        {
            m_KeyDropData = LocalConfigs.LoadPbConfig<STAGEKEYDROP_ARRAY>("stagekeydrop");
            return true;
        }

        /// <summary>
        /// Keyed on StageId; one row per stage is expected, and later rows with the same stage are
        /// never reached.
        /// </summary>
        public STAGEKEYDROP GetKeyDropData(int stageid)
        {
            if (m_KeyDropData == null)
                return null;

            foreach (STAGEKEYDROP itemDrop in m_KeyDropData.items)
            {
                if (itemDrop.StageId == stageid)
                    return itemDrop;
            }

            return null;
        }
    }

    /*
     * 道具替换库配置
     */

    public class RandItemConfig
    {
        private RANDOMITEM_ARRAY m_RandomItemData;

        public bool Load()
        {
            m_RandomItemData = LocalConfigs.LoadPbConfig<RANDOMITEM_ARRAY>("randomitem");

            return true;
        }

        /// <summary>
        /// Matches the Index field of each row, so itemidx is compared with that stored value
        /// rather than used as a position in the list.
        /// </summary>
        public RANDOMITEM GetRandomItemData(int itemidx)
        {
            if (m_RandomItemData == null)
                return null;
            foreach (RANDOMITEM itemRand in m_RandomItemData.items)
            {
                if (itemRand.Index == itemidx)
                    return itemRand;
            }

            return null;
        }
    }

    /*
     * 随机物品替换库配置(关卡)
     */

    public class RandomGoodsData
    {
        private RANDOMGOODS_ARRAY m_RandomGoodsData;

        public bool Load()
        {
            m_RandomGoodsData = LocalConfigs.LoadPbConfig<RANDOMGOODS_ARRAY>("randomgoods");

            return true;
        }

        /// <summary>
        /// Keyed on ElementId, so the id passed in is compared with that field, not with any other
        /// id column.
        /// </summary>
        public RANDOMGOODS GetRandomGoodsData(int id)
        {
            if (m_RandomGoodsData == null)
                return null;
            foreach (RANDOMGOODS randomGoods in m_RandomGoodsData.items)
            {
                if (randomGoods.ElementId == id)
                    return randomGoods;
            }

            return null;
        }
    }

    /*
     * 服务器数据
     */

    public class ServerDataConfig
    {
        private IPLIST_ARRAY m_ServerIpConfig;

        public bool Load()
        {
            m_ServerIpConfig = LocalConfigs.LoadPbConfig<IPLIST_ARRAY>("iplist");
            return true;
        }

        /// <summary>
        /// Finds the server entry whose ServerId equals id; null when the table is not loaded or
        /// has no such server.
        /// </summary>
        public IPLIST GetData(int id)
        {
            if (m_ServerIpConfig == null)
                return null;

            foreach (IPLIST Item in m_ServerIpConfig.items)
            {
                if (Item.ServerId == id)
                    return Item;
            }

            return null;
        }
    }

    /*
     * 关卡基础掉落数据配置
     */

    public class StageBaseConfig
    {
        private STAGEBASE_ARRAY m_StageBaseConfig;

        public bool Load()
        {
            m_StageBaseConfig = LocalConfigs.LoadPbConfig<STAGEBASE_ARRAY>("stagebase");
            return true;
        }

        /// <summary>
        /// Keyed on StageId, returning the first matching base-drop row or null.
        /// </summary>
        public STAGEBASE GetData(int id)
        {
            if (m_StageBaseConfig == null)
                return null;

            foreach (STAGEBASE Item in m_StageBaseConfig.items)
            {
                if (Item.StageId == id)
                    return Item;
            }

            return null;
        }
    }

    /*
 * 关卡货币道具掉落数据配置
 */

    public class StageAddConfig
    {
        /// <summary>
        /// GameConfig holds no instance of this loader, so its table is loaded only where other
        /// code creates one and calls Load.
        /// </summary>
        private STAGEADD_ARRAY m_StageAddConfig;

        public bool Load()
        {
            m_StageAddConfig = LocalConfigs.LoadPbConfig<STAGEADD_ARRAY>("stageadd");
            return true;
        }

        /// <summary>
        /// Matches the Id field, unlike StageBaseConfig, which matches StageId.
        /// </summary>
        public STAGEADD GetData(int id)
        {
            if (m_StageAddConfig == null)
                return null;

            foreach (STAGEADD Item in m_StageAddConfig.items)
            {
                if (Item.Id == id)
                    return Item;
            }

            return null;
        }
    }
}
