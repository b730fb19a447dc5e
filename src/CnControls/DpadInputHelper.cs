/*
 * Feeds the Dpad each frame from polled touches and the left mouse button, reusing the one cached
 * PointerEventData from BaseInputHelper. Awake runs base.Awake first so that the cache and the
 * canvas camera exist before the camera is handed to the Dpad.
 */
using UnityEngine;

namespace CnControls
{
    /// <summary>
    ///     This component pass pointer events to DPad, and DPad uses them
    /// </summary>
    public class DpadInputHelper : BaseInputHelper
    {
        private Dpad _linkedDpad;

        protected override void Awake()
        {
            base.Awake();

            _linkedDpad = GetComponent<Dpad>();
            _linkedDpad.CurrentEventCamera = UiRootCamera;
        }

        private void Update()
        {
            for (var touchIndex = 0; touchIndex < CnInputManager.TouchCount; touchIndex++)
            {
                var touch = CnInputManager.GetTouch(touchIndex);

                PointerEventDataCache.position = touch.position;
                PointerEventDataCache.pointerId = touch.fingerId;

                if (touch.phase == TouchPhase.Began)
                {
                    _linkedDpad.OnPointerDown(PointerEventDataCache);
                    // Returning here forwards at most one began or ended touch per frame. The
                    // mouse is also skipped in that frame.
                    return;
                }

                if (touch.phase == TouchPhase.Ended)
                {
                    _linkedDpad.OnPointerUp(PointerEventDataCache);
                    return;
                }
            }

            PointerEventDataCache.position = Input.mousePosition;
            // The mouse always uses pointer id 255, so its press and its release carry the same
            // id.
            PointerEventDataCache.pointerId = 255;

            if (Input.GetMouseButtonDown(0))
            {
                _linkedDpad.OnPointerDown(PointerEventDataCache);
                return;
            }

            if (Input.GetMouseButtonUp(0))
            {
                _linkedDpad.OnPointerUp(PointerEventDataCache);
            }
        }
    }
}
