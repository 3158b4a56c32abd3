using UnityEngine;

/// <summary>
/// The picture of an experience card, by the card's chip id.
/// </summary>
public class ExperienceCard : MonoBehaviour
{
    public UISprite CardSprite;

    public int ExperienceCardId
    {
        set { CardSprite.spriteName = "expcard" + value; }
    }
}
