/// <summary>
/// What a stage button on the map shows: its stage (or chapter and side stage), whether it is lit
/// and enabled, and its stars.
/// </summary>
public class StageItemData
{
    public int mStageNumber { get; private set; }
    public int mBranchStageId { get; private set; }
    public bool mIsLighted { get; private set; }
    public bool mIsEnabled { get; private set; }
    public StageData.ScoreStar mScoreStar { get; private set; }

    public StageItemData(int stageNumber, bool isLighted, bool isEnabled, StageData.ScoreStar scoreStar)
        : this(stageNumber, 0, isLighted, isEnabled, scoreStar)
    {
    }

    public StageItemData(int stageNumber, int branchStageId, bool isLighted, bool isEnabled, StageData.ScoreStar scoreStar)
    {
        mStageNumber = stageNumber;
        mBranchStageId = branchStageId;
        mIsLighted = isLighted;
        mIsEnabled = isEnabled;
        mScoreStar = scoreStar;
    }
}
