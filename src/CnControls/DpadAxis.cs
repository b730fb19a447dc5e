using UnityEngine;

namespace CnControls
{
    /// <summary>
    /// One axis area of a d-pad: a press inside it sets the value to the multiplier (-1 or 1 for
    /// the two directions), and only the pointer that pressed it frees it again.
    /// </summary>
    public class DpadAxis : MonoBehaviour
    {
        public float AxisMultiplier = 1f;

        public float Value { get; private set; }

        public RectTransform RectTransform
        {
            get { return (RectTransform)transform; }
        }

        private int _lastFingerId = -1;

        public void Press(Vector2 screenPoint, Camera eventCamera, int pointerId)
        {
            Value = AxisMultiplier;
            _lastFingerId = pointerId;
        }

        public void TryRelease(int pointerId)
        {
            if (_lastFingerId == pointerId)
            {
                Value = 0f;
                _lastFingerId = -1;
            }
        }
    }
}
