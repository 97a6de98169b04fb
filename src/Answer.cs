/// <summary>
/// Holds one answer option of a quiz question: its numeric id, whether it is the correct choice,
/// and its display text.
/// </summary>
public class Answer
{
    private int _idAnswer;
    private bool _isCorrect;
    private string _text;

    public int IdAnswer
    {
        get { return _idAnswer; }
        set { _idAnswer = value; }
    }

    public bool IsCorrect
    {
        get { return _isCorrect; }
        set { _isCorrect = value; }
    }

    public string Text
    {
        get { return _text; }
        set { _text = value; }
    }
}
