/*
 * Drives one quiz run on screen. startEvaluation prepares questions in the EvaluationController,
 * builds one progress ball per question and shows the first question; nextQuestion builds the
 * question and answer panels from prefabs. Clicking an option marks it selected, evaluateAnswer
 * asks the current strategy for the result and showValidationPanel colours the ball and plays
 * feedback. continueEval then loads the next question or, when the controller reports none remain,
 * finishEvaluation shows a grade from the correct-answer count. View and controller share progress
 * through CurrentQuestionIndex, CantCorrectAnswers and questionsLimit, and startEvaluation must
 * run before the answer methods because it creates the balls they index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EvaluationView : View {

	public delegate void AudioCallback();

	[SerializeField]
	private AudioSource _correctAnswer;
	[SerializeField]
	private AudioSource _incorrectAnswer;
	[SerializeField]
	private AudioSource _badEvaluation;
	[SerializeField]
	private AudioSource _goodEvaluation;


	[SerializeField]
	private GameObject _ratePanel;

    [SerializeField]
    private Image _icon;

	[SerializeField]
	private Sprite _correctIcon;

	[SerializeField]
	private Sprite _wrongIcon;

	[SerializeField]
	private Sprite _excelentIcon;

	[SerializeField]
	private Sprite _regularIcon;

	[SerializeField]
	private Sprite _badIcon;

	[SerializeField]
	private GameObject _filterPanel;

	[SerializeField]
	private GameObject _evaluationPanel;

	[SerializeField]
	private GameObject _calificationPanel;

	[SerializeField]
	private GameObject _confirmationPanel;

	[SerializeField]
	private GameObject _validationPanel;

	[SerializeField]
	private TextMeshProUGUI _answerText;

	[SerializeField]
	private GameObject _progressPanel;

	[SerializeField]
	private GameObject _prefabQuestionBall;

	private GameObject _currentAnswerPanel;

	private GameObject _currentQuestionPanel;

	[SerializeField]
	private GameObject _answersPanel;

	[SerializeField]
	private GameObject _trueFalseAnswersPanel;

	[SerializeField]
	private GameObject _selectionAnswersPanel;

	[SerializeField]
	private GameObject _questionPanel;

	[SerializeField]
	private GameObject _textQuestionPanel;

	[SerializeField]
	private GameObject _graphicTextQuestionPanel;

	[SerializeField]
	private TextMeshProUGUI _adviceText;

	[SerializeField]
	Color _correctColor;

	[SerializeField]
	Color _wrongColor;

	[SerializeField]
	private Animator _panelAnim;

	
	/// <summary>
	/// Set by nextQuestion from the question type; evaluateAnswer passes it the controller and this
	/// view to get the correct or incorrect result.
	/// </summary>
	private EvaluationStrategy _strategy;

	private string _originalWrongText;
	private string _originalCurrentQuestionText;
	private string _originalOutOfTimeText;

    /// <summary>
    /// True between startEvaluation and finishEvaluation; decides whether Escape asks for
    /// confirmation or leaves at once.
    /// </summary>
    private bool _evaluating;

    /// <summary>
    /// Ball of the question on screen, recoloured by showValidationPanel.
    /// </summary>
    private Image _currentQuestionBall;

    /// <summary>
    /// One ball per question in question order, so the controller's CurrentQuestionIndex selects
    /// the matching ball.
    /// </summary>
    private List<Image> _listQuestionBalls;

    private EvaluationController _evaluationController;

    #region Monobehaviour

    private SelectionStrategy _selectionStrategy;

	/// <summary>
	/// Every panel is activated before base.Start and hidden after it, except _filterPanel, which
	/// stays visible as the first screen; _controller is read only once base.Start has run.
	/// </summary>
	protected override void Start(){
        _filterPanel.SetActive(true);
        _calificationPanel.SetActive(true);
        _evaluationPanel.SetActive(true);
        _calificationPanel.SetActive(true);
        _validationPanel.SetActive(true);
        _confirmationPanel.SetActive(true);
        _ratePanel.SetActive(true);
        base.Start();
        _evaluationController = (EvaluationController) _controller;

        _calificationPanel.SetActive(false);
        _evaluationPanel.SetActive(false);
        _calificationPanel.SetActive(false);
        _validationPanel.SetActive(false);
        _confirmationPanel.SetActive(false);
        _ratePanel.SetActive(false);
    }

    /// <summary>
    /// Order matters: the controller is initialised first, and the balls must exist before
    /// nextQuestion indexes them.
    /// </summary>
    public void startEvaluation(int topicType) {
        _filterPanel.SetActive(false);
        _evaluating = true;
        _evaluationController.initEvaluation(topicType);
        instantiateQuestionBalls();
        nextQuestion();
    }

	public void showValidationPanel(bool res){
		_validationPanel.SetActive(true);

		// GameObject.Find returns only active objects, so these lookups come after activating the
		// panel; if a name is not found, the GetComponent calls below throw on null.
		GameObject validationPanelButton = GameObject.Find("ValidationPanelButton");
		GameObject txt = GameObject.Find("CorrectIncorrectText");

		if(res){
			_currentQuestionBall.color = _correctColor;
			validationPanelButton.GetComponent<Image>().color = _correctColor;
			_icon.sprite = _correctIcon;
			txt.GetComponent<TextMeshProUGUI>().text = GameManager.Instance.getLabel(AnswerType.CorrectAnswer.ToString());
			_correctAnswer.Play();
		}else{
			_currentQuestionBall.color = _wrongColor;
			validationPanelButton.GetComponent<Image>().color = _wrongColor;
			_icon.sprite = _wrongIcon;
			txt.GetComponent<TextMeshProUGUI>().text = GameManager.Instance.getLabel(AnswerType.IncorrectAnswer.ToString());
			_incorrectAnswer.Play();
		}
		// The question's explanation is shown whether the answer was right or wrong.
		_answerText.text = _evaluationController.CurrentQuestion.Explanation;

	}

	public void continueEval(){
		// The controller decides whether questions remain; false ends the run.
		if(_evaluationController.continueEval()){
			nextQuestion();
		}else{
			finishEvaluation();
		}
	}

	protected override void Update(){
		// During a quiz Escape opens the exit confirmation; before startEvaluation or after
		// finishEvaluation it goes straight to this view's goToMainMenu, which may show the rate
		// panel first.
		if (Input.GetKeyDown(KeyCode.Escape)){
			if(_evaluating){
				exitQuizz();
			}else{
				exitConfirmation();
			}
		}
	}

    #endregion


    #region buttons 

    public void exitQuizz() {
		_confirmationPanel.SetActive(true);
	}

	public void exitConfirmation() {
		goToMainMenu();
	}

	public void cancelConfirmation() {
		StartCoroutine(closeWindow(_confirmationPanel, _panelAnim));
	}

	#endregion




	#region private Methods

	/// <summary>
	/// go needs its own Animator for the fade, while anim plays the panel exit at the same time;
	/// the object is deactivated only after the wait.
	/// </summary>
	private IEnumerator closeWindow(GameObject go, Animator anim) {
		go.GetComponent<Animator>().Play("AlphaDisappear");
		anim.Play("PanelDisappear");
		//wait until panel disappears
		yield return new WaitForSeconds(0.2f);
		go.SetActive(false);
	}

	/// <summary>
	/// The ball is picked after the controller's nextQuestion call, so it uses the index as that
	/// call leaves it.
	/// </summary>
	private void nextQuestion(){
		_validationPanel.SetActive(false);
		_evaluationPanel.SetActive(true);

        //charge next question data
        Question nextQuestion = _evaluationController.nextQuestion();

        //select current question ball
        _currentQuestionBall = _listQuestionBalls[_evaluationController.CurrentQuestionIndex];
		

		//question graphic text
		if (_currentQuestionPanel != null) {
			// The previous question's panels are destroyed so each parent holds only the current
			// question's instance.
			Destroy(_currentQuestionPanel);
		}


		if (_currentAnswerPanel != null) {
			Destroy(_currentAnswerPanel);
		}

		// A ResourceType other than Text or GraphicText leaves _currentQuestionPanel null, so no
		// question content is shown.
		switch(nextQuestion.ResourceType) {
			case ResourceType.Text:

				_currentQuestionPanel = Instantiate(_textQuestionPanel, _questionPanel.transform, false);
				_currentQuestionPanel.GetComponent<TextQuestion> ().setPanel (nextQuestion.Text);
				_currentQuestionPanel.SetActive (true);
				break;
			case ResourceType.GraphicText:

				_currentQuestionPanel = Instantiate(_graphicTextQuestionPanel, _questionPanel.transform, false);
				_currentQuestionPanel.GetComponent<GraphicTextQuestion> ().setPanel (nextQuestion.Text, nextQuestion.ResourceName);
				break;
		}

		// Both handled types use SingleSelection; they differ only in which answer panel prefab is
		// instantiated.
		switch (nextQuestion.QuestionType) {
			case QuestionType.TrueFalse:
				_strategy = new SingleSelection();
				_currentAnswerPanel= Instantiate(_trueFalseAnswersPanel, _answersPanel.transform, false);
				_currentAnswerPanel.SetActive(true);
			break;
		case QuestionType.Selection:
				_strategy = new SingleSelection();
				_currentAnswerPanel= Instantiate(_selectionAnswersPanel, _answersPanel.transform, false);
			break;
		}



		// Answer i's text goes into slot i of the panel, keeping list order and button order
		// aligned.
		for (int i = 0; i < nextQuestion.ListAnswers.Count; i++) {
			_currentAnswerPanel.GetComponent<AnswerPanel>().fillText(nextQuestion.ListAnswers[i].Text, i);
		}

		//fill up listeners
		for (int i = 0; i < _currentAnswerPanel.GetComponent<AnswerPanel>().ListButtons.Count; i++) {

			// iCop gives each closure its own copy; capturing the shared loop variable i would
			// make every button pass the final value, 3 for three buttons.
			int iCop = i;

			_currentAnswerPanel.GetComponent<AnswerPanel> ().ListButtons [i].GetComponent<Option>().optionIndex = iCop;
			_currentAnswerPanel.GetComponent<AnswerPanel> ().ListButtons [i].onClick.AddListener(() => {
				selectOption(iCop);
			}
		); 
		}
	}

	/// <summary>
	/// Ends the run: plays the good or bad sound, shows the grade panel with an advice label and
	/// icon for the grade, and shows a video ad for Good and Regular grades.
	/// </summary>
	private void finishEvaluation() {

		_validationPanel.SetActive(false);
		_evaluating = false;


		if (_evaluationController.CantCorrectAnswers <= 2) {
			_badEvaluation.Play();

		} else {
			_goodEvaluation.Play();
		}

		_calificationPanel.SetActive(true);

        //show called out window for result
        Image icon = GameObject.Find("Icon").GetComponent<Image>();

		Calification calification = getCalification ();

		// The grade's enum name serves as the label key.
		_adviceText.text = GameManager.Instance.getLabel(calification.ToString());

		if (calification == Calification.CalificationGood){
			icon.sprite = _excelentIcon;
			Debug.Log("EvaluationView muestra Ad");
            AdsHandler.instance.ShowVideo();
		}
		else if (calification == Calification.CalificationRegular){
			icon.sprite = _regularIcon;
            Debug.Log("EvaluationView muestra Ad");
            AdsHandler.instance.ShowVideo();
        }
		else {
			icon.sprite = _badIcon;
		}

    }

    /// <summary>
    /// Example: 0 or 1 correct answers give Bad, 2 or 3 give Regular, 4 or more give Good.
    /// </summary>
    private Calification getCalification() {
        if (_evaluationController.CantCorrectAnswers < 2) {
            return Calification.CalificationBad;
        } else if (_evaluationController.CantCorrectAnswers < 4) {
            return Calification.CalificationRegular;
        } else {
            return Calification.CalificationGood;
        }
    }
            
	/// <summary>
	/// Keeps at most one option selected by clearing the previous one before setting the new one;
	/// Option.Update repaints the colours on the next frame.
	/// </summary>
	public void selectOption(int option) {
        GameManager.Instance.playTap();
		//if there is a selected button before, set it to selected false;
		int indexSelected = getIndexSelectedButton();

		if (indexSelected != -1) {
			_currentAnswerPanel.GetComponent<AnswerPanel> ().ListButtons [indexSelected].GetComponent<Option> ().selected = false;
		}

		// set new selected option to true
		_currentAnswerPanel.GetComponent<AnswerPanel> ().ListButtons [option].GetComponent<Option> ().selected = true;
	}

	/// <summary>
	/// Returns the index of the first selected button, or -1 when none is selected.
	/// </summary>
	public int getIndexSelectedButton() {
		for (int i = 0; i < _currentAnswerPanel.GetComponent<AnswerPanel> ().ListButtons.Count; i++) {
			if (_currentAnswerPanel.GetComponent<AnswerPanel> ().ListButtons [i].GetComponent<Option> ().selected) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Uses the strategy nextQuestion set for the current question.
	/// </summary>
	public void evaluateAnswer() {

		_evaluationPanel.SetActive (false);
		bool result = _strategy.evaluate (_evaluationController, this);

        showValidationPanel (result);
    }

	/// <summary>
	/// Shows the rate panel instead of leaving when the app is unrated, has run at least 4 times
	/// and the score is at least 70%. The float cast avoids integer division, which would give 0
	/// for any score below the limit; 7 of 10 gives 0.7 and qualifies, 6 of 10 does not.
	/// </summary>
	public void goToMainMenu() {
        Debug.Log((float)_evaluationController.CantCorrectAnswers / _evaluationController.questionsLimit);
        if (!GameManager.Instance.UserSettings.AppRated &&
			GameManager.Instance.UserSettings.RunQty >= 4 && 
			(float) _evaluationController.CantCorrectAnswers / _evaluationController.questionsLimit >= 0.7f) {
			_ratePanel.SetActive (true);
			_ratePanel.GetComponent<RateApp>().init();
		} else {
			_evaluationController.goToMainMenu ();
		}
	}

    /// <summary>
    /// Same rate-panel check as goToMainMenu, but otherwise restarts through the controller's
    /// goToEvaluation.
    /// </summary>
    public void goToEvaluation() {
        Debug.Log((float)_evaluationController.CantCorrectAnswers / _evaluationController.questionsLimit);
        if (!GameManager.Instance.UserSettings.AppRated &&
            GameManager.Instance.UserSettings.RunQty >= 4 &&
            (float)_evaluationController.CantCorrectAnswers / _evaluationController.questionsLimit >= 0.7f) {
            _ratePanel.SetActive(true);
            _ratePanel.GetComponent<RateApp>().init();
        } else {
            _evaluationController.goToEvaluation();
        }
    }

	/// <summary>
	/// The loop runs from 1 to questionsLimit inclusive, so a limit of 5 fills indices 0 to 4; each
	/// ball copies the progress panel's scale and anchored position.
	/// </summary>
	private void instantiateQuestionBalls(){
        RectTransform rectProgressPanel = _progressPanel.GetComponent<RectTransform>();

        _listQuestionBalls = new List<Image>();

        for (int i = 1; i <= _evaluationController.questionsLimit; i++) {
            GameObject nuevo = Instantiate(_prefabQuestionBall, rectProgressPanel);
            RectTransform nuevo_RT = nuevo.GetComponent<RectTransform>();
            nuevo_RT.localScale = rectProgressPanel.localScale;
            nuevo_RT.anchoredPosition3D = rectProgressPanel.anchoredPosition3D;

            _listQuestionBalls.Add(nuevo.GetComponent<Image>());
        }

        // A questionsLimit of 0 leaves the list empty and this index throws.
        _currentQuestionBall = _listQuestionBalls[0];
    }
    #endregion
}
