namespace cspb
{
    /// <summary>
    /// Kinds of goods in the random goods table's ElementType; kept as ints because that column is
    /// an int.
    /// </summary>
    public static class ElementType
    {
        public const int rItem = 1;
        public const int rPet = 2;
        public const int rChip = 3;
        public const int rDiamond = 6;
        public const int rGold = 7;
        public const int rFlower = 8;
    }
}
