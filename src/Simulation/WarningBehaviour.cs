/*
 * Blinks a warning when the player crosses a trigger, with the meaning set by the parent's tag.
 * Under "Terrain", entering shows the warning and leaving hides it. Under "Limit Bound" the
 * reverse holds, so leaving the allowed area warns. The image and its child text fade in and out
 * in a loop until deactivated.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Simulation
{
    public class WarningBehaviour : MonoBehaviour
    {
        public Image warningImage;
        public TextMeshProUGUI warningText;

        private Coroutine _cr;

        private void OnTriggerExit(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                // Each trigger needs a parent; a parent with neither tag is ignored.
                if(gameObject.GetComponent<Transform>().parent.CompareTag("Terrain")) {
                    deactivateWarning();
                }
                else if (gameObject.GetComponent<Transform>().parent.CompareTag("Limit Bound"))
                {
                    activateWarning();
                }    
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                if (gameObject.GetComponent<Transform>().parent.CompareTag("Terrain"))
                {
                    activateWarning();
                }
                else if (gameObject.GetComponent<Transform>().parent.CompareTag("Limit Bound"))
                {
                    deactivateWarning();
                }
            }
        }

        private void activateWarning()
        {   
            warningImage.gameObject.SetActive(true);
            _cr = StartCoroutine(animateWarning());
        }

        private IEnumerator animateWarning()
        {
            // The colours are copied once, so only alpha changes and the editor's RGB is kept.
            Color imageColor = warningImage.color;

            TextMeshProUGUI text = warningImage.gameObject.GetComponentInChildren<TextMeshProUGUI>();
            Color textColor = text.color;

            while (true)
            {
                // Each half-pulse takes about 100 frames in 0.01 steps, so its pace follows the
                // frame rate.
                for (float f = 0f; f < 1f; f += 0.01f)
                {
                    imageColor.a = f;
                    warningImage.color = imageColor;

                    textColor.a = f;
                    text.color = textColor;

                    yield return null;
                }

                for (float f = 1f; f >= 0f; f -= 0.01f)
                {
                    imageColor.a = f;
                    warningImage.color = imageColor;

                    textColor.a = f;
                    text.color = textColor;

                    yield return null;
                }
            }
        }

        private void deactivateWarning() {
            // An exit can arrive before any activation, when no coroutine has started. After
            // stopping, the next activation restarts the fade from 0.
            if (_cr != null) {
                StopCoroutine(_cr);
            }

            warningImage.gameObject.SetActive(false);
        }

    }
}
