/*
 * Keeps a rectangle for collision tests that can be shrunk evenly from each side by a horizontal
 * and a vertical pixel cut. It also holds flags for whether it collides and whether it should be
 * shown. Both constructors build a one-pixel texture in the current box colour for drawing the
 * box. The cuts take effect only when CollisionBoxbound is read and never change the stored
 * rectangle.
 */
using System.Runtime;

///USING SYSTEM PLUGINS

using Microsoft.Xna.Framework;
//classes between framework and graphic are in graphic
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

//GAMEFRAMWORK PLUGINS
namespace Sprite_testing
{
    class CollisionBox
    {
        private Color m_CollisionBoxColor = Color.Green;
        private Rectangle m_CollisionBox;
        private Texture2D m_CollisionBoxSurface;
        private int m_CollisionBoxResizeX;
        private int m_CollisionBoxResizeY;

        public int HorizontalCollisionBoxResizeByPixel
        {
            get { return m_CollisionBoxResizeX; }
            set { m_CollisionBoxResizeX = value; }
        }
        public int VerticalCollisionBoxResizeByPixel
        {
            get { return m_CollisionBoxResizeY; }
            set { m_CollisionBoxResizeY = value; }
        }
        private bool m_Collidable = true;
        public bool IsCollidable
        {
            get { return m_Collidable; }
            set { m_Collidable = value; }
        }

        #region showCollisionBox
        //Graphic resources

        private bool m_VisibleCollisionBox = false;

        public bool IsCollisionBoxVisible
        {
            get { return m_VisibleCollisionBox; }
            set { m_VisibleCollisionBox = value; }
        }

        public Color CollisionBoxColor
        {
            get { return m_CollisionBoxColor; }
            set { m_CollisionBoxColor = value; }
        }

        #endregion
        /// <summary>
        /// The uncut rectangle, which the owner moves with its frame.
        /// </summary>
        public Rectangle CollisionBoxRectangle
        {
            get { return m_CollisionBox; }
            set { m_CollisionBox = value; }
        }
        /// <summary>
        /// The cut is taken from both sides: a box (10,20,100,50) with cuts 5 and 3 gives
        /// (15,23,90,44), and negative cuts grow the box.
        /// </summary>
        public Rectangle CollisionBoxbound
        {
            get
            {
                return new Rectangle(m_CollisionBox.X + m_CollisionBoxResizeX, m_CollisionBox.Y + m_CollisionBoxResizeY,
                                        m_CollisionBox.Width - (m_CollisionBoxResizeX*2),
                                        m_CollisionBox.Height - (m_CollisionBoxResizeY*2));
            }
        }

        public CollisionBox(GraphicsDevice NewGraphicsDevice, Rectangle NewRectangle)
        {
            m_CollisionBox = NewRectangle;
            // The pixel is filled once here with the colour held at that moment, so later changes
            // to CollisionBoxColor don't touch this texture.
            m_CollisionBoxSurface = new Texture2D(NewGraphicsDevice, 1, 1);
            m_CollisionBoxSurface.SetData(new Color[1] { m_CollisionBoxColor });

        }

        public CollisionBox(GraphicsDevice NewGraphicsDevice, int NewX, int NewY, int NewWidth, int NewHeight)
        {
            m_CollisionBox = new Rectangle(NewX, NewY, NewWidth, NewHeight);
            m_CollisionBoxSurface = new Texture2D(NewGraphicsDevice, 1, 1);
            m_CollisionBoxSurface.SetData(new Color[1] { m_CollisionBoxColor });

        }

        /// <summary>
        /// Replaces the current cuts rather than adding to them; the stored rectangle stays
        /// unchanged.
        /// </summary>
        public void ResizeCollisionBox(int NewHorizontalCut, int NewVerticalCut)
        {
            m_CollisionBoxResizeX = NewHorizontalCut;
            m_CollisionBoxResizeY = NewVerticalCut;

        }

        /// <summary>
        /// Stretches the one-pixel surface over the cut box, tinted with TestColor.test.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(m_CollisionBoxSurface, CollisionBoxbound, TestColor.test);
        }

        

    }
}
