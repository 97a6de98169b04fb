/*
 * Evaluation strategy with no members of its own beyond EvaluationStrategy.
 */
using UnityEngine;

public class MultipleSelection : EvaluationStrategy
{
}
