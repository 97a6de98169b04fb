/*
 * Shows timed notification entries under this object's RectTransform, keyed by text, so a repeated
 * message refreshes its timer instead of stacking. Each new entry is a prefab instance named after
 * its text, which lets clear and the countdown coroutine find it again by name. The countdown
 * ticks once per second, then removes the entry from the dictionary, plays the exit animation and
 * destroys the object. clear destroys the objects of entries still counting down and empties the
 * dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NotificationHandler : MonoBehaviour {
    private RectTransform _rt;

    [SerializeField]
    private GameObject _prefab;

    [SerializeField]
    private Sprite _warningIcon;
    [SerializeField]
    private Sprite _seriousFailIcon;

    private Dictionary<string, Notification> _notifications = new Dictionary<string, Notification>();

    [SerializeField]
    private int _notificationDuration = 3;

    private void Start() {
        _rt = GetComponent<RectTransform>();
    }

    public void push(string textToTranslate, NotificationType type, bool anim = true) {
        push(textToTranslate, type, _notificationDuration, anim);
    }

    public void push(string textToTranslate, NotificationType type, int notificationDuration, bool anim = true) {
        Notification notif;
        // TryGetValue leaves notif null when this text is not being shown yet.
        _notifications.TryGetValue(textToTranslate, out notif);

        if (notif == null) {
            Notification newNotif = new Notification(textToTranslate, type, notificationDuration);
            GameObject pushNotif = Instantiate(_prefab, _rt);
            pushNotif.GetComponent<Animation>().enabled = anim;
            pushNotif.name = textToTranslate;
            pushNotif.GetComponent<RectTransform>().localScale = Vector3.one;

            pushNotif.GetComponentInChildren<TextMeshProUGUI>().text = newNotif.Text;

            Image img = pushNotif.GetComponentInChildren<Image>();

            // Types other than Warning and SeriousFail keep whatever sprite the first Image found
            // in the prefab already has.
            switch (newNotif.Type) {
                case NotificationType.Warning:
                    img.sprite = _warningIcon;
                    break;
                case NotificationType.SeriousFail:
                    img.sprite = _seriousFailIcon;
                    break;
                default:
                    break;
            }

            img.preserveAspect = true;

            _notifications.Add(newNotif.Text, newNotif);
            StartCoroutine(countdown(newNotif));
        }
        else {
            // A repeat push only resets the remaining seconds, and the running countdown picks up
            // the new value, so pushing the same text every second keeps it on screen.
            notif.Timer = notificationDuration;
        }
    }

    public void clear() {
        foreach (KeyValuePair<string, Notification> entry in _notifications) {
            Destroy(_rt.FindChild(entry.Value.Text).gameObject);
        }

        _notifications.Clear();
    }

    IEnumerator countdown(Notification notif) {
        // With a duration of 3, the loop runs three times, so the exit starts about 3 s after the
        // push.
        while (notif.Timer > 0) {
            notif.Timer--;
            yield return new WaitForSeconds(1f);
        }

        // A notification that clear() has already removed and destroyed ends here.
        Notification live;
        if (!_notifications.TryGetValue(notif.Text, out live) || live != notif)
            yield break;

        _notifications.Remove(notif.Text);

        GameObject go = _rt.FindChild(notif.Text).gameObject;

        Animation anim = go.GetComponent<Animation>();
        anim.Play("NotificationExit");

        yield return new WaitForSeconds(anim["NotificationExit"].length);

        Destroy(_rt.FindChild(notif.Text).gameObject);
    }
}
