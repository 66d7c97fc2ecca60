using Microsoft.Xna.Framework;

namespace LeapOfFaith
{
    /// <summary>
    /// Screen size in pixels; Witch.cs uses the same 1024 and 682 as literals.
    /// </summary>
    enum CONSTANTS
    {
        ScreenWidth = 1024,
        ScreenHeight = 682
    }
}
