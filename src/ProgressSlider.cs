/*
 * Slider that is visible only while progress lies strictly between 0 and maxValue, so it hides at
 * 0 and at maxValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressSlider : Slider, IProgressable
{
    public void SetProgress(float progress)
    {
        value = progress;
        if(value >= maxValue || value <= 0f)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}
