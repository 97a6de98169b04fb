/*
 * Holds one quiz question: its text, optional resource name and resource type, explanation,
 * question type and answer list, all set through properties. getCorrectAnswer scans the answers
 * from the start and returns the first one marked correct.
 */
using System.Collections.Generic;

public class Question {

    #region Attributes

    private int _idQuestion;
    private string _text;
    private string _resourceName;
    private ResourceType _resourceType;
    private string _explanation;

	private QuestionType _questionType;

	private List<Answer> _listAnswers;
    #endregion

    #region Getters & Setters

    public int IdQuestion {
        get {
            return _idQuestion;
        }

        set {
            _idQuestion = value;
        }
    }

    public string Text {
        get {
            return _text;
        }

        set {
            _text = value;
        }
    }

    public string ResourceName {
        get {
            return _resourceName;
        }

        set {
            _resourceName = value;
        }
    }

    public ResourceType ResourceType {
        get {
            return _resourceType;
        }

        set {
            _resourceType = value;
        }
    }

    public string Explanation {
        get {
            return _explanation;
        }

        set {
            _explanation = value;
        }
    }

    public List<Answer> ListAnswers {
        get {
            return _listAnswers;
        }

        set {
            _listAnswers = value;
        }
    }

    public QuestionType QuestionType {
        get
        {
            return _questionType;
        }

        set
        {
            _questionType = value;
        }
    }

    #endregion

    /// <summary>
    /// Requires at least one correct answer: with none, index runs past the end and the indexer
    /// throws ArgumentOutOfRangeException, as it does on an empty list. Example: answers [wrong,
    /// correct, correct] return the second.
    /// </summary>
    public Answer getCorrectAnswer() {
        int index = 0;
        Answer answer = _listAnswers[index];
        while (!answer.IsCorrect) {
            index++;
            answer = _listAnswers[index];
        }

        return answer;
    }
}
