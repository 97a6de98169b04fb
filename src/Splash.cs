using UnityEngine;
public class Splash : MonoBehaviour
{
    public float time = 0.1f;
    public OnSplashEndDLG OnSplashEnd;

    public void Init()
    {
        // The delay is passed by name to Wait, so renaming Wait breaks the string-based
        // StartCoroutine call.
        StartCoroutine("Wait", time);
    }

    /// <summary>
    /// Hide is called by the animation event at the end of the Splash animation; OnSplashEnd may be
    /// null.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
        if (OnSplashEnd != null)
            OnSplashEnd();
    }

    System.Collections.IEnumerator Wait(float sec)
    {
        yield return new WaitForSeconds(sec);
        GetComponent<Animator>().Play("Splash");
    }

    public delegate void OnSplashEndDLG();
}
