/*
 * Clickable grid spot that asks CardManager to place a card at its coordinates when the mouse is
 * released without dragging.
 */
using UnityEngine;
public class HexLegal : MonoBehaviour
{
	public int x;
	public int y;
    private bool isDragging = false;
    private Vector3 lastMousePos;
    void Update() {
    	if (!Input.GetMouseButton(0)) {
            isDragging = false;
        } else if (!Input.GetMouseButtonDown(0) && lastMousePos != Input.mousePosition) {
            isDragging = true;
        }
    	lastMousePos = Input.mousePosition;
    }
    void OnMouseUp()
    {
        if (isDragging)
            return;
        CardManager.current.PlaceCard(x, y, this);
    }
}
