/// <summary>
/// How a question is shown: text alone, or text with a picture.
/// </summary>
public enum ResourceType
{
    Text,
    GraphicText
}
