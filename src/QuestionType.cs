/// <summary>
/// Two kinds of question: true/false, or selection among choices.
/// </summary>
public enum QuestionType
{
    TrueFalse,
    Selection
}
