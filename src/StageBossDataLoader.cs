/*
 * Caches stage boss configs by id once Init loads them, and answers life and style lookups from
 * that cache. Unknown ids get fallback values.
 */
using System.Collections.Generic;
using zoo;

public class StageBossDataLoader{

    private const string CONFIG_NAME = "StageModeBoss";

    private readonly Dictionary<int,StageModeBoss> mBossConfigs = new Dictionary<int, StageModeBoss>();

    private StageBossDataLoader(){
        
    }
    private static readonly StageBossDataLoader instance = new StageBossDataLoader();

    public static StageBossDataLoader GetInstance(){
        return instance;
    }

    public void Init(){
        // Each loaded record is stored under its iID. Dictionary.Add throws on a duplicate id,
        // including when Init is called a second time.
        LocalConfigs.LoadConfig<StageModeBoss> (CONFIG_NAME,delegate(object value) {
            StageModeBoss bossConfig = (StageModeBoss)value;
            mBossConfigs.Add(bossConfig.iID, bossConfig);
        });

    }

    public int GetBossTotalLife(int id){
        if (mBossConfigs.ContainsKey (id)) {
            return mBossConfigs[id].iLife;
        }
        // Unknown ids, or any lookup before Init fills the cache, return 0 life.
        return 0;
    }

    public string GetBossStyleId(int bossId){
        if (mBossConfigs.ContainsKey (bossId)) {
            return ZooUtils.BytesToString(mBossConfigs[bossId].szStyleId);
        }
        // Unknown boss ids fall back to style "1". Known ids decode their stored byte field to a
        // string.
        return "1";
    }

}
