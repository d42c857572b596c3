/*
 * Declares an empty PlayerShip class with only a parameterless constructor.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Sprite_testing
{
    class PlayerShip
    {
        public PlayerShip()
        { }
    }
}
