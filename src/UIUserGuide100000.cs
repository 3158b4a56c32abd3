using UnityEngine;

/// <summary>
/// Guide with no behaviour beyond BaseUIUserGuide.
/// </summary>
public class UIUserGuide100000 : BaseUIUserGuide
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
