/*
 * Holds a BtnState value and receives pointer down and up events, whose handlers do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public BtnState btnState;

    public void OnPointerUp(PointerEventData data) { }
    public void OnPointerDown(PointerEventData data) { }
}
