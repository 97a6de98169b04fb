/// <summary>
/// The names are the label keys of the feedback text.
/// </summary>
public enum AnswerType
{
    CorrectAnswer,
    IncorrectAnswer
}
