/*
 * Describes how a stage ended, for the result dialog. The constructor used decides the case: one
 * takes a star rating for a pass, the other takes the unmet pass conditions for a failure. For a
 * failure, GetFailedStringResult builds the text by joining one message per condition. The score
 * and step messages quote numbers taken from a Compute.
 */
using System.Collections.Generic;
using zoo;

public class GameResultData
{

    /// <summary>
    /// Set only by the constructors.
    /// </summary>
    public bool IsStagePassed = false;


    //在游戏结束的时候就已经确定了星级，后面会用到
    public StageData.ScoreStar ScoreStar;


    /// <summary>
    /// 分数
    /// </summary>
    public int score;

    /**
     * 没通过关的信息
     */
    public List<PassInfo> FailedPassInfoList = new List<PassInfo>();

    /// <summary>
    /// Pass case; FailedPassInfoList keeps its empty default.
    /// </summary>
    public GameResultData(int score, StageData.ScoreStar scoreStar)
    {
        IsStagePassed = true;
        this.score = score;
        ScoreStar = scoreStar;
    }

    /// <summary>
    /// Failure case; ScoreStar stays at the enum's default. The list is stored as given and may be
    /// null.
    /// </summary>
    public GameResultData(int score, List<PassInfo> failedPassInfoList)
    {
        IsStagePassed = false;
        this.score = score;
        FailedPassInfoList = failedPassInfoList;
    }


    public bool IsFailedPassListEmpty()
    {
        // A null list and an empty list are treated the same.
        return FailedPassInfoList == null || FailedPassInfoList.Count <= 0;
    }

    /**
     * 根据失败结果得到结果的字符串
     */
    public string GetFailedStringResult(Compute compute)
    {
        string failedStr = string.Empty;

        if (IsFailedPassListEmpty())
        {
            return failedStr;
        }

        // Only the first animal condition produces a line. For example, Animal, Ice, Animal gives
        // two lines: the animal message and then the ice message.
        bool gotAnimalStrResult = false;
        foreach (PassInfo failedInfo in FailedPassInfoList)
        {
            if (gotAnimalStrResult && failedInfo.type == StagePassType.SPT_Animal)
            {
                //动物只取一个
                continue;
            }

            // Every entry that reaches here adds a newline, so a type with no case below still
            // adds an empty line.
            failedStr += GetFailedStringByType(compute, failedInfo);
            failedStr += "\n";

            if (failedInfo.type == StagePassType.SPT_Animal)
            {
                gotAnimalStrResult = true;
            }
        }

        return failedStr;
    }

    /**
     * 根据PassType得到对应的字符串值
     */
    string GetFailedStringByType(Compute compute, PassInfo passInfo)
    {
        if (passInfo == null)
        {
            return string.Empty;
        }

        string strResult = string.Empty;
        switch (passInfo.type)
        {
            case StagePassType.SPT_Score:
                // Only the score and step messages use compute, so those two cases need it to be
                // non-null.
                strResult = string.Format("分数没达到一星分数{0}分", compute.GetPassScore());
                break;
            case StagePassType.SPT_Step:
                strResult = string.Format("没有完成{0}次消除...", compute.GetTotalStep());
                break;
            case StagePassType.SPT_Ice:
                strResult = "还有冰块没有消除";
                break;
            case StagePassType.SPT_Collect:
                strResult = "还有气球没有收集";
                break;
            case StagePassType.SPT_Box:
                strResult = "还有没打破的草垛";
                break;
            case StagePassType.SPT_Monster:
                strResult = "小伙伴满意度没有达到100%哦";
                break;
            case StagePassType.SPT_Animal:
                strResult = "没有消除一定数量的动物";
                break;
            case StagePassType.SPT_Toy:
                strResult = "没有找到所有玩偶";
                break;
        }
        return strResult;
    }
}
