/*
 * Pointer enter and exit callbacks combined with a tooltip request.
 */
using UnityEngine.EventSystems;

/// <summary>
/// Implementers must also define OnPointerEnter and OnPointerExit.
/// </summary>
public interface ITooltippable : IPointerEnterHandler, IPointerExitHandler
{
    void RequestTooltip();
}
