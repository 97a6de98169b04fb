/// <summary>
/// How an answer is graded. The default is the controller's own check of the selected button.
/// </summary>
public interface EvaluationStrategy
{
    bool evaluate(EvaluationController evalController, EvaluationView evalView)
    {
        return evalController.evaluateAnswer(evalView.getIndexSelectedButton());
    }
}
