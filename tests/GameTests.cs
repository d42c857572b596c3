/*
 * Tests of the game's jobs through its own classes. DynamicSprite needs a GraphicsDevice, so those
 * tests start the real Game1 for a frame and borrow its device and sprite sheet. The managers are
 * static: no two tests run at once, and each test empties the world before it uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Sprite_testing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// One update at MonoGame's fixed 60 updates a second.
    /// </summary>
    static readonly GameTime Step = new GameTime(TimeSpan.Zero, TimeSpan.FromTicks(166667));
    static readonly GameTime AnimationStep = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.1));

    static void EmptyWorld()
    {
        while (EntityManager.Count > 0)
            EntityManager.DeleteEntity(0);
    }

    static Game1 StartGame()
    {
        EmptyWorld();
        Game1 game = new Game1();
        game.RunOneFrame();
        return game;
    }

    /// <summary>
    /// A green tank of the game's sheet, standing on its target, with its box cut by 5 and 5.
    /// </summary>
    static DynamicSprite NewTank(Game1 game, float NewX, float NewY)
    {
        DynamicSprite tank = new DynamicSprite(game.GraphicsDevice, game.Content.Load<Texture2D>(@"Textures\MulticolorTanks"));
        tank.Sprite.AddAnimation("green", 0, 0, 32, 32, 8, 0.1f);
        tank.Position = new Vector2(NewX, NewY);
        tank.Target = tank.Position;
        tank.ResizeCollisionBox(5, 5);
        return tank;
    }

    static void RunCollisionFrame()
    {
        EntityManager.Update(Step);
        AreaManager.Update(Step);
        CollisionManager.ExecuteCollisionEvent();
    }

    [Fact]
    public void TheGameBuildsItsWorldAndCountsTheFrameItDrawsOnce()
    {
        using (Game1 game = StartGame())
        {
            // Three tanks, the mouse tank and Peach; the bullet waits for Enter.
            Assert.Equal(5, EntityManager.Count);
            Assert.Equal(1, FpsCounter.TotaleFrames);
        }
    }

    [Fact]
    public void TheCounterShowsSixtyForSixtyFramesASecond()
    {
        FpsCounter.CreatFpsCounter(null);
        // The first window starts before any frame is drawn, so the second one is read.
        for (int i = 0; i < 120; i++)
        {
            FpsCounter.Update(Step);
            FpsCounter.Refresh();
        }
        Assert.Equal(60, FpsCounter.Fps);
    }

    [Fact]
    public void FramesAreCutAlongTheClipsOwnRow()
    {
        FrameAnimation yellow = new FrameAnimation(0, 64, 32, 32, 8, 0.1f);
        yellow.CurrentFrame = 3;
        Assert.Equal(new Rectangle(96, 64, 32, 32), yellow.FrameRectangle);
    }

    [Fact]
    public void TheTankRunsItsLoopOfNodesFacingItsHeading()
    {
        using (Game1 game = StartGame())
        {
            DynamicSprite tank = NewTank(game, 100, 100);
            tank.Sprite.AutoRotate = true;
            tank.AddPathNode(200, 200);
            tank.AddPathNode(300, 300);
            tank.AddPathNode(400, 200);
            tank.AddPathNode(200, 100);
            tank.Speed = 3f;
            tank.IsLoopingPath = true;

            tank.Update(Step);
            Assert.Equal(100 + 3 / MathF.Sqrt(2), tank.Position.X, 3);
            Assert.Equal(MathHelper.PiOver4, tank.Sprite.RotationAngle, 3);

            List<Vector2> targets = new List<Vector2> { tank.Target };
            for (int i = 0; i < 300; i++)
            {
                tank.Update(Step);
                if (tank.Target != targets.Last()) targets.Add(tank.Target);
            }
            Assert.Equal(new[] { new Vector2(200, 200), new Vector2(300, 300), new Vector2(400, 200), new Vector2(200, 100), new Vector2(200, 200) },
                         targets.Take(5));
        }
    }

    [Fact]
    public void APathThatDoesNotLoopEndsOnItsAnimationOnce()
    {
        using (Game1 game = StartGame())
        {
            DynamicSprite tank = NewTank(game, 100, 100);
            tank.Sprite.AddAnimation("yellow", 0, 64, 32, 32, 8, 0.1f);
            tank.AddPathNode(104, 100);
            tank.Speed = 2;
            tank.EndPathAnimationName = "yellow";
            for (int i = 0; i < 6; i++)
                tank.Update(AnimationStep);

            Assert.Equal(new Vector2(104, 100), tank.Position);
            Assert.Equal("yellow", tank.Sprite.CurrentAnimationName);
            // Switched once: the clip runs on instead of starting again each update.
            Assert.True(tank.Sprite.CurrentAnimation.CurrentFrame > 1);
        }
    }

    [Fact]
    public void TheMouseTankLandsOnItsTargetAndTurnsPurpleForOnePass()
    {
        using (Game1 game = StartGame())
        {
            // Set up as Game1 sets up the mouse tank.
            DynamicSprite tank = new DynamicSprite(game.GraphicsDevice, game.Content.Load<Texture2D>(@"Textures\MulticolorTanks"));
            tank.Sprite.AddAnimation("red", 0, 32, 32, 32, 8, 0.1f);
            tank.Sprite.AddAnimation("yellow", 0, 64, 32, 32, 8, 0.1f);
            tank.Sprite.AddAnimation("purpel", 0, 128, 32, 32, 8, 0.1f, "red");
            tank.Sprite.AutoRotate = true;
            tank.Position = new Vector2(400, 100);
            tank.IsFollowingPath = false;
            tank.EndPathAnimationName = "yellow";
            tank.Speed = 2;
            tank.Target = new Vector2(400, 105);

            for (int i = 0; i < 4; i++)
                tank.Update(Step);
            Assert.Equal(new Vector2(400, 105), tank.Position);
            // Standing on its target, it keeps facing the way it came.
            Assert.Equal(MathHelper.PiOver2, tank.Sprite.RotationAngle, 3);
            Assert.Equal("red", tank.Sprite.CurrentAnimationName);

            tank.Sprite.CurrentAnimationName = "purpel";
            for (int i = 0; i < 7; i++)
                tank.Update(AnimationStep);
            Assert.Equal("purpel", tank.Sprite.CurrentAnimationName);
            tank.Update(AnimationStep);
            Assert.Equal("red", tank.Sprite.CurrentAnimationName);
        }
    }

    [Fact]
    public void TheBulletIsAddedOnceAndFliesTowardItsTarget()
    {
        using (Game1 game = StartGame())
        {
            EmptyWorld();
            Bullet bullet = new Bullet(game.GraphicsDevice, game.Content.Load<Texture2D>(@"Textures\MulticolorTanks"));
            bullet.Sprite.AddAnimation("yellow", 0, 64, 32, 32, 8, 0.1f);
            bullet.Position = new Vector2(100, 100);
            bullet.Target = new Vector2(800, 250);
            bullet.Sprite.AutoRotate = true;
            bullet.Speed = 2;
            EntityManager.AddEntityToWorld(bullet);
            EntityManager.AddEntityToWorld(bullet);
            Assert.Equal(1, EntityManager.Count);

            for (int i = 0; i < 100; i++)
                EntityManager.Update(Step);
            Vector2 Heading = Vector2.Normalize(new Vector2(700, 150));
            Assert.Equal(100 + 200 * Heading.X, bullet.Position.X, 2);
            Assert.Equal(100 + 200 * Heading.Y, bullet.Position.Y, 2);
            Assert.Equal(MathF.Atan2(150, 700), bullet.Sprite.RotationAngle, 3);
        }
    }

    [Fact]
    public void OverlappingBoxesAreReportedAndBoxesApartAreNot()
    {
        using (Game1 game = StartGame())
        {
            EmptyWorld();
            DynamicSprite tank = NewTank(game, 100, 100);
            Assert.Equal(new Rectangle(89, 89, 22, 22), tank.CollisionBox);
            EntityManager.AddEntityToWorld(tank);
            EntityManager.AddEntityToWorld(NewTank(game, 122, 100));
            TestColor.test = Color.White;
            RunCollisionFrame();
            Assert.Equal(Color.White, TestColor.test);

            EntityManager.AddEntityToWorld(NewTank(game, 120, 100));
            RunCollisionFrame();
            Assert.Equal(Color.Red, TestColor.test);
            TestColor.test = Color.White;

            // The 8 by 5 areas are listed row by row: (250,150) is column 2 of row 1, and a box
            // past the window's bottom right corner counts in the last area.
            EmptyWorld();
            DynamicSprite middle = NewTank(game, 250, 150);
            DynamicSprite corner = NewTank(game, 799, 479);
            EntityManager.AddEntityToWorld(middle);
            EntityManager.AddEntityToWorld(corner);
            RunCollisionFrame();
            Assert.Equal(new[] { 1 * 8 + 2 }, middle.LocationAreasIndex);
            Assert.Equal(new[] { 4 * 8 + 7 }, corner.LocationAreasIndex);
            Assert.Same(AreaManager.GetArea(middle.UpperLeftCorner), AreaManager.GetArea(1, 2));
        }
    }

    [Fact]
    public void AVisibleBoxIsDrawnOnTheSpriteAndDarkAfterACollision()
    {
        using (Game1 game = StartGame())
        {
            GraphicsDevice device = game.GraphicsDevice;
            DynamicSprite tank = NewTank(game, 16, 16);
            tank.IsCollisionBoxVisible = true;
            tank.Update(Step);
            SpriteBatch batch = new SpriteBatch(device);
            RenderTarget2D target = new RenderTarget2D(device, 32, 32);
            Color[] pixels = new Color[32 * 32];

            foreach (Color tint in new[] { Color.White, Color.Red })
            {
                TestColor.test = tint;
                device.SetRenderTarget(target);
                device.Clear(Color.CornflowerBlue);
                batch.Begin();
                tank.Draw(batch, device);
                batch.End();
                device.SetRenderTarget(null);
                target.GetData(pixels);
                // The box is the frame cut by 5 on each side: pixel 5 is in it, pixel 4 is not.
                Assert.Equal(tint == Color.White ? Color.Green : Color.Black, pixels[5 * 32 + 5]);
                Assert.NotEqual(pixels[5 * 32 + 5], pixels[4 * 32 + 4]);
            }
            TestColor.test = Color.White;
        }
    }
}
