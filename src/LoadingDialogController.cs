using UnityEngine;

/// <summary>
/// The shared loading dialog, shown while a request waits for the server.
/// </summary>
public class LoadingDialogController : MonoBehaviour
{
    public UILabel LoadingLabel;

    public string LoadingText
    {
        set { LoadingLabel.text = value; }
    }
}
