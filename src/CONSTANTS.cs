using Microsoft.Xna.Framework;

namespace LeapOfFaith
{
    /// <summary>
    /// Screen size in pixels.
    /// </summary>
    enum CONSTANTS
    {
        ScreenWidth = 1024,
        ScreenHeight = 682
    }
}
