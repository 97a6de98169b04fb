using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class SceneBuilders
{
    /// <summary>The quiz: topic buttons, the question screen with its progress balls, the feedback
    /// and grade panels, the exit confirmation, the rate prompt, and the question and answer prefabs.</summary>
    static void Evaluation()
    {
        GameObject canvas = UI("Canvas", null, typeof(CanvasScaler));
        // A quiz run asks at most 5 questions.
        Set(canvas.AddComponent<EvaluationController>(), "questionsLimit", 5);
        var view = canvas.AddComponent<EvaluationView>();
        // Each sound is its own child of the canvas with its own AudioSource, so sounds do not cut
        // each other off.
        AudioSource Sound(string name) => Obj(name, canvas.transform, typeof(AudioSource)).GetComponent<AudioSource>();
        // Panels built with this start hidden; the view shows them in turn.
        GameObject Panel(string name)
        {
            GameObject panel = UI(name, canvas.transform);
            panel.SetActive(false);
            return panel;
        }

        GameObject filter = UI("FilterPanel", canvas.transform);
        Text(filter.transform, "Title", "QuizTopicTitle");
        // The argument is the topic: 1 and 2 pick a category and 3 takes all topics.
        Button(filter.transform, "Category1Button", "QuizCategory1", view, "startEvaluation", 1);
        Button(filter.transform, "Category2Button", "QuizCategory2", view, "startEvaluation", 2);
        Button(filter.transform, "AllTopicsButton", "QuizCategoryAll", view, "startEvaluation", 3);

        GameObject progress = UI("ProgressPanel", canvas.transform);
        GameObject eval = Panel("EvaluationPanel");
        GameObject questionParent = UI("QuestionPanel", eval.transform);
        GameObject answersParent = UI("AnswersPanel", eval.transform);
        Button(eval.transform, "CheckButton", "QuizCheck", view, "evaluateAnswer");
        // The exit button has no label.
        Button(eval.transform, "ExitButton", null, view, "exitQuizz");

        GameObject validation = Panel("ValidationPanel");
        Image answerIcon = Image(validation.transform, "AnswerIcon");
        Text(validation.transform, "CorrectIncorrectText", "");
        TextMeshProUGUI explanation = Text(validation.transform, "ExplanationText", "");
        Button(validation.transform, "ValidationPanelButton", "QuizContinue", view, "continueEval");

        GameObject grade = Panel("CalificationPanel");
        Text(grade.transform, "Title", "QuizGradeTitle");
        Image(grade.transform, "Icon");
        TextMeshProUGUI advice = Text(grade.transform, "AdviceText", "");
        Button(grade.transform, "MenuButton", "QuizMenu", view, "goToMainMenu");
        Button(grade.transform, "RetryButton", "QuizRetry", view, "goToEvaluation");

        var (confirm, confirmPanel) = FadingPanel("ConfirmationPanel", canvas.transform);
        Text(confirmPanel.transform, "Text", "QuizExitQuestion");
        Button(confirmPanel.transform, "YesButton", "Yes", view, "exitConfirmation");
        Button(confirmPanel.transform, "NoButton", "No", view, "cancelConfirmation");
        // Hidden only after its contents are built, so the view opens it when exit is tapped.
        confirm.SetActive(false);

        GameObject rate = RatePanel(canvas.transform).gameObject;

        // Only graphic questions get the image field. Text questions have no picture child.
        GameObject QuestionPrefab(string name, Type script, bool picture)
        {
            GameObject panel = UI(name, null, script);
            Set(panel.GetComponent(script), "questionText", Text(panel.transform, "QuestionText", "").gameObject);
            if (picture) Set(panel.GetComponent(script), "image", Image(panel.transform, "QuestionImage").gameObject);
            return Prefab(panel);
        }
        GameObject AnswersPrefab(string name, int count)
        {
            GameObject panel = UI(name, null);
            var buttons = new List<Button>();
            var texts = new List<TextMeshProUGUI>();
            // Answers are named from Answer1, in the order the lists hold them.
            for (int i = 1; i <= count; i++)
            {
                Button b = Button(panel.transform, "Answer" + i, "");
                Option option = b.gameObject.AddComponent<Option>();
                // The same yellow as elsewhere (1, 0.8, 0 is 255, 204, 0).
                option.selectedColor = new Color(1f, 0.8f, 0f);
                option.unselectedColor = Color.white;
                buttons.Add(b);
                // Includes inactive children, so the label is found even if the button's child is
                // hidden.
                texts.Add(b.GetComponentInChildren<TextMeshProUGUI>(true));
            }
            var answers = panel.AddComponent<AnswerPanel>();
            Set(answers, "_listButtons", buttons);
            Set(answers, "_listAnswerTexts", texts);
            return Prefab(panel);
        }

        Set(view, "_correctAnswer", Sound("CorrectSound"));
        Set(view, "_incorrectAnswer", Sound("IncorrectSound"));
        Set(view, "_badEvaluation", Sound("BadGradeSound"));
        Set(view, "_goodEvaluation", Sound("GoodGradeSound"));
        Set(view, "_ratePanel", rate);
        Set(view, "_icon", answerIcon);
        Set(view, "_correctIcon", Sprite("CorrectIcon"));
        Set(view, "_wrongIcon", Sprite("WrongIcon"));
        Set(view, "_excelentIcon", Sprite("ExcellentIcon"));
        Set(view, "_regularIcon", Sprite("RegularIcon"));
        Set(view, "_badIcon", Sprite("BadIcon"));
        Set(view, "_filterPanel", filter);
        Set(view, "_evaluationPanel", eval);
        Set(view, "_calificationPanel", grade);
        Set(view, "_confirmationPanel", confirm);
        Set(view, "_validationPanel", validation);
        Set(view, "_answerText", explanation);
        Set(view, "_progressPanel", progress);
        Set(view, "_prefabQuestionBall", Prefab(Image(null, "QuestionBall", Sprite("Ball")).gameObject));
        Set(view, "_answersPanel", answersParent);
        // True/false questions have two answers; selection questions have three.
        Set(view, "_trueFalseAnswersPanel", AnswersPrefab("TrueFalseAnswers", 2));
        Set(view, "_selectionAnswersPanel", AnswersPrefab("SelectionAnswers", 3));
        Set(view, "_questionPanel", questionParent);
        Set(view, "_textQuestionPanel", QuestionPrefab("TextQuestionPanel", typeof(TextQuestion), false));
        Set(view, "_graphicTextQuestionPanel", QuestionPrefab("GraphicTextQuestionPanel", typeof(GraphicTextQuestion), true));
        Set(view, "_adviceText", advice);
        Set(view, "_correctColor", new Color(0.2f, 0.8f, 0.2f));
        Set(view, "_wrongColor", new Color(0.9f, 0.2f, 0.2f));
        // The animated part is the inner panel of the fading confirmation, not its root.
        Set(view, "_panelAnim", confirmPanel);
    }
}
