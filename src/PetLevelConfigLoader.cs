/*
 * Keeps the pet level table in one instance created when the class loads. Init asks LocalConfigs
 * to load the PetLevelConfig rows and stores each row under its iLevel.
 */
using zoo;
using System.Collections.Generic;

/// <summary>
/// Holds the pet level table, one row per level.
/// </summary>
public class PetLevelConfigLoader
{
    private const string CONFIG_NAME = "PetLevelConfig";
    private readonly Dictionary<int, PetLevelConfig> mPetLevelConfigs = new Dictionary<int, PetLevelConfig>();

    private PetLevelConfigLoader() {}
    private static readonly PetLevelConfigLoader instance = new PetLevelConfigLoader();
    public static PetLevelConfigLoader GetInstance()
    {
        return instance;
    }

    public void Init()
    {
        LocalConfigs.LoadConfig<PetLevelConfig>(CONFIG_NAME, delegate (object value)
            {
                PetLevelConfig config = (PetLevelConfig)value;
                // This is an indexer assignment, not Add, so a later row with the same iLevel
                // replaces the earlier one instead of throwing.
                mPetLevelConfigs[config.iLevel] = config;
            }
        );
    }
}
