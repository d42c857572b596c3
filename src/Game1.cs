/*
 * Runs the demo. LoadContent builds a mouse-steered tank, a path-following tank, two more tanks
 * and a character, registers them with EntityManager, installs an 8 by 5 grid of 100-pixel areas
 * and prepares a bullet. Each Update refreshes input, aims the mouse tank at the pointer and adds
 * the bullet on the Start action. It then updates the entities, runs the area pair tests and
 * dispatches the queued collisions, in that order. Draw clears the screen and draws the entities
 * and the FPS text in one SpriteBatch.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sprite_testing
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics = null;
        SpriteBatch spriteBatch = null;

        Texture2D TankSprite = null;
        Texture2D PeachSprite = null;


        DynamicSprite Tank = null;
        DynamicSprite Tank2 = null;
        DynamicSprite Tank3 = null;

        /// <summary>
        /// Built in LoadContent but put into the world only when Start is pressed. EntityManager
        /// ignores repeat adds, so later presses leave a single bullet.
        /// </summary>
        Bullet newbullet = null;

        List<DynamicSprite> TankList = null ;

        DynamicSprite MouseTank = null;
        DynamicSprite Peach = null;

        System.Random randomValue = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }
        /// <summary>
        /// Game initialization
        /// </summary>
        protected override void Initialize()
        {
            TankList = new List<DynamicSprite>();
            randomValue = new Random();
                      
            IsMouseVisible = true;
            base.Initialize();
        }
        /// <summary>
        /// Load the game content needed to initialize the game
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            TankSprite = Content.Load<Texture2D>(@"Textures\MulticolorTanks");
            PeachSprite = Content.Load<Texture2D>(@"Textures\PrincessCharacter");

            
            FpsCounter.CreatFpsCounter(Content.Load<SpriteFont>(@"kootenay"));

#region Tank controler by the mouse

            // This tank is added to EntityManager, so it is updated, drawn and tested for
            // collisions like the others.
            MouseTank = new DynamicSprite(GraphicsDevice, TankSprite);
            MouseTank.Sprite.AddAnimation("red", 0, 32, 32, 32, 8, 0.1f);
            MouseTank.Sprite.AddAnimation("yellow", 0, 64, 32, 32, 8, 0.1f);
            MouseTank.Sprite.AddAnimation("purpel", 0, 128, 32, 32, 8, 0.1f,"red");
            MouseTank.Sprite.AutoRotate = true;
            MouseTank.Position = new Vector2(400, 100);
            MouseTank.Target = MouseTank.Position;
            MouseTank.IsFollowingPath = false;
            MouseTank.EndPathAnimationName = "yellow";
            MouseTank.IsLoopingPath = false;
            MouseTank.Speed = 2;
            MouseTank.IsCollisionBoxVisible = true;
            MouseTank.ResizeCollisionBox(5, 5);
            EntityManager.AddEntityToWorld(MouseTank);
            #endregion

            #region Entity 1
            Tank = new DynamicSprite(GraphicsDevice, TankSprite);
            Tank.Sprite.AddAnimation("green", 0, 0, 32, 32, 8, 0.1f);
            Tank.Sprite.AutoRotate = true;
            Tank.Position = new Vector2(100, 100);
            Tank.Target = Tank.Position;
            Tank.AddPathNode(200, 200);
            Tank.AddPathNode(300, 300);
            Tank.AddPathNode(400, 200);
            Tank.AddPathNode(200, 100);
            Tank.Speed = 3f;
            Tank.IsLoopingPath = true;
            Tank.IsCollisionBoxVisible = true;
            Tank.ResizeCollisionBox(5, 5);
            EntityManager.AddEntityToWorld(Tank);
            #endregion

            #region Entity 2
             Tank2 = new DynamicSprite(GraphicsDevice, TankSprite);
            Tank2.Sprite.AddAnimation("yellow", 0, 64, 32, 32, 8, 0.1f);
            Tank2.Position = new Vector2(400, 200);
            Tank2.Target = Tank2.Position;
            Tank2.IsCollisionBoxVisible= true;
            Tank2.ResizeCollisionBox(5,5);
            EntityManager.AddEntityToWorld(Tank2);

            Tank3 = new DynamicSprite(GraphicsDevice, TankSprite);
            Tank3.Sprite.AddAnimation("yellow", 0, 64, 32, 32, 8, 0.1f);
            Tank3.Position = new Vector2(200, 200);
            Tank3.Target = Tank3.Position;
            Tank3.IsCollisionBoxVisible= true;
            Tank3.ResizeCollisionBox(5,5);
            EntityManager.AddEntityToWorld(Tank3);
            #endregion

#region Peach

            Peach = new DynamicSprite(GraphicsDevice, PeachSprite);
            Peach.Sprite.AddAnimation("LeftStop", 0, 0, 32, 64, 1, 0.1f);
            Peach.Sprite.AddAnimation("left", 0, 0, 32, 64, 4, 0.1f);
            Peach.Sprite.AddAnimation("rightstop", 0, 64, 32, 64, 1, 0.1f);
            Peach.Sprite.AddAnimation("right", 0, 64, 32, 64, 4, 0.1f);
            Peach.Sprite.CurrentAnimationName = "rightstop";
            Peach.Position = new Vector2(100, 200);
            Peach.Sprite.AutoRotate = false;
            Peach.IsFollowingPath = false;
            // Peach is added to EntityManager too, where it is drawn but stays still.
            Peach.IsMoving = false;
            EntityManager.AddEntityToWorld(Peach);

#endregion

            // Must run before the first Update, because EntityManager.Update asks AreaManager for
            // areas. The grid spans 800 by 500 pixels, starting at (2, 2).
            AreaManager.InstallAreaManager(GraphicsDevice, 8, 5, new Rectangle(0, 0, 100, 100));

            #region Bullet test
            newbullet = new Bullet(GraphicsDevice, TankSprite);
            newbullet.Sprite.AddAnimation("yellow", 0, 64, 32, 32, 8, 0.1f);
            // Vector2 is a value type, so the bullet starts at Tank's position at load time and
            // does not follow Tank afterwards.
            newbullet.Position = Tank.Position;
            newbullet.Target = new Vector2(800, 250);
            newbullet.Sprite.AutoRotate = true;
            newbullet.Speed = 2;
            #endregion
        }
        /// <summary>
        /// Unload all the game content
        /// </summary>
        protected override void UnloadContent()
        {
            
        }
        /// <summary>
        /// Handles the game logic
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            FpsCounter.Update(gameTime);

            cInput.Input.UpdateInput();

            // The first gamepad's Back button ends the game.
            GamePadState gpState = GamePad.GetState(PlayerIndex.One);
            if (gpState.Buttons.Back == ButtonState.Pressed)
                Exit();

            MouseState mouseState = Mouse.GetState();
            KeyboardState key = Keyboard.GetState();
            
#region MouseTank control

            // Re-aimed every frame at the pointer's position in window coordinates.
            MouseTank.Target = new Vector2(mouseState.X,mouseState.Y);

            if (mouseState.LeftButton == ButtonState.Pressed)
            {
                // A left click switches "red" to "purpel" only while "red" is the current
                // animation, and leaves any other animation as it is.
                if (MouseTank.Sprite.CurrentAnimationName == "red")
                {
                    MouseTank.Sprite.CurrentAnimationName = "purpel";
                }
            }
#endregion

            if (cInput.Input.ActionIsPressed(PlayerIndice.Player1, PlayerActions.Start))
            {
                EntityManager.AddEntityToWorld(newbullet);
            }

            // The order matters: entities fill the areas, then AreaManager tests and empties them.
            // Swapping these two calls would test the positions from the previous frame.
            EntityManager.Update(gameTime);
            AreaManager.Update(gameTime);
            // Runs after the area tests, so this frame's pairs get OnCollide and the queue is
            // emptied before the next frame.
            CollisionManager.ExecuteCollisionEvent();
            base.Update(gameTime);
        }

        /// <summary>
        /// Drawning of the game
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // Counts one frame per Draw call, and the number of Draw calls can differ from the
            // number of Update calls.
            FpsCounter.Refresh();

            graphics.GraphicsDevice.Clear(Color.CornflowerBlue);
            // Begin with default settings draws in call order, so the FPS text ends up on top of
            // the entities.
            spriteBatch.Begin();
            
            EntityManager.Draw(spriteBatch,GraphicsDevice);
            FpsCounter.Draw(spriteBatch, new Vector2(400, 20), Color.Black);
            spriteBatch.End();
            TestColor.test = Color.White;

            base.Draw(gameTime);
        }
    }
}
