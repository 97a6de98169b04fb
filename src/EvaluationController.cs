/*
 * Runs a quiz session over questions loaded from the game database. initEvaluation fetches
 * questions for a topic and resets the counters, then nextQuestion steps through them,
 * evaluateAnswer checks a chosen answer index against the current question and counts correct
 * ones, and continueEval tells whether another question remains. Questions handed out are flagged
 * as marked in the Questions table, and when too few rows come back the marks are cleared and the
 * list is topped up.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class EvaluationController : Controller {
    /// <summary>
    /// Number of questions requested per evaluation; it is sent as the LIMIT parameter and is also
    /// the threshold that triggers the top-up.
    /// </summary>
    public int questionsLimit;

    private int _currentQuestionIndex;
    private Question _currentQuestion;
    private List<Question> _listQuestions;
    private int _cantCorrectAnswers;
    private int _totalQuestions;
    private GameObject _currentOption;

    public void goToEvaluation()
    {
        changeScene(Scenes.Evaluation);
    }
    public int CurrentQuestionIndex { get => _currentQuestionIndex; set => _currentQuestionIndex = value; }
    public Question CurrentQuestion { get => _currentQuestion; set => _currentQuestion = value; }
    public int CantCorrectAnswers { get => _cantCorrectAnswers; set => _cantCorrectAnswers = value; }
    public GameObject CurrentOption { get => _currentOption; set => _currentOption = value; }
    public List<Question> ListQuestions { get => _listQuestions; set => _listQuestions = value; }

    public void initEvaluation(int topicType)
    {
        _listQuestions = getQuestions(topicType);
        _totalQuestions = 0;
        // Starts at -1 so the first nextQuestion call moves to index 0.
        _currentQuestionIndex = -1;
        _cantCorrectAnswers = 0;
    }

    public Question nextQuestion()
    {
        // Past the last question the list indexer throws; continueEval reports whether another
        // call is valid.
        CurrentQuestionIndex++;
        _currentQuestion = _listQuestions[CurrentQuestionIndex];
        return _currentQuestion;
    }

    public Question getCurrentQuestion() {
        return _listQuestions[CurrentQuestionIndex];
    }

    //ritoran  llista amb sentencies i respostes
    private List<Question> getQuestions(int topicType)
    {
        List<Question> listQuestions = new List<Question>();
        Parameter limit = new Parameter("LIMIT", questionsLimit.ToString());
        Parameter idLanguage = new Parameter("IDLANGUAGE", ((int)GameManager.Instance.UserSettings.Language).ToString());
        Parameter idCategory = new Parameter("IDCATEGORY", topicType.ToString());

        List<Parameter> parameters = new List<Parameter>();

        parameters.Add(limit);
        parameters.Add(idLanguage);

        List<object[]> list;

        // Topic 3 uses the Prof query without a category filter; every other topic adds IDCATEGORY
        // and uses the Skipper query.
        if (topicType == 3)
        {
            list = GameDBM.Instance.executeReadQuery("QueryQuestionsProf", parameters);
        }
        else {
            parameters.Add(idCategory);
            list = GameDBM.Instance.executeReadQuery("QueryQuestionsSkipper", parameters);
        }
        
        // Short result: clear all marks, mark the rows already fetched, then ask only for the
        // missing count, e.g. limit 10 with 7 rows gives a top-up LIMIT of 3.
        if (list.Count < questionsLimit)
        {
            GameDBM.Instance.executeModificationQuery("QueryUnmarkQuestions", null);
            markQuestions(list);
            limit = new Parameter("LIMIT", (questionsLimit - list.Count).ToString());
            // A fresh list is built so the category parameter is added again only for topics other
            // than 3.
            parameters = new List<Parameter>();
            parameters.Add(limit);
            idLanguage = new Parameter("IDLANGUAGE", ((int)GameManager.Instance.UserSettings.Language).ToString());
            parameters.Add(idLanguage);
            idCategory = new Parameter("IDCATEGORY", topicType.ToString());

            List<object[]> topUpRows;

            if (topicType == 3)
            {
                topUpRows = GameDBM.Instance.executeReadQuery("QueryQuestionsProf", parameters);
            }
            else
            {
                parameters.Add(idCategory);
                topUpRows = GameDBM.Instance.executeReadQuery("QueryQuestionsSkipper", parameters);
            }
                       
            list.AddRange(topUpRows);
        }

        foreach (object[] row in list)
        {
            Question q = new Question();
            // Row columns are id, resource type, resource name, question type, text and
            // explanation; the unboxing casts need the integer columns to arrive as boxed long
            // values.
            q.IdQuestion = (int)((long)row[0]);
            q.ResourceType = (ResourceType)(long)row[1];
            
            // The resource name is read only for GraphicText questions and stays unset otherwise.
            if(q.ResourceType == ResourceType.GraphicText)
            {
                q.ResourceName = row[2].ToString();
            }
            
            q.QuestionType = (QuestionType)((long)row[3]);
            q.Text = row[4].ToString();
            q.Explanation = row[5].ToString();
            q.ListAnswers = new List<Answer>();

            _totalQuestions++;

            // The parameter list is reused for the answer query.
            parameters.Clear();
            Parameter idQuestion = new Parameter("IDQUESTION", q.IdQuestion.ToString());
            parameters.Add(idQuestion);
            idLanguage = new Parameter("IDLANGUAGE", ((int)GameManager.Instance.UserSettings.Language).ToString());
            parameters.Add(idLanguage);
            List<object[]> answerRows;
            // Selection questions load their options from the selection query; any other type uses
            // the true/false query.
            if (q.QuestionType == QuestionType.Selection)
            {
                answerRows = GameDBM.Instance.executeReadQuery("QuerySelectionAnswers", parameters);
            }
            else {
                answerRows = GameDBM.Instance.executeReadQuery("QueryTrueFalseAnswers", parameters);
            }

            foreach (object[] answerRow in answerRows)
            {
                Answer ans = new Answer();
                ans.IdAnswer = (int)((long)answerRow[0]);
                // Answer rows hold id, a correctness flag where 1 means correct, and text.
                ans.IsCorrect = (long)answerRow[1] == 1;
                ans.Text = answerRow[2].ToString();
                q.ListAnswers.Add(ans);
            }
            listQuestions.Add(q);
        }
        // Every returned question is marked, including those the top-up above already marked.
        markQuestions(listQuestions);
        return listQuestions;
    }

    /// <summary>
    /// Joins the question ids with a comma and a space and flags them as marked, e.g. ids 4, 9 and
    /// 12 give IN (4, 9, 12).
    /// </summary>
    private void markQuestions(List<Question> list)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < list.Count; i++)
        {
            if ((list.Count - 1) == i)
            {
                sb.Append(list[i].IdQuestion.ToString());
            }
            else {
                sb.Append((list[i].IdQuestion.ToString()+", "));
            }
        }
        string q = "UPDATE Questions SET MARKED = 1 WHERE IDQUESTION IN ("+ sb.ToString() + ")";
        GameDBM.Instance.executeModificationQuery(q);
    }

    /// <summary>
    /// Same update as the overload above, taking each id from column 0 of the raw query rows.
    /// </summary>
    private void markQuestions(List<object[]> list)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < list.Count; i++)
        {
            if ((list.Count - 1) == i)
            {
                sb.Append(list[i][0].ToString());
            }
            else
            {
                sb.Append((list[i][0].ToString() + ", "));
            }
        }
        string q = "UPDATE Questions SET MARKED = 1 WHERE IDQUESTION IN (" + sb.ToString() + ")";
        GameDBM.Instance.executeModificationQuery(q);
    }

    /// <summary>
    /// ans is an index into the current question's answer list; only a correct choice raises the
    /// correct-answer count.
    /// </summary>
    public bool evaluateAnswer(int ans)
    {
        Question q = _listQuestions[CurrentQuestionIndex];
        if (q.ListAnswers[ans].IsCorrect)
        {
            _cantCorrectAnswers++;
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool continueEval()
    {
        // With 5 questions, index 3 returns true and index 4, the last, returns false.
        if (_currentQuestionIndex < (_listQuestions.Count -1))
        {
            return true;
        }
        else {
            return false;
        }
    }

}
