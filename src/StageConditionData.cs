/// <summary>
/// Mutable holder for a stage's targets: a step count, three score thresholds, counts per target
/// kind and an Animal flag. ChessCounts starts as six zeroed slots.
/// </summary>
public class StageConditionData
{

    public int Step
    {
        get;
        set;
    }

    public int Score1
    {
        get;
        set;
    }

    public int Score2
    {
        get;
        set;
    }

    public int Score3
    {
        get;
        set;
    }

    public int Monster
    {
        get;
        set;
    }

    public int Ice
    {
        get;
        set;
    }

    public int Box
    {
        get;
        set;
    }

    public int Collect
    {
        get;
        set;
    }

    public bool Animal
    {
        get;
        set;
    }

    public int Toy
    {
        get;
        set;
    }


    public int[] ChessCounts = new int[6];

}
