namespace CnControls
{
    /// <summary>
    /// A named on-screen button that controls press and release.
    /// </summary>
    public class VirtualButton
    {
        public string Name { get; private set; }

        public bool IsPressed { get; private set; }

        public VirtualButton(string name)
        {
            Name = name;
        }

        public void Press()
        {
            IsPressed = true;
        }

        public void Release()
        {
            IsPressed = false;
        }
    }
}
