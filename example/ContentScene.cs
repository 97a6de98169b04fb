using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using static Kit;

static partial class SceneBuilders
{
    /// <summary>The lessons: the chapter pages in a ScrollSnap with their progress balls, the lesson
    /// index, the lesson panel, and the prefabs of a chapter page (with its lock and the
    /// full-version panel), an index row and a progress ball.</summary>
    static void Content()
    {
        GameObject canvas = UI("Canvas", null, typeof(CanvasScaler), typeof(ContentController));
        // UI is laid out for 1920x1080 and scaled from there.
        canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
        var view = canvas.AddComponent<ContentView>();
        var lessons = canvas.AddComponent<LessonController>();
        Set(canvas.GetComponent<ContentController>(), "_lessonController", lessons);

        GameObject background = Image(canvas.transform, "Background").gameObject;
        GameObject chapters = UI("ChapterPanel", canvas.transform);
        // The ScrollSnap's content is the Chapters object, so the chapter pages are what snaps.
        var snap = UI("ScrollSnap", chapters.transform, typeof(ScrollRect), typeof(ScrollSnap));
        GameObject pages = UI("Chapters", snap.transform);
        snap.GetComponent<ScrollRect>().content = (RectTransform)pages.transform;
        var balls = UI("ProgressBalls", chapters.transform).AddComponent<ProgressBallHandler>();
        // The ball prefab is built off the canvas; the handler makes one ball per chapter from it.
        Set(balls, "_progressBallPrefab", Prefab(Image(null, "Ball").gameObject));
        // Viewed chapters get the same yellow (255, 204, 0) used for selection across the app.
        Set(balls, "_colorViewed", (Color)new Color32(255, 204, 0, 255));
        Set(balls, "_colorNotViewed", (Color)new Color32(128, 128, 128, 255));
        Button back = Button(canvas.transform, "BackButton", "Back", view, "goToMainMenu");

        var (index, indexInner) = FadingPanel("IndexPanel", canvas.transform);
        Text(indexInner.transform, "Title", "IndexTitle");
        GameObject list = UI("List", indexInner.transform);
        Button(indexInner.transform, "CloseButton", "Close", view, "closeIndex");

        // PinchZoom sits on the lesson panel, where the pinch command's two touches reach it.
        GameObject lessonPanel = UI("LessonPanel", canvas.transform, typeof(PinchZoom));
        Set(lessonPanel.GetComponent<PinchZoom>(), "lessonController", lessons);
        var scroll = UI("Viewport", lessonPanel.transform).AddComponent<ScrollRect>();
        GameObject page = UI("Page", scroll.transform);
        page.transform.localPosition = new Vector3(0, -100, 0); // below the title: show prints the page
        Set(lessons, "titleLesson", Text(lessonPanel.transform, "Title", ""));
        Set(lessons, "btnPrev", Button(lessonPanel.transform, "PreviousButton", null, lessons, "goPreviousLesson"));
        Set(lessons, "btnNext", Button(lessonPanel.transform, "NextButton", null, lessons, "goNextLesson"));
        Set(lessons, "zoomInbtn", Button(lessonPanel.transform, "ZoomInButton", null, lessons, "zoomIn"));
        Set(lessons, "zoomOutbtn", Button(lessonPanel.transform, "ZoomOutButton", null, lessons, "zoomOut"));
        Button(lessonPanel.transform, "BackButton", "Back", lessons, "BackToIndex");
        GameObject loading = Image(canvas.transform, "LoadingPanel").gameObject;
        // The loading panel starts hidden. Both the lesson controller and the view hold it.
        loading.SetActive(false);

        Set(lessons, "contentController", canvas.GetComponent<ContentController>());
        Set(lessons, "contentView", view);
        Set(lessons, "lessonPanel", lessonPanel);
        // The scrolled page is the outsidePanel that LessonController gets.
        Set(lessons, "outsidePanel", page);
        Set(lessons, "scrollRectLesson", scroll);
        Set(lessons, "loadingPanel", loading);

        Set(view, "lessonController", lessons);
        Set(view, "chapterPanelPrefab", ChapterPagePrefab());
        Set(view, "chapterPanel", chapters);
        Set(view, "sampleButton", IndexRowPrefab());
        Set(view, "background", background);
        Set(view, "contentPanel", list);
        Set(view, "buttonBack", back.gameObject);
        Set(view, "indexPanel", index);
        Set(view, "canvas", canvas);
        Set(view, "chaptersContainer", pages);
        Set(view, "scrollSnap", snap.GetComponent<ScrollSnap>());
        Set(view, "loadingPanel", loading);
        Set(view, "_progressBallHandler", balls);
    }

    /// <summary>A chapter page: title, description, Enter and Index (off until the script sets them
    /// up) and the lock, whose tap opens the full-version panel.</summary>
    static GameObject ChapterPagePrefab()
    {
        var panel = UI("PanelChapter", null).AddComponent<PanelChapter>();
        Transform p = panel.transform;
        panel.chapterTitle = Text(p, "Title", "");
        panel.description = Text(p, "Description", "");
        panel.enterButton = Button(p, "EnterButton", "Enter");
        panel.indexButton = Button(p, "IndexButton", "Index");
        // Both buttons start off until PanelChapter sets them up.
        panel.enterButton.interactable = panel.indexButton.interactable = false;
        // indexText is the Index button's own label.
        panel.indexText = panel.indexButton.GetComponentInChildren<TextMeshProUGUI>();
        // The lock covers the whole page with a raycast image drawn after Enter and Index. While
        // it is active, taps on them report as covered by LockPanel.
        GameObject lockPanel = Stretch(UI("LockPanel", p, typeof(Image), typeof(Button)));
        lockPanel.GetComponent<Image>().sprite = Sprite("Lock");
        var locked = lockPanel.AddComponent<LockedItem>();
        // The lock's click goes to LockedItem.Click, which holds the full-version panel.
        lockPanel.GetComponent<Button>().onClick.AddPersistentListener(locked, "Click");
        locked.fullVersionPanel = FullVersionPanel();
        panel.lockPanel = lockPanel;
        return Prefab(panel.gameObject);
    }

    static GameObject IndexRowPrefab()
    {
        // An index row is a bare button. SampleButton keeps it and its label for the view to fill.
        Button button = Button(null, "LessonButton", "");
        var row = button.gameObject.AddComponent<SampleButton>();
        row.button = button;
        row.nameLabel = button.GetComponentInChildren<TextMeshProUGUI>();
        return Prefab(row.gameObject);
    }
}
