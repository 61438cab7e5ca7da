using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Gives a UI Image press feedback, either swapping sprites or tinting red while held and white on
/// release.
/// </summary>
public class TintSprite : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public Sprite spriteNormal; 
	public Sprite spritePressed; 
	public TransitionType transitionType;

	public void OnPointerUp (PointerEventData data){
		
		// Any other transition type leaves the image unchanged.
		switch(transitionType){
		case TransitionType.sprite:
			GetComponent<UnityEngine.UI.Image>().sprite = spriteNormal;
			break;
		case TransitionType.tintColor:
			GetComponent<UnityEngine.UI.Image>().color = Color.white;
			break;
		}
	}

	public void OnPointerDown (PointerEventData data){
		
		switch(transitionType){
		case TransitionType.sprite:
			GetComponent<UnityEngine.UI.Image>().sprite = spritePressed;
			break;
		case TransitionType.tintColor:
			GetComponent<UnityEngine.UI.Image>().color = Color.red;
			break;
		}
	}
}
