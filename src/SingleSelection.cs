/// <summary>
/// Checks the answer index selected in the view against the current question; -1 returns false
/// without reading the answers, and a correct answer raises the controller's correct count.
/// </summary>
public class SingleSelection : EvaluationStrategy
{
    public bool evaluate(EvaluationController evalController, EvaluationView evalView)
    {
        Question q = evalController.ListQuestions[evalController.CurrentQuestionIndex];

        int ans = evalView.getIndexSelectedButton();

        if (ans != -1 && q.ListAnswers[ans].IsCorrect)
        {
            evalController.CantCorrectAnswers++;
            return true;
        }
        else
        {
            return false;
        }
    }
}
