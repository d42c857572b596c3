/*
 * Bullet sprite that adds nothing of its own and hands the device and sheet to its base
 * constructor.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Sprite_testing
{
    class Bullet : DynamicSprite
    {
        public Bullet(GraphicsDevice NewGraphicsDevice, Texture2D NewSpriSheet)
            : base(NewGraphicsDevice, NewSpriSheet)
        {

        }
    }
}
