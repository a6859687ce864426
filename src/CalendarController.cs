using UnityEngine;

/// <summary>
/// The calendar; the pause menu destroys it through instance on its way back to the menu.
/// </summary>
public class CalendarController : MonoBehaviour
{
    public static CalendarController instance;

    private void Awake()
    {
        instance = this;
    }
}
