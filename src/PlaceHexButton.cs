/*
 * Shop button for one card prototype. Hovering shows the tooltip when the card costs more than the
 * current cash, and releasing selects the card for placement.
 */
using UnityEngine;
public class PlaceHexButton : MonoBehaviour
{
	public HexCard cardPrototype;

    void OnMouseEnter() {
    	if (cardPrototype.cost > GameManager.current.money) {
    		Tooltip.current.gameObject.SetActive(true);
    	}
    }
    void OnMouseExit() {
    	Tooltip.current.gameObject.SetActive(false);
    }
    void OnMouseUp() {
    	// Clicks do nothing while this component is disabled.
    	if (enabled) {
    		CardManager.current.SetCardNameToPlace(cardPrototype, this.gameObject);
    	}
    }
}
