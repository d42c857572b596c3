/*
 * Draws a sprite from a sheet using named FrameAnimation clips, one of which is current at a time.
 * Update picks a first clip if none is set, advances it, and switches to the clip's NextAnim once
 * it has finished a pass. Every position change remembers the old position and, when AutoRotate is
 * on, turns the sprite to face the direction of that last move. Draw places the current frame with
 * its centre at Position, rotated by RotationAngle.
 */
using System;
using System.Runtime;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
//classes between framework and graphic are in graphic
using Microsoft.Xna.Framework.Graphics;

using Microsoft.Xna.Framework.Input;

//GAMEFRAMWORK PLUGINS

namespace Sprite_testing
{
    class SpriteAnimation
    {
        private Texture2D m_SpriteSheet;
        private Vector2 m_Position;
        private Vector2 m_LastPosition;
        private Vector2 m_Centre;
        /// <summary>
        /// Setting Position, X or Y all count as a move for rotation, from the position before it.
        /// </summary>
        public Vector2 Position
        {
            get { return m_Position; }
            set
            {
                m_LastPosition = m_Position;
                m_Position = value;
                UpdateRotation();
            }
        }

        public int X
        {
            get { return (int)m_Position.X; }
            set
            {
                m_LastPosition = m_Position;
                m_Position.X = value;
                UpdateRotation();
            }
        }
        public int Y
        {
            get { return (int)m_Position.Y; }
            set
            {
                m_LastPosition = m_Position;
                m_Position.Y = value;
                UpdateRotation();
            }
        }
        private string m_CurrentAnimName;

        /// <summary>
        /// Width, Height and Centre come from the most recently added clip, so all clips are drawn
        /// and boxed as if they shared that size.
        /// </summary>
        private int m_Width;
        private int m_Height;
        public int Width { get { return m_Width; } }
        public int Height { get { return m_Height; } }


        public Vector2 Centre { get { return m_Centre; } }

        private Boolean m_On = true;

        private Color m_TintColor = Color.White;

        Dictionary<string, FrameAnimation> AnimationList = new Dictionary<string, FrameAnimation>();

        //Constructors
        private float m_RotationAngle = 0f;
        private bool m_RotatedByPosition = false;
        public bool AutoRotate
        {
            get { return m_RotatedByPosition; }
            set { m_RotatedByPosition = value; }
        }
        public float RotationAngle
        {
            get { return m_RotationAngle; }
            set { m_RotationAngle = value; }
        }
        public SpriteAnimation(Texture2D NewTexture)
        {
            m_SpriteSheet = NewTexture;
        }

        /// <summary>
        /// The angle is the direction of the last move in screen space: from (0,0) to (3,3) it is
        /// pi/4, and moving up by one gives -pi/2. A move of zero length gives 0, so with
        /// AutoRotate on, setting the same position again turns the sprite back to angle 0.
        /// </summary>
        public void UpdateRotation()
        {
            if (m_RotatedByPosition) m_RotationAngle = (float)Math.Atan2(m_Position.Y - m_LastPosition.Y, m_Position.X - m_LastPosition.X);

        }

        /// <summary>
        /// Create an SpriteAnimation (animated Sprite)
        /// </summary>
        /// <param name="NewName">The name you want to put to this animation</param>
        /// <param name="NewX">x of the frame on the image</param>
        /// <param name="NewY">y of the frame on the image</param>
        /// <param name="NewWidth">Width of one frame of the animation</param>
        /// <param name="NewHeight">Height of one frame of the animation</param>
        /// <param name="NewFrames">Number of frames in the animation</param>
        /// <param name="NewFrameTime">Time(s) you want</param>
        public void AddAnimation(string NewName, int NewX, int NewY, int NewWidth, int NewHeight, int NewFrames, float NewFrameTime)
        {
            // Dictionary.Add throws an ArgumentException if a clip with this name already exists.
            AnimationList.Add(NewName, new FrameAnimation(NewX, NewY, NewWidth, NewHeight, NewFrames, NewFrameTime));
            m_Width = NewWidth;
            m_Height = NewHeight;
            m_Centre = new Vector2(m_Width * 0.5f, m_Height * 0.5f);
        }

