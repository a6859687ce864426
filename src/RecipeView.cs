/*
 * Scene object for a finished dish. Hovering requests a tooltip built from the recipe's title and
 * type. StopDrag delivers the dish to an enemy under the cursor, or otherwise hands it to physics.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RecipeView : MonoBehaviour, ITooltippable, IPointerEnterHandler, IPointerExitHandler
{
    public Recipe recipe;
    
    public void RequestTooltip()
    {
        GameplayEvents.TooltipRequested(recipe.Title+ " (" + recipe.type.ToString() + ")", "Finished plate of " + recipe.type.ToString() + " flavor.");
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        RequestTooltip();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        GameplayEvents.TooltipClosed();
    }
    
    public void StopDrag()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        
        // Casts from the camera through the cursor up to 1000 units. A hit that is not tagged
        // Enemy does nothing more, and the dish is neither delivered nor released.
        if (Physics.Raycast(ray, out RaycastHit hit, 1000, Definitions.ENEMY_LAYER))
        {
            Debug.Log("Hit: " + hit.collider.name);
            if (hit.collider.CompareTag("Enemy"))
            {
                Debug.Log("Hit enemy");
                Enemy enemy = hit.collider.GetComponent<Enemy>();
                if (recipe.Data.saladPerk.Unlocked)
                {
                    enemy.RemoveSalad();
                }

                enemy.Deliver(recipe);
                GameplayEvents.TooltipClosed();
                Destroy(gameObject);
            }
        }
        else
        {
            GetComponent<Rigidbody>().isKinematic = false;
        }
    }
}
