using UnityEngine;

/// <summary>
/// A pet in the nest's carousel: grown when it is the centred one.
/// </summary>
public class PetChooseItem : MonoBehaviour
{
    public void MoveToCenter()
    {
        transform.localScale = new Vector3(1, 1, 1);
    }

    public void MoveOutCenter()
    {
        transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
    }
}