        /// <summary>
        /// Create an SpriteAnimation (animated Sprite)
        /// </summary>
        /// <param name="NewName">The name you want to put to this animation</param>
        /// <param name="NewX">x of the frame on the image</param>
        /// <param name="NewY">y of the frame on the image</param>
        /// <param name="NewWidth">Width of one frame of the animation</param>
        /// <param name="NewHeight">Height of one frame of the animation</param>
        /// <param name="NewFrames">Number of frames in the animation</param>
        /// <param name="NewFrameTime">Time(s) you want</param>
        /// <param name="NewNextAnimationName">An animation is composed of several frames. 
        /// You can start the next animation by putting its name in this argument</param>
        public void AddAnimation(string NewName, int NewX, int NewY, int NewWidth, int NewHeight, int NewFrames, float NewFrameTime, string NewNextAnimationName)
        {
            AnimationList.Add(NewName, new FrameAnimation(NewX, NewY, NewWidth, NewHeight, NewFrames, NewFrameTime, NewNextAnimationName));
            m_Width = NewWidth;
            m_Height = NewHeight;
            m_Centre = new Vector2(m_Width * 0.5f, m_Height * 0.5f);
        }

        /// <summary>
        /// Return the animation. Accessor to Animation!
        /// </summary>
        /// <param name="NewName">The name of the animation you want!</param>
        /// <returns>The animation</returns>
        public FrameAnimation GetAnimationByName(string NewName)
        {
            // Returns null for an unknown name instead of throwing, unlike CurrentAnimation.
            if (AnimationList.ContainsKey(NewName)) return AnimationList[NewName];
            else return null;
        }

        /// <summary>
        /// Add a value to the position
        /// </summary>
        /// <param name="NewX">value to be added to the x position</param>
        /// <param name="NewY">value to be added to the y position</param>
        public void AddToPosition(int NewX, int NewY)
        {
            // Relative move: with AutoRotate on, (2,0) gives angle 0, since the displacement
            // passed here is exactly the one used for rotation.
            m_LastPosition = m_Position;
            m_Position.X += NewX;
            m_Position.Y += NewY;
            UpdateRotation();
        }

        public void MoveByPoint(int NewX, int NewY)
        {
            /// <summary>
            /// Put the Sprite at a absolute position.
            /// </summary>
            /// <param name="NewX">x coordinate of the new position</param>
            /// <param name="NewY">y coordinate of the new position</param>
            m_LastPosition = m_Position;
            m_Position.X = NewX;
            m_Position.Y = NewY;
            UpdateRotation();
        }

        public Boolean IsOn
        {
            get { return m_On; }
            set { m_On = value; }
        }

        public Color TintColor
        {
            get { return m_TintColor; }
            set { m_TintColor = value; }
        }

        /// <summary>
        /// Built from the truncated position and the size of the last-added clip.
        /// </summary>
        public Rectangle BoundingBox
        {
            get
            {
                return new Rectangle(X, Y, Width, Height);
            }
        }

        public Texture2D Texture
        { get { return m_SpriteSheet; } }

        public FrameAnimation CurrentAnimation
        {
            get
            {
                // An empty name gives null, but a non-empty name that was never added throws from
                // the dictionary lookup.
                if(!string.IsNullOrEmpty(m_CurrentAnimName))return AnimationList[m_CurrentAnimName];
                else return null;
            }
        }

        public string CurrentAnimationName
        {
            get { return m_CurrentAnimName; }
            set
            {
                m_CurrentAnimName = value;
                // Switching to a known clip restarts it at frame 0 with no completed passes; an
                // unknown name is still stored and the reset is skipped.
                if (AnimationList.ContainsKey(m_CurrentAnimName))
                {
                    AnimationList[m_CurrentAnimName].CurrentFrame = 0;
                    AnimationList[m_CurrentAnimName].PlayCount = 0;
                }
            }
        }

        public void Update(GameTime gameTime)
        {
            if (m_On)//if animated Sprite is on
            {
                if (CurrentAnimation == null)//if there is no animation playing
                {
                    if (AnimationList.Count > 0)
                    {
                        string[] keys = new string[AnimationList.Count];
                        AnimationList.Keys.CopyTo(keys, 0);
                        // Falls back to whichever name the dictionary enumerates first; with no
                        // clips at all, the sprite does nothing this tick.
                        CurrentAnimationName = keys[0];
                    }
                    else return;
                }

                CurrentAnimation.Update(gameTime);
                if (!string.IsNullOrEmpty(CurrentAnimation.NextAnim))//if animation has another animation set to play
                {
                    // Once the current clip wraps at least once, it hands over to NextAnim, whose
                    // frame and count the setter resets. The finished clip keeps its own count
                    // until it is selected again.
                    if (CurrentAnimation.PlayCount > 0)CurrentAnimationName = CurrentAnimation.NextAnim;//if this animation is done playing
                } 
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Centre is the origin, so Position is where the frame's centre lands and also the
            // pivot of the rotation; scale is 1 and no flip is applied.
            if(m_On)
            spriteBatch.Draw(m_SpriteSheet, m_Position, CurrentAnimation.FrameRectangle, TintColor, m_RotationAngle, m_Centre, 1f, SpriteEffects.None, 0f);
        }
    }
}
