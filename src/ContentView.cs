/*
 * Builds the chapter carousel from ContentController's chapter list, with one panel and one
 * progress ball per chapter, and lets scroll page changes drive the controller's chapter index.
 * The lesson index panel is rebuilt from the current chapter each time it opens. A row or the
 * enter button hands a zero-based lesson index to the controller and hides the chapter UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using System;
using TMPro;
using Pixelplacement;
using UnityEngine.Events;


public class ContentView : View
{
  private ContentController _contentController;

  public LessonController lessonController;
  public GameObject chapterPanelPrefab;
  public GameObject chapterPanel;
  public GameObject sampleButton;
  public GameObject background;
  public GameObject contentPanel;
  public GameObject buttonBack;
  public GameObject indexPanel;
  public GameObject canvas;
  public GameObject chaptersContainer;
  public ScrollSnap scrollSnap;
  public GameObject loadingPanel;
  [SerializeField]
  private ProgressBallHandler _progressBallHandler;

  private List<Item> itemList;
  private List<PanelChapter> panelChapterList;

  protected override void Start ()
  {
    // The index panel is switched on around base.Start and off again afterwards, so it always
    // begins hidden whatever its state in the scene.
    indexPanel.SetActive(true);
    chapterPanel.SetActive(true);
    base.Start();
    _contentController = (ContentController)_controller;
    indexPanel.SetActive(false);

    float referenceResolution = canvas.GetComponent<CanvasScaler>().referenceResolution.x;
    panelChapterList = new List<PanelChapter>();

    Vector3 pos = new Vector3(0f, 0f, 0f);

    foreach (Chapter chapter in _contentController.ChapterList)
    {
      setGameObjects(chapter,pos);
      pos.x += referenceResolution;
      _progressBallHandler.addBall();
    }
    _progressBallHandler.init();
    scrollSnap.gameObject.SetActive(true);
    // Subscribed only after the pages exist, so page changes report indexes that match
    // ChapterList.
    scrollSnap.onPageChange += changeChapter;
  }

  protected override void Update(){
    // Escape, which Unity also raises for the Android back button, returns from an open lesson to
    // the index and otherwise leaves for the main menu.
    if(Input.GetKeyDown(KeyCode.Escape)){
      if(_contentController.ReadingLesson){
        lessonController.BackToIndex();
      }else{
        _controller.goToMainMenu();
      }
    }
  }

  public void goToIndex()
  {
    GameManager.Instance.playTap();
    // Old rows are cleared first so that repeated openings don't stack duplicate rows in
    // contentPanel.
    destroyItemList();
    itemList = new List<Item>();
    generateItems(_contentController.getCurrentChapter().lessonList);
    populateList();
    indexPanel.SetActive(true);
  }

  public void goToLesson(int orderNmb)
  {
    _contentController.goToLesson(orderNmb);
    GameManager.Instance.playTap();
    indexPanel.SetActive(false);
    buttonBack.SetActive(false);
    chapterPanel.SetActive(false);
    background.SetActive(false);
  }
  
  public void closeIndex()
  {
    GameManager.Instance.playTap();
    Animator anim = null;
    // GetComponentsInChildren also returns the panel's own Animator. The name check skips it and
    // takes the first child Animator, which gets PanelDisappear while the root one gets
    // AlphaDisappear.
    foreach (Animator a in indexPanel.GetComponentsInChildren<Animator>())
    {
      if (a.gameObject.name != indexPanel.name)
      {
        anim = a;
        break;
      }
    }
    StartCoroutine(closeWindow(indexPanel, anim));
  }

  public void changeChapter(int chapter)
  {
    // Compared against the stored index before the controller is updated, since afterwards both
    // are equal. Moving from page 2 to page 3 steps the balls forward once, and an equal index
    // moves none.
    if (chapter > _contentController.CurrentChapterIndex)
      _progressBallHandler.next();
    else if (chapter < _contentController.CurrentChapterIndex)
      _progressBallHandler.previous();

    _contentController.changeChapter(chapter);
  }

  public void goToMainMenu()
  {
    _controller.changeScene(Scenes.MainMenu);
  }

  IEnumerator closeWindow(GameObject go, Animator anim)
  {
    Animator animAlpha = go.GetComponent<Animator>();
    animAlpha.SetBool("AlphaDisappear", true);
    anim.SetBool("PanelDisappear", true);
    // Waits for the longer of the two current state lengths, in real time so a zero timeScale
    // can't stall the close, and only then deactivates the panel.
    float timeToWait = anim.GetCurrentAnimatorStateInfo(0).length > animAlpha.GetCurrentAnimatorStateInfo(0).length ? anim.GetCurrentAnimatorStateInfo(0).length : animAlpha.GetCurrentAnimatorStateInfo(0).length;
    yield return new WaitForSecondsRealtime(timeToWait);
    go.SetActive(false);
  }

  public void refreshCurrentChapterUI()
  {
    // Brings the scroll position and the progress balls back in line with the controller's chapter
    // index.
    scrollSnap.ChangePage(_contentController.CurrentChapterIndex);
    _progressBallHandler.update(_contentController.CurrentChapterIndex);
  }

  private void setGameObjects(Chapter chapter, Vector3 pos)
  {
    GameObject newChapterPanel = Instantiate(chapterPanelPrefab);
    PanelChapter chapterPanelController = newChapterPanel.GetComponent<PanelChapter>();
    chapterPanelController.chapterTitle.text = chapter.Title;
    // The stored text carries a literal backslash-n, which is turned here into a real line break.
    chapterPanelController.chapterTitle.text = chapterPanelController.chapterTitle.text.Replace("\\n", "\n");

    // Only chapters numbered below 3 hide the lock overlay; the others keep the prefab's lock
    // state.
    if(chapter.ChapterNumber < 3){
        chapterPanelController.lockPanel.SetActive(false);
    }

    chapterPanelController.description.text = chapter.Description;
    chapterPanelController.description.text = chapterPanelController.description.text.Replace("\\n", "\n");

    chapterPanelController.enterButton.interactable = true;

    chapterPanelController.transform.localPosition = pos;
    // An index is offered only for chapters with more than one lesson, while the enter button
    // always opens the first lesson.
    if(chapter.lessonList.Count > 1){
      chapterPanelController.indexButton.onClick.AddListener( () => {goToIndex();});
      chapterPanelController.indexButton.interactable = true;
    }else{
      chapterPanelController.indexButton.gameObject.SetActive(false);
    }
    chapterPanelController.enterButton.onClick.AddListener( () => {goToLesson(0);});

    replaceLabel(chapterPanelController.indexButton.GetComponentInChildren<TextMeshProUGUI>());
    replaceLabel(chapterPanelController.enterButton.GetComponentInChildren<TextMeshProUGUI>());

    panelChapterList.Add(chapterPanelController);
    // SetParent keeps the world transform, so the anchored position and scale are reset afterwards
    // to place each panel at its container's origin at normal size.
    newChapterPanel.transform.SetParent(chaptersContainer.transform);

    newChapterPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,0,0);
    newChapterPanel.transform.localScale = Vector3.one;
  }

  private void generateItems(List<Lesson> lessonList)
  {
    foreach (Lesson lesson in lessonList)
    {
      // Produces a rich-text label such as "<b>3 -</b> Name" for lesson number 3.
      string name = "<b>" + lesson.LessonNumber + " -</b> " + lesson.Name;
      Item item = new Item();
      item.name = name;
      item.orderNmb = lesson.LessonNumber;

      itemList.Add(item);
    }
  }

  private void populateList()
  {
    foreach (Item item in itemList)
    {
      GameObject newObj = Instantiate(sampleButton);
      SampleButton sampleButtonController = newObj.GetComponent<SampleButton>();
      sampleButtonController.nameLabel.text = item.name;
      // Copied into a local so each listener keeps its own row's number. The minus one turns
      // lesson number 3 into list index 2, which matches only when lessons are numbered from 1 in
      // list order.
      int orderNmbTemp = item.orderNmb;
      sampleButtonController.button.onClick.AddListener(() => goToLesson(orderNmbTemp - 1));
      newObj.transform.SetParent(contentPanel.transform, false);
    }
  }

  private void destroyItemList()
  {
    // The index panel is inactive here, so its rows are found with includeInactive.
    foreach (SampleButton button in contentPanel.GetComponentsInChildren<SampleButton>(true))
    {
      Destroy(button.gameObject);
    }

    itemList = null;
  }

  private List<Chapter> getChapterList()
  {
    Parameter idLanguageParam = new Parameter("IDLANGUAGE",((int)GameManager.Instance.UserSettings.Language).ToString());

    List<Parameter> parameterList = new List<Parameter>();

    parameterList.Add(idLanguageParam);

    List<object[]> SQLResult = GameDBM.Instance.executeReadQuery("QueryChapters",parameterList);

    List<Chapter> chapterList = new List<Chapter>();

    int tempNumber;
    int chapterNumber;

    chapterNumber = (int)((long)SQLResult[0][0]);

    Chapter chapter = new Chapter();
    chapter.ChapterNumber = chapterNumber;
    chapter.Title  = SQLResult[0][1].ToString();
    chapter.Description = SQLResult[0][2].ToString();
    chapter.lessonList = new List<Lesson>();

    chapterList.Add(chapter);

    for (int i = 0; i < SQLResult.Count; i++)
    {
        tempNumber = (int)((long)SQLResult[i][0]);

        if(tempNumber != chapterNumber)
        {
          chapterNumber = tempNumber;
          chapter = new Chapter();
          chapter.ChapterNumber = chapterNumber;
          chapter.Title  = SQLResult[i][1].ToString();
          chapter.Description = SQLResult[i][2].ToString();
          chapter.lessonList = new List<Lesson>();
          chapterList.Add(chapter);
        }

        Lesson lesson = new Lesson();
        lesson.LessonNumber = (int)((long)SQLResult[i][3]);
        lesson.Name = SQLResult[i][4].ToString();
        lesson.Resource = SQLResult[i][5].ToString();

        chapter.lessonList.Add(lesson);
    }

    return chapterList;
  }
}
