using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    /// <summary>
    /// UI element that drives a named virtual button from pointer down and up events.
    /// </summary>
    public class SimpleButton : MonoBehaviour, 
        IPointerUpHandler, 
        IPointerDownHandler
    {
        // Name of the virtual button
        public string ButtonName = "Jump";

        private VirtualButton _virtualButton;

        // Dynamically create and register virtual button when this component is enabled
        private void OnEnable()
        {
            // The same button is reused across enable cycles, so ButtonName is read only on the
            // first enable.
            _virtualButton = _virtualButton ?? new VirtualButton(ButtonName);
            CnInputManager.RegisterVirtualButton(_virtualButton);
        }

        // Remove virtual button when component is disabled
        private void OnDisable()
        {
            // Unregistered while disabled; OnEnable registers the same instance again.
            CnInputManager.UnregisterVirtualButton(_virtualButton);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _virtualButton.Release();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _virtualButton.Press();
        }
    }
}
