/// <summary>
/// The coins a stage gives for each star, and the score with the fighting pet's bonuses added.
/// </summary>
public class GoldComputer
{
    private const int GOLD_PER_STAR = 50;
    private const int GOLD_PER_STAGE = 5;

    /// <summary>
    /// Coins for reaching the given star in the stage, raised by the pet's coin bonus (percent).
    /// </summary>
    public int GetGold(int stage, StageData.ScoreStar star)
    {
        if (star == StageData.ScoreStar.ZERO_STAR)
        {
            return 0;
        }
        // A side stage pays as its main stage, e.g. 21001 as 21.
        if (stage > 1000)
            stage /= 1000;
        int gold = GOLD_PER_STAR + stage * GOLD_PER_STAGE;
        Pet pet = Pet.GetCurrentPet();
        return pet == null ? gold : gold * (100 + int.Parse(pet.GetMoneyAdditionPercent(pet.CurrentLevel))) / 100;
    }

    /// <summary>
    /// The score raised by the pet's score bonus (percent).
    /// </summary>
    public int GetPetScoreAdd(int score)
    {
        Pet pet = Pet.GetCurrentPet();
        return pet == null ? score : score * (100 + int.Parse(pet.GetScoreAdditionPercent())) / 100;
    }
}
