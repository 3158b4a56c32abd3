/*
 * Six board guides, each raising the same cells as the matching stage of GameUserGuide: 001, 002,
 * 003, 004, 006 and 008 repeat stages 1, 2, 3, 4, 6 and 8. They pass two true cells followed by
 * the false cells, with no guide text or tool steps.
 */
using UnityEngine;
using zoo;

public class UserGuide001 : BaseUserGuide
{
    protected override void InitChessList()
    {
        UpLayer(3, 4, true);
        UpLayer(4, 4, true);

        UpLayer(4, 5, false);
        UpLayer(4, 6, false);
    }
}

public class UserGuide002 : BaseUserGuide
{
    protected override void InitChessList()
    {
        UpLayer(4, 4, true);
        UpLayer(5, 4, true);

        UpLayer(5, 3, false);
        UpLayer(5, 2, false);
        UpLayer(5, 5, false);
    }
}

public class UserGuide003 : BaseUserGuide
{
    protected override void InitChessList()
    {
        UpLayer(3, 4, true);
        UpLayer(4, 4, true);

        UpLayer(4, 3, false);
        UpLayer(4, 2, false);
        UpLayer(4, 5, false);
        UpLayer(4, 6, false);
    }
}

public class UserGuide004 : BaseUserGuide
{
    protected override void InitChessList()
    {
		// The false cells extend from (3,4) in two directions: along the first index and along the
		// second.
		UpLayer(2, 4, true);
		UpLayer(3, 4, true);

		UpLayer(4, 4, false);
		UpLayer(5, 4, false);
		UpLayer(3, 5, false);
		UpLayer(3, 6, false);
    }
}

public class UserGuide006 : BaseUserGuide
{
    protected override void InitChessList()
    {
        UpLayer(3, 3, true);
        UpLayer(3, 4, true);
    }
}

public class UserGuide008 : BaseUserGuide
{
    protected override void InitChessList()
    {
        UpLayer(1, 6, true);
        UpLayer(1, 7, true);
    }
}
