/*
 * Outlines its renderers while the pointer is over the object by setting the _IsSelected shader
 * float to 1 or 0 on every material. SetCanHighlight stops new outlines and clears any current
 * one, while SetLocked freezes the outline in its current state by ignoring pointer enter and
 * exit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;


public class Highlightable : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler
{       
    /// <summary>
    /// When false, hovering adds no outline, but leaving the object still clears one.
    /// </summary>
    bool canBeHighlighted = true;
    bool locked = false;
    [SerializeField]
    List<Renderer> highlightableRenderers = new List<Renderer>();


    public void OnPointerEnter(PointerEventData eventData)
    {   
        if(locked) return;

        if (canBeHighlighted)
        {
            SetOutline(true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if(locked) return;
        SetOutline(false);
    }

    public void SetOutline(bool active)
    {
        if (active)
        {
            foreach (var renderer in highlightableRenderers)
            {
                // Reading materials gives this renderer its own material instances, so other
                // objects that share the material are not outlined.
                foreach (var material in renderer.materials)
                {
                    material.SetFloat(Shader.PropertyToID("_IsSelected"), 1);
                }
            }
        }
        else
        {
            foreach (var renderer in highlightableRenderers)
            {
                foreach (var material in renderer.materials)
                {
                    material.SetFloat(Shader.PropertyToID("_IsSelected"), 0);
                }
            }
        }
    }

    public void SetCanHighlight(bool value)
    {
        canBeHighlighted = value;
        
        if(!value)
            SetOutline(false);
    }

    public void SetLocked(bool value)
    {
        locked = value;
    }
}
