using System.Collections;
using UnityEngine;

/// <summary>
/// A tips dialog with no button: it shows its text for two seconds and hides itself.
/// </summary>
public class CommonTipsDialogWithoutButton : MonoBehaviour
{
    public UILabel TitleLabel;

    public UILabel ContentLabel;

    public CommonTipsData CommonTipsData
    {
        set
        {
            TitleLabel.text = value.title;
            ContentLabel.text = value.content;
            StartCoroutine(LaterHide());
        }
    }

    IEnumerator LaterHide()
    {
        yield return new WaitForSeconds(2f);
        gameObject.SetActive(false);
    }
}
