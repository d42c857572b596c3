/*
 * Describes one timed clip on a sprite sheet: a frame-sized source rectangle, a frame count and a
 * time per frame. Update adds up elapsed seconds and steps the frame index. The index wraps back
 * to 0, and each full pass is counted in PlayCount. A caller can read PlayCount together with
 * NextAnim to chain clips. FrameRectangle turns the current index into the source area to draw.
 */
using Microsoft.Xna.Framework;

namespace Sprite_testing
{
    class FrameAnimation : System.ICloneable
    {
        private Rectangle m_InitialRect;
        public Rectangle FrameRectangle
        {
            get { return new Rectangle(m_InitialRect.X + (m_InitialRect.Width * m_CurrentFrame),
                                        m_InitialRect.Y,
                                        m_InitialRect.Width, m_InitialRect.Height); }
        }
        
        private int m_FrameCount = 1;
        public int FrameCount 
        { get { return m_FrameCount; } set { m_FrameCount = value; } }
        
        int m_CurrentFrame = 0;
        /// <summary>
        /// Clamps into 0..FrameCount-1, so with 4 frames setting 7 gives 3 and setting -1 gives 0.
        /// </summary>
        public int CurrentFrame
        { get { return m_CurrentFrame; } set { m_CurrentFrame = MathHelper.Clamp(value, 0, m_FrameCount - 1); } }
        
        private float m_FrameTime = 0.2f;
        public float FrameTime { get { return m_FrameTime; } set { m_FrameTime = value; } }

        private float m_FrameTimer = 0f;
        public float FrameTimer { get { return m_FrameTimer; } set { m_FrameTimer = value; } }

        public int FrameWidth { get { return m_InitialRect.Width ; } }
        public int FrameHeight { get { return m_InitialRect.Height; } }

        
        private int m_PlayCount = 0;
        public int PlayCount { get { return m_PlayCount; } set { m_PlayCount = value; } }
        
        private string m_NextAnim = null;
        public string NextAnim { get { return m_NextAnim; } set { m_NextAnim = value; } }


        //Constructors
        public FrameAnimation(Rectangle NewInitialRect, int NewFrames)
        {
            m_InitialRect = NewInitialRect;
            m_FrameCount = NewFrames;
        }
        public FrameAnimation(int NewX, int NewY, int NewWidth, int NewHeight, int NewFrames)
        {
            m_InitialRect = new Rectangle(NewX, NewY, NewWidth, NewHeight);
            m_FrameCount = NewFrames;
        }
        public FrameAnimation(int NewX, int NewY, int NewWidth, int NewHeight, int NewFrames, float NewFrameTime)
        {
            m_InitialRect = new Rectangle(NewX, NewY, NewWidth, NewHeight);
            m_FrameCount = NewFrames;
            m_FrameTime = NewFrameTime;
        }
        public FrameAnimation(int NewX, int NewY, int NewWidth, int NewHeight, int NewFrames, float NewFrameTime, string NewNextAnim)
        {
            m_InitialRect = new Rectangle(NewX, NewY, NewWidth, NewHeight);
            m_FrameCount = NewFrames;
            m_FrameTime = NewFrameTime;
            m_NextAnim = NewNextAnim;
        }

        /// <summary>
        /// Called once per game tick; at 60 ticks a second each tick adds about 0.0167 s, so a 0.2
        /// s frame advances on roughly the twelfth tick.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            m_FrameTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (m_FrameTimer >= m_FrameTime)
            {
                // The timer drops back to 0 rather than keeping the overshoot, so leftover time
                // never carries into the next frame.
                m_FrameTimer = 0;
                m_CurrentFrame = (m_CurrentFrame + 1) % m_FrameCount;
                // Landing on 0 means a full pass just ended: with 3 frames the index runs 0,1,2,0,
                // and PlayCount rises by one on that last step.
                if (m_CurrentFrame == 0) m_PlayCount = MathHelper.Min(m_PlayCount + 1, int.MaxValue);
            }
        }

        /// <summary>
        /// The copy takes only the layout, timing and next clip name; it starts at frame 0 with a
        /// zero timer and a zero play count.
        /// </summary>
        object System.ICloneable.Clone()
        {
            return new FrameAnimation(m_InitialRect.X, m_InitialRect.Y, m_InitialRect.Width, m_InitialRect.Height,
                                        m_FrameCount, m_FrameTime, m_NextAnim);
        }
    }
}
