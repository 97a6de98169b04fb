/*
 * Rating prompt with three choices: open the store page, send an email or decline. Each choice
 * logs an App Rate analytics event and then goes through CloseRatePanel. CloseRatePanel shows the
 * thank-you panel, marks the app as rated in the database and hides the whole prompt three seconds
 * later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;
using System.Text;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class RateApp : MonoBehaviour
{
    public GameObject questionpanel;
    
    public GameObject thankYouPanel;

    public string emailAddress;
    public string emailSubject;
    public string emailBody;

    public string googlePlayStoreURL = "https://play.google.com/store/apps/details?id=com.nianticlabs.pokemongo";
    public string appleStoreURL = "http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=343200656&pageNumber=0&sortOrdering=1&type=Purple+Software&mt=8";
    public string windowsStoreURL = "https://www.microsoft.com/en-us/store/p/facebook/9wzdncrfj2wl";

    public void Start()
    {
        emailAddress = WWW.EscapeURL(emailAddress, Encoding.ASCII);
        emailAddress = emailAddress.Replace("+", "%20");

        emailSubject = WWW.EscapeURL(emailSubject, Encoding.ASCII);
        emailSubject = emailSubject.Replace("+", "%20");

        emailBody = WWW.EscapeURL(emailBody, Encoding.ASCII);
        emailBody = emailBody.Replace("+", "%20");
    }

    public void init()
    {
        questionpanel.SetActive(true);
        thankYouPanel.SetActive(false);
    }
    public void GoToStore()
    {
        Application.OpenURL(googlePlayStoreURL);

        string eventName = "App Rate";
        Dictionary<string, object> customData = new Dictionary<string, object>()
        {
            {"Elección", "Store" }
        };
        // Analytics.CustomEvent returns an AnalyticsResult, which is only logged.
        Debug.Log(Analytics.CustomEvent(eventName, customData));

        CloseRatePanel();
    }

    public void SendEmail()
    {
        string eventName = "App Rate";
        Dictionary<string, object> customData = new Dictionary<string, object>()
        {
            {"Elección", "Email" }
        };
        Debug.Log(Analytics.CustomEvent(eventName, customData));

        Application.OpenURL("mailto:" + emailAddress + "?subject=" + emailSubject + "&body=" + emailBody);
        CloseRatePanel();
    }

    void CloseRatePanel()
    {
        questionpanel.SetActive(false);
        thankYouPanel.SetActive(true);
        // UserSettings.AppRated is set only when the database update succeeds.
        if (GameDBM.Instance.executeModificationQuery("QueryUpdateAppRated", null))
        {
            GameManager.Instance.UserSettings.AppRated = true;
        }
        // The coroutine is found by its name, so the method must stay named close.
        StartCoroutine("close");
    }

    public void RateLater()
    {
        string eventName = "App Rate";
        Dictionary<string, object> customData = new Dictionary<string, object>()
            {
                {"Elección", "No lo realizó" }
            };
        Debug.Log(Analytics.CustomEvent(eventName, customData));
        // Declining also marks the app as rated.
        CloseRatePanel();
    }

    public IEnumerator close()
    {
        // Waits in unscaled time, so a timeScale of zero does not hold the panel open.
        yield return new WaitForSecondsRealtime(3);
        thankYouPanel.SetActive(false);
        gameObject.SetActive(false);
    }
}
