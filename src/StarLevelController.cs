using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of stars: the first StarLevel of them shown.
/// </summary>
public class StarLevelController : MonoBehaviour
{
    public List<GameObject> Stars = new List<GameObject>();

    public int StarLevel
    {
        set
        {
            for (int i = 0; i < Stars.Count; i++)
            {
                Stars[i].SetActive(i < value);
            }
        }
    }
}
