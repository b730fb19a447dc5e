/*
 * Routes pointer presses and releases to a set of directional axis areas. A press goes to every
 * axis whose rectangle contains the screen point, and a release is offered to every axis with the
 * pointer id.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class Dpad : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public DpadAxis[] DpadAxis;

        public Camera CurrentEventCamera { get; set; }

        private void Awake()
        {
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Keeps the previous camera when the event carries none, so hit tests still use the
            // camera DpadInputHelper assigned.
            CurrentEventCamera = eventData.pressEventCamera ?? CurrentEventCamera;

            foreach (var dpadAxisData in DpadAxis)
                // If the touch down point is on some axis area, then let this axises handle input
                if (RectTransformUtility.RectangleContainsScreenPoint(dpadAxisData.RectTransform, eventData.position, CurrentEventCamera))
                    dpadAxisData.Press(eventData.position, CurrentEventCamera, eventData.pointerId);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            foreach (var dpadAxisData in DpadAxis)
                dpadAxisData.TryRelease(eventData.pointerId);
        }
    }
}
