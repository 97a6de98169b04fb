/*
 * Its Start and Update are both empty, so it has no runtime effect.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class CameraTutorialHandler : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
