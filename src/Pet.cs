using System;
using System.Collections.Generic;
using deploy;
using zoo;

/// <summary>
/// A pet the player owns (or can unlock): its level, experience and star level; what the pet and star
/// tables say about it is looked up by id.
/// </summary>
[Serializable]
public class Pet
{
    public static int DEFAULT_FREE_PET = 1;

    public int PetId { get; private set; }
    public int CurrentExperence { get; set; }
    public int CurrentLevel { get; set; }
    public int TotalExp { get; set; }
    public int StarLevel { get; set; }

    public Pet(int petId, int currentExperence)
    {
        PetId = petId;
        CurrentExperence = currentExperence;
        CurrentLevel = 1;
        PET config = GameConfig.Instance.GetPetConfig.GetPetData(petId);
        StarLevel = config != null && config.StartStarLevel > 0 ? config.StartStarLevel : 1;
    }

    public static Pet CreateDefaultFreePet()
    {
        return new Pet(DEFAULT_FREE_PET, 0);
    }

    public static Pet ParseFromDeployPet(PET config)
    {
        return new Pet(config.PetId, 0);
    }

    /// <summary>
    /// The player's fighting pet, or the first pet of the list when none is set; null without pets.
    /// </summary>
    public static Pet GetCurrentPet()
    {
        List<Pet> pets = zooGame.Instance.CurrentPlayer.PetList;
        if (ZooUtils.IsListEmpty(pets))
        {
            return null;
        }
        int currentId = zooGame.Instance.CurrentPlayer.CurrentPetId;
        return pets.Find(p => p.PetId == currentId) ?? pets[0];
    }

    public string GetPetName()
    {
        PET config = GameConfig.Instance.GetPetConfig.GetPetData(PetId);
        return config == null ? string.Empty : config.Name;
    }

    public bool IsActived()
    {
        return zooGame.Instance.CurrentPlayer.PetList.Exists(p => p.PetId == PetId);
    }

    public int GetUnlockDiamondNumber()
    {
        PET config = GameConfig.Instance.GetPetConfig.GetPetData(PetId);
        return config == null ? 0 : config.UnlockDiamond;
    }

    /// <summary>
    /// Chips of this pet the player holds; a pet's chip has the pet's id.
    /// </summary>
    public int GetPetChipNumber()
    {
        PetChip chip = zooGame.Instance.CurrentPlayer.PetChipList.Find(c => c.ChipId == PetId && !c.IsExperienceCard());
        return chip == null ? 0 : chip.ChipNum;
    }

    /// <summary>
    /// Chips the next star level needs; at the top star, those of the current one.
    /// </summary>
    public int GetUpgradeStarTotlaChipNumber()
    {
        STAR star = GameConfig.Instance.StarConfig.GetEachStarConfig(PetId, StarLevel + 1) ?? GetStar();
        return star == null ? 0 : star.NeedChipNum;
    }

    public int GetCurrentAttack()
    {
        STAR star = GetStar();
        return star == null ? 0 : star.BaseHurt + (CurrentLevel - 1) * star.LevelAddHurt;
    }

    public string GetAttackAddition()
    {
        STAR star = GetStar();
        return star == null ? "0" : star.LevelAddHurt.ToString();
    }

    public string GetScoreAdditionPercent()
    {
        STAR star = GetStar();
        PETLEVEL level = GameConfig.Instance.PetLevelDataConfig.GetLevelData(CurrentLevel);
        return ((star == null ? 0 : star.BaseScoreAddition) + (level == null ? 0 : level.ScoreAddition)).ToString();
    }

    public string GetMoneyAdditionPercent(int currentLevel)
    {
        STAR star = GetStar();
        PETLEVEL level = GameConfig.Instance.PetLevelDataConfig.GetLevelData(currentLevel);
        return ((star == null ? 0 : star.BaseGoldAddition) + (level == null ? 0 : level.GoldAddition)).ToString();
    }

    private STAR GetStar()
    {
        return GameConfig.Instance.StarConfig.GetEachStarConfig(PetId, StarLevel);
    }
}
