using UnityEngine;

/// <summary>
/// Base of the menu guides made as their own components.
/// </summary>
public class BaseUIUserGuide : MonoBehaviour
{
}
