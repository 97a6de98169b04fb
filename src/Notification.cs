/// <summary>
/// One notification on screen: its text, its type and the seconds it has left.
/// </summary>
public class Notification
{
    private string _text;
    private NotificationType _type;
    private int _timer;

    public Notification(string text, NotificationType type, int duration)
    {
        _text = text;
        _type = type;
        _timer = duration;
    }

    public string Text
    {
        get { return _text; }
        set { _text = value; }
    }

    public NotificationType Type
    {
        get { return _type; }
        set { _type = value; }
    }

    public int Timer
    {
        get { return _timer; }
        set { _timer = value; }
    }
}
