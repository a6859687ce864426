/*
 * Shows a tooltip panel near the cursor on request and hides it on close, listening to the
 * gameplay events only while enabled.
 */
using UnityEngine;
using TMPro;

public class Tooltip : MonoBehaviour
{
    [SerializeField] private GameObject tooltip;

    [SerializeField] private TMP_Text title;
    [SerializeField] private TMP_Text description;
    
    void OnEnable()
    {
        GameplayEvents.OnTooltipRequested += ShowTooltip;
        GameplayEvents.OnTooltipClosed += CloseTooltip;
    }

    void OnDisable()
    {
        GameplayEvents.OnTooltipRequested -= ShowTooltip;
        GameplayEvents.OnTooltipClosed -= CloseTooltip;
    }
    
    void ShowTooltip(string title, string description)
    {
        tooltip.SetActive(true);
        Vector3 offset = new Vector3(200, 100, 000);
        Vector3 mousePosition = Input.mousePosition;
        tooltip.transform.position = (mousePosition + offset);

        // Keeps the panel on screen near the right edge: on a 1920-wide screen, a cursor at x 1800
        // puts it at 2000, past 1720, so it moves to 1520.
        if (tooltip.transform.position.x > Screen.width - 200)
        {
            tooltip.transform.position = new Vector3(Screen.width - 400, tooltip.transform.position.y, tooltip.transform.position.z);
        }
        
        this.title.text = title;
        this.description.text = description;
    }
    
    void CloseTooltip()
    {
        tooltip.SetActive(false);
    }
}
