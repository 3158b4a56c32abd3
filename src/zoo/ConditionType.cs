namespace zoo
{
    /// <summary>
    /// Which layer a pass condition changed on: the static board, the moving pieces or the collected
    /// animals.
    /// </summary>
    public enum ConditionType
    {
        CT_BOARD = 0,
        CT_MOVING = 1,
        CT_COLLECTANIM = 2
    }
}
