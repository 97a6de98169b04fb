// Stand-in for the UI Extensions ScrollSnap: pages are the children of its ScrollRect's content; a
// horizontal drag turns one page, and every page change fires onPageChange.
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    public class ScrollSnap : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public delegate void PageSnapChange(int page);
        public event PageSnapChange onPageChange;

        [System.NonSerialized] int _currentPage;
        [System.NonSerialized] Vector2 _dragStart;

        int Pages => GetComponent<ScrollRect>().content.childCount;

        public void ChangePage(int page)
        {
            _currentPage = Mathf.Clamp(page, 0, Mathf.Max(0, Pages - 1));
            onPageChange?.Invoke(_currentPage);
        }
        public void NextScreen() => ChangePage(_currentPage + 1);
        public void PreviousScreen() => ChangePage(_currentPage - 1);

        public void OnBeginDrag(PointerEventData eventData) => _dragStart = eventData.position;
        public void OnDrag(PointerEventData eventData) { }
        public void OnEndDrag(PointerEventData eventData)
        {
            float dx = eventData.position.x - _dragStart.x;
            if (dx < 0) NextScreen();
            else if (dx > 0) PreviousScreen();
        }
    }
}
