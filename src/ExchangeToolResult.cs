/*
 * Unity component with a ToolResultList property and empty Start and Update methods.
 */
using UnityEngine;
using System.Collections.Generic;


public class ExchangeToolResult : MonoBehaviour
{
    public List<int> ToolResultList
    {
        get { return null; }
        set { }
    }
    void Start()
    {
    }

    void Update()
    {

    }
}
