/*
 * Tooltip that registers itself as current, hides at start and follows the mouse while shown.
 */
using UnityEngine;
public class Tooltip : MonoBehaviour
{
    public static Tooltip current;
    
    void Start() {
    	// current is null until Start runs, which happens only if the object starts active.
    	current = this;
    	this.gameObject.SetActive(false);
    }

    void OnEnable() {
    	// Moves to the pointer as soon as the tooltip is shown, not a frame later.
    	GetComponent<RectTransform>().anchoredPosition = Input.mousePosition;
    }

    void Update()
    {
        GetComponent<RectTransform>().anchoredPosition = Input.mousePosition;
    }
}
