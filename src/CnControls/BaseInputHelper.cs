using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    /// <summary>
    ///     This class handle pointer events and pass them to TouchPad/ButtonInput
    /// </summary>
    public class BaseInputHelper : MonoBehaviour
    {
        protected PointerEventData PointerEventDataCache;

        protected int LastFingerId = -1;

        protected Camera UiRootCamera;

        protected virtual void Awake()
        {
            // One event object is reused for every pointer, bound to the first EventSystem found.
            PointerEventDataCache = new PointerEventData(FindObjectOfType<EventSystem>());
            // Throws if no Canvas is a parent.
            UiRootCamera = GetComponentInParent<Canvas>().worldCamera;
        }
    }
}
