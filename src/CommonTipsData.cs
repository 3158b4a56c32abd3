/// <summary>
/// Title and text of a tips dialog.
/// </summary>
public class CommonTipsData
{
    public string title { get; set; }
    public string content { get; set; }

    public CommonTipsData()
    {
    }

    public CommonTipsData(string title, string content)
    {
        this.title = title;
        this.content = content;
    }
}
