/*
 * Holds one shared, writable colour that starts as white, for use across the game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sprite_testing
{
    public static class TestColor
    {
        public static Color test = Color.White;
    }
}
