/*
 * Shows one lesson prefab inside a scrolling panel and lets the player zoom it and move between
 * lessons. loadLesson builds the resource path from the chapter and lesson ContentController
 * points at, replaces the previous instance and refreshes the title and navigation buttons. The
 * zoom buttons change the scale in fixed steps, while zoom takes a scale delta from pinch input
 * and recomputes pivot and anchored position before scaling. Navigation updates
 * ContentController's indexes and crosses chapter boundaries at a chapter's first or last lesson.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LessonController : MonoBehaviour
{
    public ContentController contentController;
    public ContentView contentView;

    public GameObject lessonPanel;
    public GameObject outsidePanel;
    public Button btnNext;
    public Button btnPrev;
    public Button zoomInbtn;
    public Button zoomOutbtn;
    public TextMeshProUGUI titleLesson;
    public GameObject loadingPanel;

    public ScrollRect scrollRectLesson;

    private GameObject imageToZoom;

    private GameObject lesson;
    /// <summary>
    /// World position of the lesson right after loading, restored when zooming out reaches scale 1.
    /// </summary>
    private Vector3 originTransform;
    private string chapterLabel;
    private string lessonLabel;

    private float _srRTHeight;

    private float _manualScrollSpeed;
    private float zoomStep = 0.1f;

    private void Start() {
        lessonPanel.SetActive(false);
        // Localized labels are fetched once and reused for every lesson title.
        chapterLabel = GameManager.Instance.getLabel("Chapter");
        lessonLabel = GameManager.Instance.getLabel("Lesson");
    }

    public void loadLesson()
    {
        lessonPanel.SetActive(true);
        zoomOutbtn.interactable = false;
        zoomInbtn.interactable = true;

        // Example: chapter number 2 and resource Lesson3 load Content/Chapter2/Lesson3 from a
        // Resources folder.
        string lessonPath = "Content/Chapter"+ contentController.getCurrentChapter().ChapterNumber+"/"+ contentController.getCurrentLesson().Resource;

        // Destruimos la imagen actual y creamos una nueva.
        Destroy(lesson);
        lesson = Instantiate(Resources.Load(lessonPath) as GameObject);

        // false keeps the prefab's local layout instead of its world position when it joins the
        // panel.
        lesson.transform.SetParent(outsidePanel.transform, false);
        originTransform = lesson.transform.position;

        // The scroll view now drags the new lesson, and StopMovement drops any velocity left from
        // the previous one.
        scrollRectLesson.content = lesson.GetComponent<RectTransform>();

        scrollRectLesson.StopMovement();

        // Indexes are zero-based, so chapter index 0 and lesson index 2 show the chapter label
        // with 1 and the lesson label with 3, on two lines.
        titleLesson.GetComponent<TextMeshProUGUI>().text = chapterLabel + " " + (contentController.CurrentChapterIndex + 1) + "\n" + lessonLabel + " " + (contentController.CurrentLessonIndex + 1);

        imageToZoom = lesson;
        // Next is disabled only on the last lesson of the last chapter, Previous only on the first
        // lesson of the first chapter.
        btnNext.interactable = !(isLastChapter() && isLastLesson());
        btnPrev.interactable = !(isFirstChapter() && isFirstLesson());
        _manualScrollSpeed = 0;

        GameManager.Instance.showAd = true;
    }

    public void zoomIn() {
        GameManager.Instance.playTap();
        float newScale = imageToZoom.transform.localScale.x + zoomStep;
        imageToZoom.transform.localScale = new Vector3(newScale, newScale, newScale);

        // Horizontal scrolling is turned on with any zoom in and turned off again by zoomOut at
        // scale 1.
        scrollRectLesson.horizontal = true;
        // Only the button is disabled here and the scale itself is not clamped. From 1.0 in 0.1
        // steps this is the thirteenth tap; half a step of margin takes in the float sum's
        // rounding (2.2999997).
        if (newScale >= 2.3 - zoomStep / 2) {
            zoomInbtn.interactable = false;
        }
        if (!zoomOutbtn.interactable)
        {
            zoomOutbtn.interactable = true;
        }
    }

    public void zoom(float value)
    {
        value = imageToZoom.transform.localScale.x + value;
        // value now holds the target scale; the change applies when it is positive.
        if (value > 0 || (value < 0 && imageToZoom.transform.localScale.x > 1))
        {
            RectTransform imageRT = imageToZoom.GetComponent<RectTransform>();

            Vector2 imageDis = imageRT.anchoredPosition;

            float wDist = Mathf.Abs(imageDis.x) * 2;
            float hDist = Mathf.Abs(imageDis.y) * 2;
            float wReference = Mathf.Abs(imageRT.offsetMin.x > imageRT.offsetMax.x ? imageRT.offsetMin.x : imageRT.offsetMax.x);
            float hReference = Mathf.Abs(imageRT.offsetMin.y > imageRT.offsetMax.y ? imageRT.offsetMin.y : imageRT.offsetMax.y);
            // Pivot comes from the anchored position relative to the larger of the two offsets,
            // with 1 used when that is 0; e.g. anchored x -50 with offsets -200 and 100 gives
            // reference 100, pivot x 0.5 and new anchored x 100 - 50 = 50.
            float newPivotX = Mathf.Abs(imageRT.anchoredPosition.x) / (wReference == 0 ? 1 : wReference);
            float newPivotY = 1 - (Mathf.Abs(imageRT.anchoredPosition.y) / (hReference == 0 ? 1 : hReference));

            Debug.Log(newPivotX);
            Debug.Log(newPivotY);

            float newWDist;
            if (wReference > Mathf.Abs(imageRT.anchoredPosition.x))
            {
                newWDist = wReference - Mathf.Abs(imageRT.anchoredPosition.x);
            }
            else {
                newWDist = Mathf.Abs(imageRT.anchoredPosition.x) - wReference;
            }

            float newHDist;
            if (hReference > Mathf.Abs(imageRT.anchoredPosition.y))
            {
                newHDist = hReference - Mathf.Abs(imageRT.anchoredPosition.y);
            }
            else
            {
                newHDist = Mathf.Abs(imageRT.anchoredPosition.y) - hReference;
            }

            imageRT.anchoredPosition = new Vector2(newWDist, newHDist);
            imageRT.pivot = new Vector2(newPivotX, newPivotY);

            imageToZoom.transform.localScale = new Vector3(value, value, value);

            // Below scale 1 the image is snapped back to 1 and recentered at its anchor.
            if (imageToZoom.transform.localScale.x < 1) {
                imageToZoom.transform.localScale = new Vector3(1, 1, 1);
                imageRT.anchoredPosition = Vector2.zero;
            }
        }
    }
    public void zoomOut()
    {
        GameManager.Instance.playTap();
        float newScale = imageToZoom.transform.localScale.x - zoomStep;
        imageToZoom.transform.localScale = new Vector3(newScale, newScale, newScale);

        // At or below 1 the view is reset: button off, horizontal scrolling off, position restored
        // from load time; the scale itself is not raised back to 1.
        if (newScale <= 1)
        {
            zoomOutbtn.interactable = false;
            scrollRectLesson.horizontal = false;
            lesson.transform.position = originTransform;
        }
        if (!zoomInbtn.interactable)
        {
            zoomInbtn.interactable = true;
        }
    }

    /// <summary>
    /// Returns to the chapter index view, refreshing its current chapter and clearing
    /// ContentController's reading flag.
    /// </summary>
    public void BackToIndex()
    {
        GameManager.Instance.playTap();
        lessonPanel.SetActive(false);

        contentView.background.SetActive(true);
        contentView.buttonBack.SetActive(true);
        contentView.chapterPanel.SetActive(true);

        contentView.refreshCurrentChapterUI();
        contentController.ReadingLesson = false;
    }

    public String getLessonTitleNavigator()
    {
        string chapterTitle = "";
        string lessonTitle = "";

        return ""+ chapterTitle + " " + contentController.getCurrentChapter().ChapterNumber + " " + lessonTitle;
    }

    public bool isFirstChapter() {
        return contentController.CurrentChapterIndex == 0;
    }

    public bool isLastChapter()
    {
        return contentController.CurrentChapterIndex == 1;
    }

    public bool isFirstLesson() {
        return contentController.CurrentLessonIndex == 0;
    }

    /// <summary>
    /// True when the lesson index is the last position in the current chapter's lesson list.
    /// </summary>
    public bool isLastLesson()
    {
        return contentController.CurrentLessonIndex == (contentController.getCurrentChapter().lessonList.Count - 1);
    }

    public void goPreviousLesson()
    {
        loadingPanel.SetActive(true);

        // Inside a chapter only the lesson index moves; at a chapter's first lesson the previous
        // chapter opens at its last lesson, whose LessonNumber is taken as one-based, e.g. number
        // 6 gives index 5.
        if (!isFirstLesson())
        { 
            GameManager.Instance.playTap();
            contentController.CurrentLessonIndex--;
            contentController.goToLesson(contentController.CurrentLessonIndex);
        }
        else if (!isFirstChapter())
        {
            GameManager.Instance.playTap();
            contentController.changeChapter(contentController.CurrentChapterIndex - 1);
            List<Lesson> list = contentController.getCurrentChapter().lessonList;
            contentController.goToLesson(list[list.Count - 1].LessonNumber - 1);
        }

        loadingPanel.SetActive(false);
    }

    public void goNextLesson()
    {
        loadingPanel.SetActive(true);

        // Inside a chapter the lesson index moves forward; at the last lesson the next chapter
        // opens and goToLesson gets ContentController's lesson index as it stands after
        // changeChapter.
        if (!isLastLesson())
        {
            GameManager.Instance.playTap();
            contentController.CurrentLessonIndex++;
            contentController.goToLesson(contentController.CurrentLessonIndex);
        }
        else if (!isLastChapter())
        {
            GameManager.Instance.playTap();
            contentController.changeChapter(contentController.CurrentChapterIndex + 1);
            contentController.goToLesson(contentController.CurrentLessonIndex);
        }

        loadingPanel.SetActive(false);
    }
}
