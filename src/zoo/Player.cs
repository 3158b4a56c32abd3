/*
 * Keeps one player's saved state: currencies and keys in IntCrypto values, key pools, pack items,
 * passed stages, unlocked big stages, pets, pet chips and guide progress. Most setters and
 * mutating methods call SaveCurrentPlayer, which serializes the whole object with BinaryFormatter,
 * Base64-encodes it, encrypts it with ZooUtils.EncryptDES under a key kept in PlayerPrefs, and
 * writes it to a file and to a PlayerPrefs backup. Init loads the file, falls back to the backup,
 * and builds a new player only when both fail. Server updates arrive as cspb lists applied with
 * add, floored deduct or set-total rules.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using UnityEngine;
using static zooConst;
using Debug = UnityEngine.Debug;

/// <summary>
/// Lookups over a pack list; each returns the first matching entry or null.
/// </summary>
public static class PlayerExtensions
{
    /// <summary>
    /// Matches only Item entries, so other pack types with the same subtype value are ignored.
    /// </summary>
    public static PackItem FindToolItem(this List<PackItem> packItemList, zoo.ChessToolType toolType)
    {
        foreach (var packItem in packItemList)
        {
            if (packItem.PackItemType == PackItemType.Item && packItem.PackItemSubType == toolType)
            {
                return packItem;
            }
        }
        return null;
    }

    public static PackItem FindBear(this List<PackItem> packItemList)
    {
        foreach (var packItem in packItemList)
        {
            if (packItem.PackItemType == PackItemType.BearPaw)
            {
                return packItem;
            }
        }
        return null;
    }
}


namespace zoo
{
    /// <summary>
    /// BinaryFormatter writes every instance field not marked NonSerialized, private ones included,
    /// and on loading sets them directly without running the constructor or field initializers.
    /// </summary>
    [Serializable]
    public class Player
    {
        private long mUID;

        // 铜钥匙
        private List<int> m_CopperKeyPool;

        // 银钥匙
        private List<int> m_SilverKeyPool;

        // 金钥匙
        private List<int> m_GoldKeyPool;

        /// <summary>
        /// Not serialized, so it is 0 after every load even though SetRandItem saves.
        /// </summary>
        [NonSerialized] private int m_RandItemId;

        [NonSerialized] private static readonly string StoreFilePath = Application.persistentDataPath + "/player.byte";

        /// <summary>
        /// Not serialized; dailylogin creates a fresh one on its first read after a load.
        /// </summary>
        [NonSerialized] private DailyLogin m_DailyLogin;

        private int mPetId;

        /// <summary>
        /// Heart count at which IsHeartFull reports full; it is public and writable.
        /// </summary>
        public static int MAX_GIFT_HEART = 30;

        /// <summary>
        /// Starting values for a new player are 30 hearts, 50 diamonds and 2000 coins; they are
        /// read and written only through Value.
        /// </summary>
        private readonly IntCrypto mHeartNumber = new IntCrypto(30);

        private readonly IntCrypto mDiamondNumber = new IntCrypto(50);

        private readonly IntCrypto mCoinNumber = new IntCrypto(2000);

        private readonly IntCrypto m_CopperKey = new IntCrypto(0);

        private readonly IntCrypto m_SilverKey = new IntCrypto(0);

        private readonly IntCrypto m_GoldKey = new IntCrypto(0);


        /// <summary>
        /// Main stages count up from 1; StagePassed moves this or mCurrentBranchStage, which covers
        /// indices above 1000 and starts at 10001.
        /// </summary>
        private readonly IntCrypto mCurrentStage = new IntCrypto(1);

        private readonly IntCrypto mCurrentBranchStage = new IntCrypto(10001);

        private readonly IntCrypto mFruitLevel = new IntCrypto(1);

        private string mId_Server = string.Empty;

        /// <summary>
        /// Given a new Guid by Init when no saved player can be loaded.
        /// </summary>
        private string mId_Client = string.Empty;

        /// <summary>
        /// Seeded by the constructor with one zero-count entry per tool type; other types are
        /// appended as they first appear.
        /// </summary>
        private readonly List<PackItem> mPackItemList = new List<PackItem>();

        /// <summary>
        /// Best result per stage index; the presence of a key is what IsStagePass checks.
        /// </summary>
        private readonly Dictionary<int, StageData> mUserPassedStageData = new Dictionary<int, StageData>();

        private List<UserGuideStatus> mUserGuideList = new List<UserGuideStatus>();

        /// <summary>
        /// Stages opened with bear paws; IsStageLock treats any id listed here as open.
        /// </summary>
        private readonly List<int> mBigStageUnlockedList = new List<int>();

        private int mCurrentNpcId = 1;

        private List<Pet> mPetList = new List<Pet>();

        private readonly List<PetChip> m_PetChipList = new List<PetChip>();

        public DailyLogin dailylogin
        {
            get
            {
                if (m_DailyLogin == null)
                {
                    m_DailyLogin = new DailyLogin();
                }
                return m_DailyLogin;
            }
        }

        public string Id_Server
        {
            get { return mId_Server; }
            set
            {
                mId_Server = value;
                SaveCurrentPlayer();
            }
        }

        public string Id_Client
        {
            get { return mId_Client; }
            set
            {
                mId_Client = value;
                SaveCurrentPlayer();
            }
        }

        public long UID
        {
            get { return mUID; }
            // Saves only when the value actually changes, unlike the id setters, which save on
            // every set.
            set
            {
                if (mUID != value)
                {
                    mUID = value;
                    SaveCurrentPlayer();
                }
            }
        }

        public List<UserGuideStatus> UserGuideList
        {
            get { return mUserGuideList; }
        }

        public int CurrentPetId
        {
            get { return mPetId; }
            set
            {
                mPetId = value;
                SaveCurrentPlayer();
            }
        }

        public int CurrentNpcId
        {
            get { return mCurrentNpcId; }
            set
            {
                mCurrentNpcId = value;
                SaveCurrentPlayer();
            }
        }

        public List<PetChip> PetChipList
        {
            get { return m_PetChipList; }
        }

        /// <summary>
        /// A null or empty value clears the current list in place and returns without saving;
        /// anything else replaces the list and saves.
        /// </summary>
        public List<Pet> PetList
        {
            get { return mPetList; }
            set
            {
                if (value == null || value.Count <= 0)
                {
                    mPetList.Clear();
                    return;
                }
                mPetList = value;
                SaveCurrentPlayer();
            }
        }

        /// <summary>
        /// Works on zooGame.Instance.CurrentPlayer's pet list, not directly on mPetList, then saves
        /// this instance; the two are the same only when this object is the current player. A pet
        /// whose PetId is already listed is not added again.
        /// </summary>
        public void AddToPetList(Pet pet)
        {
            if (pet == null)
            {
                return;
            }
            var petList = zooGame.Instance.CurrentPlayer.PetList;
            var petAdded = IsPetContained(pet.PetId, petList);
            if (!petAdded)
            {
                zooGame.Instance.CurrentPlayer.PetList.Add(pet);
                SaveCurrentPlayer();
            }
        }

        private bool IsPetContained(int currentPetId, List<Pet> petList)
        {
            if (ZooUtils.IsListEmpty(petList))
            {
                return false;
            }

            foreach (var pet in petList)
            {
                if (currentPetId == pet.PetId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 体力值
        /// </summary>
        public int HeartNumber
        {
            get { return mHeartNumber.Value; }
            set
            {
                // Negative values are stored as 0, e.g. setting -5 stores 0; the same clamp
                // applies to diamonds, coins and the three key counts.
                mHeartNumber.Value = value >= 0 ? value : 0;
                SaveCurrentPlayer();
            }
        }

        /// <summary>
        /// 钻石
        /// </summary>
        public int DiamondNumber
        {
            get { return mDiamondNumber.Value; }
            set
            {
                mDiamondNumber.Value = value >= 0 ? value : 0;
                SaveCurrentPlayer();
            }
        }

        /// <summary>
        /// 金币
        /// </summary>
        public int CoinNumber
        {
            get { return mCoinNumber.Value; }
            set
            {
                mCoinNumber.Value = value >= 0 ? value : 0;
                SaveCurrentPlayer();
            }
        }

        public int GoldKey
        {
            get { return m_GoldKey.Value; }
            set
            {
                m_GoldKey.Value = value >= 0 ? value : 0;
                SaveCurrentPlayer();
            }
        }

        public List<int> GoldKeyPool
        {
            get { return m_GoldKeyPool; }
            set
            {
                m_GoldKeyPool = value;
                SaveCurrentPlayer();
            }
        }

        public List<int> SilverKeyPool
        {
            get { return m_SilverKeyPool; }
            set
            {
                m_SilverKeyPool = value;
                SaveCurrentPlayer();
            }
        }

        public int SilverKey
        {
            get { return m_SilverKey.Value; }
            set
            {
                m_SilverKey.Value = value >= 0 ? value : 0;
                SaveCurrentPlayer();
            }
        }

        public List<int> CopperKeyPool
        {
            get { return m_CopperKeyPool; }
            set
            {
                m_CopperKeyPool = value;
                SaveCurrentPlayer();
            }
        }

        public int CopperKey
        {
            get { return m_CopperKey.Value; }
            set
            {
                m_CopperKey.Value = value >= 0 ? value : 0;
                SaveCurrentPlayer();
            }
        }

        /// <summary>
        /// 包裹道具列表
        /// </summary>
        public List<PackItem> PackItemList
        {
            get
            {
                return mPackItemList;
            }
        }

        /// <summary>
        /// Stored without clamping, unlike the currency setters.
        /// </summary>
        public int FruitLevel
        {
            get { return mFruitLevel.Value; }
            set
            {
                mFruitLevel.Value = value;
                SaveCurrentPlayer();
            }
        }

        /// <summary>
        /// Read-only; only StagePassed changes it.
        /// </summary>
        public int CurrentBranchStage
        {
            get { return mCurrentBranchStage.Value; }
        }

        /// <summary>
        /// 当前关卡
        /// </summary>
        public int CurrentStage
        {
            // A stored value of 0 or below reads as 1. The setter does not save.
            get { return mCurrentStage.Value <= 0 ? 1 : mCurrentStage.Value; }
            set
            {
                mCurrentStage.Value = value;
            }
        }

        /// <summary>
        /// Adds one Item entry per ChessToolType value from 1 up to COUNT - 1, all with count 0, so
        /// FindToolItem finds every tool; value 0 is skipped. Loading a save does not run this, so
        /// a loaded player keeps only the entries it was saved with.
        /// </summary>
        public Player()
        {
            for (int i = 1; i < (int)ChessToolType.COUNT; i++)
            {
                mPackItemList.Add(new PackItem(PackItemType.Item, (ChessToolType) i, i, 0));
            }
        }

        /// <summary>
        /// 初始化 或 加载Player
        /// </summary>
        /// <returns></returns>
        public static Player Init()
        {
            // Saves in both branches, so the file and the PlayerPrefs backup are rewritten on
            // every call of Init.
            var player = LoadCurrentPlayer();
            if (player == null)
            {
                player = new Player();
                player.Id_Client = Guid.NewGuid().ToString();
            }
            player.SaveCurrentPlayer();
            return player;
        }

        /// <summary>
        /// 保存玩家信息
        /// </summary>
        public void SaveCurrentPlayer()
        {
            // Each call serializes the whole player. Any exception is logged and swallowed, so
            // callers never learn that a save failed.
            try
            {
                Stopwatch swatch = new Stopwatch();
                swatch.Start();
                using (MemoryStream ms = new MemoryStream())
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(ms, this);
                    // The Base64 text of the serialized bytes is what gets encrypted;
                    // DecryptPlayer undoes these steps in reverse order.
                    string jsontxt = Convert.ToBase64String(ms.ToArray());
                    string encryptedStr = ZooUtils.EncryptDES(jsontxt, GetKey());
                    ms.Close();
                    SaveToFile(encryptedStr);
                    swatch.Stop();
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        /// <summary>
        /// 加载玩家信息
        /// </summary>
        /// <returns></returns>
        private static Player LoadCurrentPlayer()
        {
            Stopwatch swatch = new Stopwatch();
            swatch.Start();
            // A missing or unreadable file gives an empty string here, which sends loading to the
            // PlayerPrefs backup.
            var encryptStr = LoadFromFile();
            if (string.IsNullOrEmpty(encryptStr))
            {
                return TryToRecover();
            }
            try
            {
                return DecryptPlayer(encryptStr);
            }
            catch (Exception e)
            {
                // A file that fails to decrypt or deserialize also falls back to the backup; null
                // comes back only when that fails too.
                Debug.LogError(e.Message);
                return TryToRecover();
            }
            finally
            {
                swatch.Stop();
            }
        }

        /// <summary>
        /// Throws on any failure in decryption, Base64 decoding or deserialization; both callers
        /// catch and log it.
        /// </summary>
        private static Player DecryptPlayer(string encryptStr)
        {
            var decryptJson = ZooUtils.DecryptDES(encryptStr, GetKey());
            var json = Convert.FromBase64String(decryptJson);
            BinaryFormatter bf = new BinaryFormatter();
            using (MemoryStream ms = new MemoryStream(json))
            {
                return (Player) bf.Deserialize(ms);
            }
        }

        private static Player TryToRecover()
        {
            // The backup holds the same encrypted string SaveToFile wrote to the file, under the
            // same key.
            if (!PlayerPrefs.HasKey(PlayerKey.GamePlayerBackup1))
            {
                return null;
            }
            var encryptStr = PlayerPrefs.GetString(PlayerKey.GamePlayerBackup1);
            try
            {
                return DecryptPlayer(encryptStr);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return null;
            }
        }

        private static string GetKey()
        {
            // The key is made once and kept in PlayerPrefs; if that entry is lost, a new key is
            // made while the file and backup stay encrypted under the old one.
            if (PlayerPrefs.HasKey(PlayerKey.EnKey))
            {
                return PlayerPrefs.GetString(PlayerKey.EnKey);
            }
            var randomBytes = new byte[4];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(randomBytes);
            }
            // Maps the random value into 10000..99998: e.g. 100000 % 89999 = 10001, giving key
            // 20001.
            int key = 10000 + (int) (BitConverter.ToUInt32(randomBytes, 0) % 89999);
            var keyStr = key.ToString();
            PlayerPrefs.SetString(PlayerKey.EnKey, keyStr);
            return keyStr;
        }

        private static void SaveToFile(string info)
        {
            StreamWriter sw = null;
            try
            {
                FileInfo t = new FileInfo(StoreFilePath);
                // CreateText replaces any existing file. The backup is written only after
                // WriteLine returns; an exception skips it and reaches SaveCurrentPlayer's catch.
                sw = t.CreateText();
                sw.WriteLine(info);
                PlayerPrefs.SetString(PlayerKey.GamePlayerBackup1, info);
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                }
            }
        }

        private static string LoadFromFile()
        {
            StreamReader sr = null;
            try
            {
                sr = File.OpenText(StoreFilePath);
                return sr.ReadToEnd();
            }
            catch (Exception)
            {
                // Any failure, including a missing file on first run, is reported as an empty
                // string.
                return string.Empty;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
            }
        }

        /// <summary>
        /// Keeps the new record when its score is at least the stored one, so a tie replaces the
        /// star too. Progress moves only when stageIndex is at or past mCurrentStage: e.g. with
        /// current stage 5, passing 5 sets it to 6 unless stage 6 is locked, in which case it stays
        /// 5 and JustPassedCurrentStageButLocked is set for UseBearToUnlock to resolve.
        /// </summary>
        public void StagePassed(int stageIndex, StageData.ScoreStar scoreStar, int score)
        {
            zooGame.Instance.JustPassedCurrentStageButLocked = false;
            var stageData = new StageData(stageIndex, score, scoreStar);
            if (mUserPassedStageData.ContainsKey(stageIndex))
            {
                if (mUserPassedStageData[stageIndex].currentStageScore <= score)
                {
                    mUserPassedStageData[stageIndex] = stageData;
                }
            }
            else
            {
                mUserPassedStageData.Add(stageIndex, stageData);
            }

            if (stageIndex >= mCurrentStage.Value)
            {
                var nxtStageIndex = stageIndex + 1;
                if (IsStageLock(nxtStageIndex))
                {
                    zooGame.Instance.JustPassedCurrentStage = false;
                    zooGame.Instance.JustPassedCurrentStageButLocked = true;
                }
                else
                {
                    zooGame.Instance.JustPassedCurrentStage = true;
                    // Indices above 1000 are branch stages: passing 10001 sets mCurrentBranchStage
                    // to 10002.
                    if (stageIndex > 1000)
                    {
                        mCurrentBranchStage.Value = nxtStageIndex;
                    }
                    else
                    {
                        mCurrentStage.Value = nxtStageIndex;
                    }
                }
            }
            SaveCurrentPlayer();
        }

        /// <summary>
        /// A tool with no pack entry counts as 0.
        /// </summary>
        public bool IsToolEnough(ChessToolType chessToolType, int useToolCount = 1)
        {
            return GetToolCount(chessToolType) >= useToolCount;
        }

        /// <summary>
        /// Returns false and changes nothing when the count is short; unlike AddTool it fires no
        /// GameToolCountUpdated event.
        /// </summary>
        public bool UseTool(ChessToolType chessToolType, int useToolCount = 1)
        {
            if (!IsToolEnough(chessToolType, useToolCount))
            {
                return false;
            }

            var count = GetToolCount(chessToolType);
            count -= useToolCount;
            SetUpdateToolCount(chessToolType, count);
            SaveCurrentPlayer();
            return true;
        }

        /// <summary>
        /// No clamp is applied to the new count. With no pack entry for the tool nothing is stored,
        /// yet the save and the event still happen.
        /// </summary>
        public void AddTool(ChessToolType chessToolType, int addToolCount = 0)
        {
            var count = GetToolCount(chessToolType);
            count += addToolCount;
            SetUpdateToolCount(chessToolType, count);
            SaveCurrentPlayer();
            zooGame.Instance.EventManager.GameToolCountUpdated.Fire(chessToolType);
        }

        public int GetToolCount(ChessToolType chessToolType)
        {
            var targetItem = mPackItemList.FindToolItem(chessToolType);
            return targetItem != null ? targetItem.PackItemNumber : 0;
        }

        /// <summary>
        /// Silently skips a tool with no pack entry.
        /// </summary>
        private void SetUpdateToolCount(ChessToolType chessToolType, int toolCount)
        {
            var targetItem = mPackItemList.FindToolItem(chessToolType);
            if (targetItem != null)
            {
                targetItem.PackItemNumber = toolCount;
            }
        }

        /// <summary>
        /// Overwrites whatever is stored, regardless of score, and does not move the current stage.
        /// </summary>
        public void AddPassedStageData(int level, StageData stageData)
        {
            mUserPassedStageData[level] = stageData;
            SaveCurrentPlayer();
        }

        public StageData GetPassedStageData(int level)
        {
            if (mUserPassedStageData != null && mUserPassedStageData.ContainsKey(level))
            {
                return mUserPassedStageData[level];
            }
            // Unknown levels yield StageData.Empty(), not null.
            return StageData.Empty();
        }

        public StageData.ScoreStar GetPassedLevelScoreStar(int level)
        {
            var passedStageData = GetPassedStageData(level);
            if (passedStageData.IsEmpty())
            {
                return StageData.ScoreStar.ZERO_STAR;
            }
            return passedStageData.scoreStar;
        }

        public bool IsHeartFull()
        {
            return HeartNumber >= MAX_GIFT_HEART;
        }

        /// <summary>
        /// Add adds; Deduct subtracts but stops at 0, e.g. 10 deduct 4 gives 6 and 10 deduct 15
        /// gives 0; Total replaces the value. Any other change type returns oldValue unchanged.
        /// </summary>
        private int ChangeAttrValue(cspb.ChangeType changetype, int deltaNum, int oldValue)
        {
            int resultValue = oldValue;
            if (changetype == cspb.ChangeType.Add)
            {
                resultValue += deltaNum;
            }
            else if (changetype == cspb.ChangeType.Deduct)
            {
                if (resultValue >= deltaNum)
                {
                    resultValue -= deltaNum;
                }
                else
                {
                    resultValue = 0;
                }
            }
            else if (changetype == cspb.ChangeType.Total)
            {
                resultValue = deltaNum;
            }

            return resultValue;
        }

        private void ChangeItemList(cspb.ChangeType changetype, List<cspb.AttrItem> itemlist)
        {
            foreach (cspb.AttrItem tempitem in itemlist)
            {
                ChangeAttrItem(changetype, tempitem);
            }
        }

        /// <summary>
        /// Compares item_id with each entry's subtype cast to int and changes the first match only;
        /// an id with no entry is dropped, not added.
        /// </summary>
        private void ChangeAttrItem(cspb.ChangeType changetype, cspb.AttrItem attritem)
        {
            foreach (var packitem in mPackItemList)
            {
                if ((int) packitem.PackItemSubType == attritem.item_id)
                {
                    packitem.PackItemNumber = ChangeAttrValue(changetype, attritem.item_num, packitem.PackItemNumber);
                    break;
                }
            }
        }

        //** 属性变化******

        public void RefreshPlayerAttr(List<cspb.AttrInfo> attrlist)
        {
            // Currency and key changes go through the property setters, which clamp and save each
            // time; item changes are saved only by the final SaveCurrentPlayer. Attribute ids not
            // listed below are ignored.
            foreach (cspb.AttrInfo tempattr in attrlist)
            {
                cspb.AttrId attrId = (cspb.AttrId) tempattr.id;
                cspb.ChangeType changetype = (cspb.ChangeType) tempattr.change_type;
                if (attrId == cspb.AttrId.Diamond)
                {
                    DiamondNumber = ChangeAttrValue(changetype, tempattr.value.diamond, DiamondNumber);
                }
                else if (attrId == cspb.AttrId.Gold)
                {
                    CoinNumber = ChangeAttrValue(changetype, tempattr.value.gold, CoinNumber);
                }
                else if (attrId == cspb.AttrId.Flower)
                {
                    HeartNumber = ChangeAttrValue(changetype, tempattr.value.flower, HeartNumber);
                }
                else if (attrId == cspb.AttrId.Item)
                {
                    ChangeItemList(changetype, tempattr.value.item_list);
                }
                else if (attrId == cspb.AttrId.CopperKey)
                {
                    CopperKey = ChangeAttrValue(changetype, tempattr.value.copper_key, CopperKey);
                }
                else if (attrId == cspb.AttrId.SilverKey)
                {
                    SilverKey = ChangeAttrValue(changetype, tempattr.value.silver_key, SilverKey);
                }
                else if (attrId == cspb.AttrId.GoldKey)
                {
                    GoldKey = ChangeAttrValue(changetype, tempattr.value.gold_key, GoldKey);
                }
            }
            SaveCurrentPlayer();
        }

        /// <summary>
        /// Same add, floored deduct and total rules as ChangeAttrValue, applied to chip.ChipNum;
        /// does not save.
        /// </summary>
        public void PetChipOp(PetChip chip, cspb.ChipInfo info)
        {
            cspb.ChangeType changetype = (cspb.ChangeType) info.change_type;
            if (changetype == cspb.ChangeType.Add)
            {
                chip.ChipNum += info.chip_num;
            }
            else if (changetype == cspb.ChangeType.Deduct)
            {
                int deltanum = info.chip_num;
                if (chip.ChipNum >= deltanum)
                {
                    chip.ChipNum -= deltanum;
                }
                else
                {
                    chip.ChipNum = 0;
                }
            }
            else if (changetype == cspb.ChangeType.Total)
            {
                chip.ChipNum = info.chip_num;
            }
        }

        /// <summary>
        /// Applies info to the first chip with the same id and reports whether one existed.
        /// </summary>
        public bool PetChipListOp(cspb.ChipInfo info)
        {
            foreach (PetChip chip in m_PetChipList)
            {
                if (chip.ChipId == info.chip_id)
                {
                    PetChipOp(chip, info);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An unknown chip id is added with chip_num as its count whatever the change type, so a
        /// Deduct of 3 for a new id creates a chip holding 3. Nothing is saved here; the chips
        /// persist on the next SaveCurrentPlayer.
        /// </summary>
        public void RefreshPetChipList(List<cspb.ChipInfo> chipinfolist)
        {
            foreach (cspb.ChipInfo tempchipinfo in chipinfolist)
            {
                bool bfind = PetChipListOp(tempchipinfo);
                if (!bfind)
                {
                    PetChip chip = new PetChip();
                    chip.ChipId = tempchipinfo.chip_id;
                    chip.ChipType = tempchipinfo.chip_type;
                    chip.ChipNum = tempchipinfo.chip_num;
                    m_PetChipList.Add(chip);
                }
            }
        }

        /// <summary>
        /// Overwrites experience, level, total experience and star level of the first pet with the
        /// same id.
        /// </summary>
        public bool PetListOp(cspb.PetInfo petinfo)
        {
            foreach (Pet pet in mPetList)
            {
                if (pet.PetId == petinfo.pet_id)
                {
                    pet.CurrentExperence = petinfo.pet_cur_exp;
                    pet.CurrentLevel = petinfo.pet_level;
                    pet.TotalExp = petinfo.pet_total_exp;
                    pet.StarLevel = petinfo.pet_star_level;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unknown pet ids become new Pet entries with the same fields; one save follows the whole
        /// list.
        /// </summary>
        public void RefreshPetList(List<cspb.PetInfo> petlist)
        {
            foreach (cspb.PetInfo tempinfo in petlist)
            {
                bool bfind = PetListOp(tempinfo);
                if (!bfind)
                {
                    Pet pet = new Pet(tempinfo.pet_id, tempinfo.pet_cur_exp);
                    pet.CurrentLevel = tempinfo.pet_level;
                    pet.TotalExp = tempinfo.pet_total_exp;
                    pet.StarLevel = tempinfo.pet_star_level;
                    mPetList.Add(pet);
                }
            }

            SaveCurrentPlayer();
        }

        // 功能：设置抽蛋获得物id
        public void SetRandItem(int itemid)
        {
            m_RandItemId = itemid;
            SaveCurrentPlayer();
        }

        public int GetRandItemId()
        {
            return m_RandItemId;
        }

        /// <summary>
        /// Appends without merging or saving; a duplicate type means the by-type updates below
        /// reach only the first entry.
        /// </summary>
        public void AddToPack(PackItem packItem)
        {
            mPackItemList.Add(packItem);
        }

        /// <summary>
        /// Marks the guide entry for the stage finished, adding one if absent, and saves; a null
        /// list is recreated first.
        /// </summary>
        public void FinishUserGuide(int stage)
        {
            if (mUserGuideList == null)
            {
                mUserGuideList = new List<UserGuideStatus>();
            }

            foreach (var userGuideStatus in mUserGuideList)
            {
                if (userGuideStatus.Stage == stage)
                {
                    userGuideStatus.Finished = true;
                    SaveCurrentPlayer();
                    return;
                }
            }
            mUserGuideList.Add(new UserGuideStatus()
            {
                Stage = stage,
                Finished = true
            });
            SaveCurrentPlayer();
        }

        /// <summary>
        /// Same as FinishUserGuide without saving, so several calls can share one later
        /// SaveCurrentPlayer.
        /// </summary>
        public void FinishBatchUserGuide(int stage)
        {
            if (mUserGuideList == null)
            {
                mUserGuideList = new List<UserGuideStatus>();
            }

            foreach (var userGuideStatus in mUserGuideList)
            {
                if (userGuideStatus.Stage == stage)
                {
                    userGuideStatus.Finished = true;
                    return;
                }
            }

            mUserGuideList.Add(new UserGuideStatus()
            {
                Stage = stage,
                Finished = true
            });
        }

        public bool IsStagePass(int stageId)
        {
            return mUserPassedStageData.ContainsKey(stageId);
        }

        /// <summary>
        /// Matches on PackItemType alone and adds count to the first such entry; packItemId is used
        /// only when a new entry is created. For PackItemType.Item this hits the first Item entry
        /// in the list.
        /// </summary>
        public void AddOrUpdatePackItem(PackItemType packItemType, int count, int packItemId=0)
        {
            var updated = false;
            foreach (var pack in mPackItemList)
            {
                if (packItemType == pack.PackItemType)
                {
                    pack.PackItemNumber += count;
                    updated = true;
                    break;
                }
            }

            if (!updated)
            {
                mPackItemList.Add(new PackItem(packItemType, packItemId, count));
            }
            SaveCurrentPlayer();
        }

        /// <summary>
        /// Like AddOrUpdatePackItem but sets the count instead of adding to it.
        /// </summary>
        public void UpdatePackItem(PackItemType packItemType, int newCount, int packItemId=0)
        {
            var updated = false;
            foreach (var pack in mPackItemList)
            {
                if (packItemType == pack.PackItemType)
                {
                    pack.PackItemNumber = newCount;
                    updated = true;
                    break;
                }
            }

            if (!updated)
            {
                mPackItemList.Add(new PackItem(packItemType, packItemId, newCount));
            }
            SaveCurrentPlayer();
        }

        /// <summary>
        /// Gifts match on both type and id, so each gift id keeps its own entry.
        /// </summary>
        public void AddOrUpdateGift(int giftType, int count)
        {
            var updated = false;
            foreach (var pack in mPackItemList)
            {
                if (pack.PackItemType == PackItemType.Gift && pack.PackItemId == giftType)
                {
                    pack.PackItemNumber += count;
                    updated = true;
                    break;
                }
            }

            if (!updated)
            {
                mPackItemList.Add(new PackItem(PackItemType.Gift, giftType, count));
            }
            SaveCurrentPlayer();
        }

        /// <summary>
        /// Locked only when the stage has unlock data, that data asks for more than zero bear paws,
        /// and the stage is not yet in mBigStageUnlockedList.
        /// </summary>
        public bool IsStageLock(int stageId)
        {
            var unlockData = GameConfig.Instance.BigStageUnlock.GetData(stageId);
            if (unlockData == null)
            {
                return false;
            }

            if (unlockData.BearPaw <= 0)
            {
                return false;
            }

            if (mBigStageUnlockedList.Contains(stageId))
            {
                return false;
            }

            return true;
        }

        public int GetBearCount()
        {
            var bearItem = mPackItemList.FindBear();
            if (bearItem == null)
            {
                return 0;
            }
            return bearItem.PackItemNumber;
        }

        /// <summary>
        /// Fails with no change when there is no bear paw entry or fewer than count. On success it
        /// deducts count, records the stage once, raises mCurrentStage by one whatever stageId is,
        /// which moves past the stage StagePassed held back, and saves.
        /// </summary>
        public bool UseBearToUnlock(int stageId, int count)
        {
            var bearItem = mPackItemList.FindBear();
            if (bearItem == null)
            {
                return false;
            }

            if (bearItem.PackItemNumber < count)
            {
                return false;
            }

            bearItem.PackItemNumber -= count;
            if (!mBigStageUnlockedList.Contains(stageId))
            {
                mBigStageUnlockedList.Add(stageId);
            }
            mCurrentStage.Value++;
            SaveCurrentPlayer();
            return true;
        }

        /// <summary>
        /// Empties the unlock list without saving; the change persists on the next
        /// SaveCurrentPlayer.
        /// </summary>
        public void ClearUnlocks()
        {
            if (mBigStageUnlockedList != null)
            {
                mBigStageUnlockedList.Clear();
            }

        }
    }
}
