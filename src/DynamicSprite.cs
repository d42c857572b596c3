/*
 * An entity of the world: a SpriteAnimation that steps toward its target at its speed, or along a
 * path of nodes, with a CollisionBox that follows its frame. EntityManager updates and draws it and
 * records the areas it touches; CollisionManager tells it of the entities it collides with.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sprite_testing
{
    /// <summary>
    /// A moving, animated sprite with a collision box.
    /// </summary>
    class DynamicSprite
    {
        #region Attributs

        private SpriteAnimation m_Sprite;
        private CollisionBox m_CollisionBox;

        private Vector2 m_Target;
        private float m_Speed = 0f;
        private bool m_IsMoving = true;

        private List<Vector2> m_PathNodes = new List<Vector2>();
        private int m_PathNodeIndex = 0;
        private bool m_IsFollowingPath = true;
        private bool m_IsLoopingPath = false;
        private string m_EndPathAnimationName = null;

        private bool m_IsActive = true;
        private bool m_IsVisible = true;

        private List<int> m_LocationAreasIndex = new List<int>();

        #endregion

        #region Accesseurs

        public SpriteAnimation Sprite
        {
            get { return m_Sprite; }
        }

        /// <summary>
        /// Set through the sprite, so that AutoRotate turns it to face each move; the collision box
        /// takes the frame as drawn, centred on the new position.
        /// </summary>
        public Vector2 Position
        {
            get { return m_Sprite.Position; }
            set
            {
                m_Sprite.Position = value;
                m_CollisionBox.CollisionBoxRectangle = new Rectangle((int)(value.X - m_Sprite.Centre.X), (int)(value.Y - m_Sprite.Centre.Y),
                                                                        m_Sprite.Width, m_Sprite.Height);
            }
        }

        public Vector2 Target
        {
            get { return m_Target; }
            set { m_Target = value; }
        }

        public float Speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public bool IsMoving
        {
            get { return m_IsMoving; }
            set { m_IsMoving = value; }
        }

        public bool IsFollowingPath
        {
            get { return m_IsFollowingPath; }
            set { m_IsFollowingPath = value; }
        }

        public bool IsLoopingPath
        {
            get { return m_IsLoopingPath; }
            set { m_IsLoopingPath = value; }
        }

        public string EndPathAnimationName
        {
            get { return m_EndPathAnimationName; }
            set { m_EndPathAnimationName = value; }
        }

        public bool IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }

        public bool IsVisible
        {
            get { return m_IsVisible; }
            set { m_IsVisible = value; }
        }

        public bool IsCollisionBoxVisible
        {
            get { return m_CollisionBox.IsCollisionBoxVisible; }
            set { m_CollisionBox.IsCollisionBoxVisible = value; }
        }

        /// <summary>
        /// The box that collisions are tested with: the frame cut by ResizeCollisionBox.
        /// </summary>
        public Rectangle CollisionBox
        {
            get { return m_CollisionBox.CollisionBoxbound; }
        }

        public Vector2 UpperLeftCorner
        {
            get { return new Vector2(CollisionBox.Left, CollisionBox.Top); }
        }

        public Vector2 UpperRightCorner
        {
            get { return new Vector2(CollisionBox.Right, CollisionBox.Top); }
        }

        public Vector2 BottomLeftCorner
        {
            get { return new Vector2(CollisionBox.Left, CollisionBox.Bottom); }
        }

        public Vector2 BottomRightCorner
        {
            get { return new Vector2(CollisionBox.Right, CollisionBox.Bottom); }
        }

        /// <summary>
        /// The indices of the areas that the entity touches in this frame.
        /// </summary>
        public List<int> LocationAreasIndex
        {
            get { return m_LocationAreasIndex; }
        }

        #endregion

        #region Constructeurs

        public DynamicSprite(GraphicsDevice NewGraphicsDevice, Texture2D NewSpriSheet)
        {
            m_Sprite = new SpriteAnimation(NewSpriSheet);
            m_CollisionBox = new CollisionBox(NewGraphicsDevice, Rectangle.Empty);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a node at the end of the path
        /// </summary>
        public void AddPathNode(int NewX, int NewY)
        {
            m_PathNodes.Add(new Vector2(NewX, NewY));
        }

        public void ResizeCollisionBox(int NewHorizontalCut, int NewVerticalCut)
        {
            m_CollisionBox.ResizeCollisionBox(NewHorizontalCut, NewVerticalCut);
        }

        public void AddNewAreaLocationIndex(int NewAreaIndex)
        {
            if (!m_LocationAreasIndex.Contains(NewAreaIndex))
                m_LocationAreasIndex.Add(NewAreaIndex);
        }

        /// <summary>
        /// Takes the entity out of play: it is neither updated nor drawn any more.
        /// </summary>
        public void Destroy()
        {
            m_IsActive = false;
            m_IsVisible = false;
        }

        public void OnCollide(DynamicSprite NewEntity)
        {
            TestColor.test = Color.Red;
        }

        /// <summary>
        /// Steps Speed pixels toward the target, landing on it when it is no further than one step.
        /// A sprite that follows its path takes the next node as target once it stands on its target.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // The areas are found again from this frame's position.
            m_LocationAreasIndex.Clear();
            if (m_IsMoving)
            {
                if (m_IsFollowingPath && Position == m_Target)
                {
                    if (m_IsLoopingPath && m_PathNodeIndex == m_PathNodes.Count && m_PathNodes.Count > 0)
                        m_PathNodeIndex = 0;
                    if (m_PathNodeIndex < m_PathNodes.Count)
                    {
                        m_Target = m_PathNodes[m_PathNodeIndex];
                        m_PathNodeIndex++;
                    }
                    else
                    {
                        // The path ends here, and the end animation is set once.
                        m_IsFollowingPath = false;
                        if (!string.IsNullOrEmpty(m_EndPathAnimationName))
                            m_Sprite.CurrentAnimationName = m_EndPathAnimationName;
                    }
                }

                // A sprite that stands on its target is left alone: setting the same position
                // again would turn it back to angle 0.
                Vector2 Way = m_Target - Position;
                if (Way.Length() > m_Speed)
                    Position += Vector2.Normalize(Way) * m_Speed;
                else if (Way != Vector2.Zero)
                    Position = m_Target;
            }
            m_Sprite.Update(gameTime);
        }

        public void Draw(SpriteBatch spriteBatch, GraphicsDevice NewGraphicsDevice)
        {
            m_Sprite.Draw(spriteBatch);
            if (m_CollisionBox.IsCollisionBoxVisible)
                m_CollisionBox.Draw(spriteBatch);
        }

        #endregion
    }
}
