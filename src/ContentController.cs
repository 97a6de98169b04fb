/*
 * Loads every chapter and its lessons for the user's language once in Awake, then tracks which
 * chapter and which lesson are current. The view sets the chapter index as pages scroll and the
 * lesson index when a lesson is picked. getCurrentChapter and getCurrentLesson read back through
 * both indexes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ContentController : Controller
{
  [SerializeField]
  private LessonController _lessonController;
  private List<Chapter> _chapterList;

	private int _currentChapterIndex;
  private int _currentLessonIndex;
  private bool _readingLesson;

  public List<Chapter> ChapterList{
    get{
      return _chapterList;
    }
    set{
      _chapterList = value;
    }
  }

  public int CurrentChapterIndex
  {
    get
    {
      return _currentChapterIndex;
    }

    set
    {
      _currentChapterIndex = value;
    }
  }

  public int CurrentLessonIndex
  {
    get
    {
      return _currentLessonIndex;
    }

    set
    {
      _currentLessonIndex = value;
    }
  }

  public bool ReadingLesson
  {
    get
    {
      return _readingLesson;
    }
    set
    {
      _readingLesson = value;
    }
  }

	// Use this for initialization
	void Awake()
  {
    initializeController();
	}

  void initializeController()
  {
      _currentChapterIndex = 0;
      _chapterList = getChapterList();

  }

  /// <summary>
  /// Runs the chapter query with the language enum's integer value as IDLANGUAGE. Each row holds
  /// chapter number, title, description, lesson number, lesson name and resource in columns 0 to 5.
  /// </summary>
  private List<Chapter> getChapterList()
  {
    Parameter idLanguageParam = new Parameter("IDLANGUAGE",((int)GameManager.Instance.UserSettings.Language).ToString());

    List<Parameter> parameterList = new List<Parameter>();

    parameterList.Add(idLanguageParam);

    List<object[]> SQLResult = GameDBM.Instance.executeReadQuery("QueryChapters",parameterList);

    List<Chapter> chapterList = new List<Chapter>();

    int tempNumber;
    int chapterNumber;

    // At least one row is needed, because row 0 seeds the first chapter. The numeric columns must
    // come back boxed as long, or the unboxing cast throws.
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

        // Rows must arrive grouped by chapter. For chapter numbers 1, 1, 2 the loop, which starts
        // again at row 0, yields chapter 1 with two lessons and chapter 2 with one. A later return
        // to 1 would start a separate chapter.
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

  public Chapter getCurrentChapter()
  {
    return _chapterList[_currentChapterIndex];
  }

  public Lesson getCurrentLesson()
  {
    return getCurrentChapter().lessonList[_currentLessonIndex];
  }

  public void changeChapter(int chapter)
  {
    CurrentChapterIndex = chapter;
    CurrentLessonIndex = 0;
  }

  public void goToLesson(int orderNmb)
  {
    // The flag and the index are set before loadLesson, so anything read during loading sees the
    // new values.
    ReadingLesson = true;
    CurrentLessonIndex = orderNmb;
    _lessonController.loadLesson();
  }
}
