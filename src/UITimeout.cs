/*
 * Counts up from zero each time the object is enabled, fills the progress image and percent text,
 * and fires EventTimeout once when time passes the limit.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITimeout : MonoBehaviour
{
    public Image imageProgess;
    public Text textPercent;
    public float timeout = 5;
    public event System.Action EventTimeout;
    float time;

    void OnEnable()
    {
        time = 0;
    }

    void Update()
    {
        if (time != timeout)
        {
            time += Time.deltaTime;
            if (time > timeout)
            {
                // Clamping time to timeout stops further updates, so the event fires once. End
                // uses the same stop without firing the event.
                time = timeout;
                if (null != EventTimeout)
                {
                    EventTimeout();
                }
            }
            float normal = time / timeout;
            SetProcess(normal);
        }
    }

    void SetProcess(float normal)
    {
        imageProgess.fillAmount = normal;
        if (null != textPercent)
        {
            // Example: 2.5 of 5 seconds shows 50%.
            textPercent.text = ((int)(normal * 100)) + "%";
        }
    }

    public void End()
    {
        time = timeout;
    }
}
