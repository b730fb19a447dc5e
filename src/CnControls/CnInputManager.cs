using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    /// <summary>
    /// Reads the engine's touches and keeps the registered virtual buttons by name.
    /// </summary>
    public static class CnInputManager
    {
        private static readonly Dictionary<string, VirtualButton> VirtualButtons = new Dictionary<string, VirtualButton>();

        public static int TouchCount
        {
            get { return Input.touchCount; }
        }

        public static Touch GetTouch(int touchIndex)
        {
            return Input.GetTouch(touchIndex);
        }

        public static void RegisterVirtualButton(VirtualButton virtualButton)
        {
            VirtualButtons[virtualButton.Name] = virtualButton;
        }

        public static void UnregisterVirtualButton(VirtualButton virtualButton)
        {
            VirtualButtons.Remove(virtualButton.Name);
        }

        // False when no button of that name is registered.
        public static bool GetButton(string buttonName)
        {
            VirtualButton virtualButton;
            return VirtualButtons.TryGetValue(buttonName, out virtualButton) && virtualButton.IsPressed;
        }
    }
}
