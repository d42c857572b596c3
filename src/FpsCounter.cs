/*
 * Measures frames per second. Refresh is called once per drawn frame and Update adds the elapsed
 * game time. Once a full second has built up, the frame count becomes the shown FPS and the count
 * starts again. Draw writes the FPS and EntityManager's entity count using the font given to
 * CreatFpsCounter, so CreatFpsCounter must be called first.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sprite_testing
{
    static class FpsCounter
    {
        #region Attribut
        private static SpriteFont m_CounterText = null;

        private static float m_TotaleFrames = 0;
        private static float m_ElapsedTime = 0;
        private static float m_FPS = 0;

        #endregion

        #region Accesseurs
        public static SpriteFont CounterText
        {
            get { return m_CounterText; }
                   
        }

        public static float TotaleFrames
        {
            get {return m_TotaleFrames;}
            set {m_TotaleFrames = value;}
        }

        public static float ElapsedTime
        {
            get { return m_ElapsedTime; }
            set { m_ElapsedTime = value; }
        }

        public static float Fps
        {
            get { return m_FPS; }
            set { m_FPS = value; }
        }


        #endregion

        #region Methods

        public static void CreatFpsCounter(SpriteFont NewFpsCounterText)
        {
            m_CounterText = NewFpsCounterText;
            m_TotaleFrames = 0;
            m_ElapsedTime =0;
            m_FPS = 0;

            
        }

        public static void Update(GameTime gameTime)
        {
            m_ElapsedTime+= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            // Example: 62 Refresh calls before the total reaches 1000 ms give an Fps of 62. Any
            // time beyond 1000 ms is dropped rather than carried into the next window.
            if (m_ElapsedTime >= 1000)
            {
                m_ElapsedTime = 0;
                m_FPS = m_TotaleFrames;
                m_TotaleFrames =0;
            }

            
        }

        public static  void Refresh()
        {
            // One count for each drawn frame.
            m_TotaleFrames++;
        }

        public static void Draw( SpriteBatch spriteBatch, Vector2 NewPosition, Color NewColor)
        {
            spriteBatch.DrawString(m_CounterText,"FPS: "+m_FPS+" \nEntity number: "+EntityManager.Count, NewPosition, NewColor);
        }


        #endregion

    }
}
