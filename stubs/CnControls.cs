// Stand-in for the CN Controls on-screen joystick: GetAxis reads where the host holds it.
namespace CnControls
{
    public static class CnInputManager
    {
        static float horizontal, vertical;

        public static float GetAxis(string axisName)
        {
            return axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0f;
        }

        /// <summary>The host: hold the joystick at these values; 0, 0 lets it go.</summary>
        public static void Hold(float h, float v)
        {
            horizontal = h;
            vertical = v;
        }
    }
}
