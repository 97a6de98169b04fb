/*
 * Counts a scenario's seconds down once per second, shows them as minutes and seconds, and calls
 * ScenarioView.handleScenarioOutOfTime when the count reaches zero. Other code pauses and resumes
 * it by stopping and restarting the named coroutine, and adjusts the count through SecondsLeft.
 */
using TMPro;
using UnityEngine;
using System.Collections;
using System;


public class Timer : MonoBehaviour
{
    public TextMeshProUGUI timerText;
    private int secondsLeft;
    Animation _anim;

    public int SecondsLeft { 
        get => secondsLeft; 
        set {
            // A gain flashes green and anything else, including no change, flashes red; the color
            // returns to white two seconds later, and the text itself updates at the next tick.
            if (value > secondsLeft)
                timerText.color = Color.green;
            else
                timerText.color = Color.red;
            _anim.Play();
            StartCoroutine("waitASec");
            secondsLeft = value;
        } 
    }
    private void Awake()
    {
        _anim = timerText.GetComponent<Animation>();
    }
    public void startTimer(int time) {
        secondsLeft = time;
        StartCoroutine("timeLeft");
        TimeSpan t = new TimeSpan(0, 0, secondsLeft);
        // Example: 125 seconds shows "2:05".
        timerText.text = string.Format("{0}:{1:00}", (int)t.TotalMinutes, t.Seconds);
    }       

    IEnumerator timeLeft() {
        while (secondsLeft > 0) {
            yield return new WaitForSeconds(1f);
            secondsLeft--;
            TimeSpan t = new TimeSpan(0, 0, secondsLeft);
            timerText.text = string.Format("{0}:{1:00}", (int)t.TotalMinutes, t.Seconds);
        }
        ScenarioView.Instance.handleScenarioOutOfTime();
    }
    public void stopTimer() {
	    StopCoroutine("timeLeft");
    }
    public void resumeTimer() {
	    // A restart waits a full second before the next decrement, so any partial second left at
	    // the pause is dropped.
	    StartCoroutine("timeLeft");
    }

    IEnumerator waitASec() {
        yield return new WaitForSeconds(2);
        timerText.color = Color.white;
    }
}
