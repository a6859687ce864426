using UnityEngine;

/// <summary>
/// Moves the game on to the evening; the fight itself is started by the DayManager.
/// </summary>
public class ChangeScene : MonoBehaviour
{
    public void GoToEvening()
    {
        DayManager.instance.StartEvening();
    }
}
