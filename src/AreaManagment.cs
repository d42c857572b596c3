/*
 * Splits the world into a grid of rectangular areas so that collision tests only compare entities
 * that share an area. AreaManager builds the grid once, maps a position to an area index by
 * dividing it by the area size, and hands out the WorldArea objects. Entities are put into the
 * areas each frame by EntityManager.Update. On AreaManager.Update each WorldArea tests each pair
 * of its entities, queues the intersecting pairs with CollisionManager and empties itself, so an
 * area holds only the current frame's entities. Draw paints each area as a flat coloured
 * rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sprite_testing
{
    class WorldArea
    {

        #region attributs

        private Rectangle m_AreaBound;
        /// <summary>
        /// The drawn rectangle is the bounds moved one pixel right and down and made one pixel
        /// narrower and shorter. The right and bottom edges stay where they were, and the top and
        /// left pixel lines are left uncovered.
        /// </summary>
        private Rectangle m_ShowedArea;
        /// <summary>
        /// A 1x1 texture holding one colour, which Draw stretches over m_ShowedArea.
        /// </summary>
        private Texture2D m_SurfaceToDraw;
        private Color m_ColorOfTheArea = Color.Blue;
        /// <summary>
        /// Entities registered in this area for the current frame. The list is emptied at the end
        /// of every Update, and room for 4000 is reserved up front.
        /// </summary>
        private List<DynamicSprite> EntityIntheArea = new List<DynamicSprite>(4000);

        #endregion

        #region Accesseurs

        public Rectangle Area
        {
            get { return m_AreaBound; }
        }

        public Texture2D Surface
        {
            get { return m_SurfaceToDraw; }
        }

        public Color AreaColor
        {
            get { return m_ColorOfTheArea; }
            set { m_ColorOfTheArea = value; }
        }
        #endregion

        #region Constructeurs

        /// <summary>
        /// The fill texture takes the colour held at construction, which is always Color.Blue,
        /// because AreaColor can only be set after the constructor has run.
        /// </summary>
        public WorldArea(GraphicsDevice NewGraphicDevice,int NewX,int NewY,int NewWidth,int NewHeight)
        {
            m_AreaBound = new Rectangle(NewX, NewY, NewWidth, NewHeight);
            m_ShowedArea = new Rectangle(m_AreaBound.X + 1, m_AreaBound.Y + 1, m_AreaBound.Width - 1, m_AreaBound.Height - 1);
            m_SurfaceToDraw = new Texture2D(NewGraphicDevice,1,1);
            m_SurfaceToDraw.SetData(new Color[] { m_ColorOfTheArea });

        }

        public WorldArea(GraphicsDevice NewGraphicDevice, Rectangle NewRect)
        {
            m_AreaBound = NewRect;
            m_ShowedArea = new Rectangle(m_AreaBound.X + 1, m_AreaBound.Y + 1, m_AreaBound.Width - 1, m_AreaBound.Height - 1);
            m_SurfaceToDraw = new Texture2D(NewGraphicDevice, 1, 1);
            m_SurfaceToDraw.SetData(new Color[] { m_ColorOfTheArea });
        }

        #endregion

        #region Methods

        /// <summary>
        /// Contains keeps each entity in an area only once, so an entity with several corners in
        /// this area is still tested only once here. The check is a linear scan of the list.
        /// </summary>
        public void AddEntity(DynamicSprite NewEntity)
        {
            if (!EntityIntheArea.Contains(NewEntity))
            {
                EntityIntheArea.Add(NewEntity);
            }
        }

        /// <summary>
        /// Tests every unordered pair once, because j starts after i. With 4 entities, 6 pairs are
        /// tested and no entity is tested against itself. Intersecting pairs go to CollisionManager
        /// in their list order, the earlier entity first.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (EntityIntheArea.Count > 0)
            {
                for (int i = 0; i < EntityIntheArea.Count; i++)
                {
                    for (int j = i + 1; j < EntityIntheArea.Count; j++)
                    {
                        if (EntityIntheArea[i].CollisionBox.Intersects(EntityIntheArea[j].CollisionBox))
                            CollisionManager.AddCollisionUnite(EntityIntheArea[i], EntityIntheArea[j]);
                    }
                }

            }
            // After this clear, an entity stays in the area only if it is added again before the
            // next Update, which EntityManager.Update does every frame.
            EntityIntheArea.Clear();
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // AreaColor is passed as the tint over the texture's stored pixel, so changing
            // AreaColor changes the tint and leaves the texture as it is.
            spriteBatch.Draw(m_SurfaceToDraw,m_ShowedArea,m_ColorOfTheArea);
        }

        #endregion
    }

    static class AreaManager
    {
        #region Attributs Statiques
        static private int m_NumberOfAreaHorizontaly;
        static private int m_NumberOfAreaVerticaly;

        /// <summary>
        /// The reciprocal of the area width, set by InstallAreaManager, so multiplying a position
        /// by it divides the position by the width.
        /// </summary>
        static private float m_EntityPositionXToAreaIndexFactor;
        static private float m_EntityPositionYToAreaIndexFactor;

        /// <summary>
        /// Areas in row-major order, where index = row * NumberOfAreaHorizontaly + column.
        /// </summary>
        static private List<WorldArea> AreaInGameWorld = new List<WorldArea>();

        #endregion

        #region Accesseurs

        static public int NumberOfAreaHorizontaly
        {
            get { return m_NumberOfAreaHorizontaly; }
        }

        static public int NumberOfAreaVerticaly
        {
            get { return m_NumberOfAreaVerticaly; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// To initialize the number of tile in the gameworld
        /// </summary>
        static public void InstallAreaManager(GraphicsDevice graphicDevice,int NewAreaInHorizotal,int NewAreaInVertical,Rectangle NewAreaSize)
        {
            // Must run before any GetArea or GetAreaIndex call, since those need the counts, the
            // factors and a filled list. A second call appends another grid to the same list
            // without clearing it.
            m_NumberOfAreaHorizontaly = NewAreaInHorizotal;
            m_NumberOfAreaVerticaly = NewAreaInVertical;

            // A float division, so a position times the factor gives its column or row.
            m_EntityPositionXToAreaIndexFactor =1f/  NewAreaSize.Width;
            m_EntityPositionYToAreaIndexFactor =1f/  NewAreaSize.Height;

            // Rows form the outer loop and columns the inner one, so the list order matches the
            // row-major index.
            for (int i = 0; i < NewAreaInVertical; i++)
            {
                for (int j = 0; j < NewAreaInHorizotal; j++)
                {
                    // Each area is offset two pixels from the origin. With 100x100 areas, row 1
                    // and column 2 give the rectangle (202, 102, 100, 100).
                    Rectangle temprect = new Rectangle((j * NewAreaSize.Width)+2, (i * NewAreaSize.Height)+2, NewAreaSize.Width, NewAreaSize.Height);
                    AreaInGameWorld.Add(new WorldArea(graphicDevice, temprect));
                }
            }
        }

        /// <summary>
        /// Takes the column first and the row second, which is the reverse of GetArea(int, int).
        /// </summary>
        static public int GetAreaIndexFromXY(int NewIndexJ, int NewIndexI)
        {
            
                return (NewIndexI * NumberOfAreaHorizontaly + NewIndexJ);
           
        }

        /// <summary>
        /// Example on an 8x5 grid of 100x100 areas: (250, 130) gives row 1.3 → 1 and column 2.5 →
        /// 2, so the index is 1 * 8 + 2 = 10. The point (-40, 900) clamps to row 4 and column 0,
        /// giving index 32.
        /// </summary>
        static public int GetAreaIndex(int NewEntityPositionX, int NewEntityPositionY)
        {
            // Row * horizontal count + column, as the areas are listed. A position off the grid
            // counts in the nearest border area, so the callers' list index stays in range.
            return (int)MathHelper.Clamp(NewEntityPositionY * m_EntityPositionYToAreaIndexFactor, 0, m_NumberOfAreaVerticaly - 1) * m_NumberOfAreaHorizontaly + (int)MathHelper.Clamp(NewEntityPositionX * m_EntityPositionXToAreaIndexFactor, 0, m_NumberOfAreaHorizontaly - 1);
        }

        /// <summary>
        /// The same mapping for a Vector2. The clamp comes before the int cast, so a coordinate
        /// that scales to -0.5 becomes row or column 0.
        /// </summary>
        static public int GetAreaIndex(Vector2 NewPosition)
        {
             return (int)MathHelper.Clamp(NewPosition.Y * m_EntityPositionYToAreaIndexFactor, 0, m_NumberOfAreaVerticaly - 1) * m_NumberOfAreaHorizontaly + (int)MathHelper.Clamp(NewPosition.X * m_EntityPositionXToAreaIndexFactor, 0, m_NumberOfAreaHorizontaly - 1);  
        }

        /// <summary>
        /// Uses only the rectangle's top-left corner.
        /// </summary>
        static public int GetAreaIndex(Rectangle NewPosition)
        {
            return GetAreaIndex(NewPosition.X, NewPosition.Y);
        }

        static public WorldArea GetArea(Rectangle NewPosition)
        {
            return AreaInGameWorld[GetAreaIndex(NewPosition)];
        }

        static public WorldArea GetArea(Vector2 NewPosition)
        {
            return AreaInGameWorld[GetAreaIndex(NewPosition)];
        }

        static public WorldArea GetArea(int NewIndexI, int NewIndexJ)
        {
                // Takes the row first, then the column. Unlike GetAreaIndex, these values are not
                // clamped.
                return AreaInGameWorld[(NewIndexI * m_NumberOfAreaHorizontaly)+(NewIndexJ)];
        }
        
        /// <summary>
        /// Returns the manager's own list, so callers see the areas it holds and any change they
        /// make to the list.
        /// </summary>
        static public List<WorldArea> GetAreaList()
        {
            return AreaInGameWorld;
        }

        /// <summary>
        /// Adds the entity to each area whose index is listed in its LocationAreasIndex.
        /// WorldArea.AddEntity drops repeats.
        /// </summary>
        static public void AddEntityToAreas(DynamicSprite NewEntity)
        {
            foreach (int index in NewEntity.LocationAreasIndex)
            {
                AreaInGameWorld[index].AddEntity(NewEntity);
            }
        }

        /// <summary>
        /// Runs every area's pair test, which also empties each area, so EntityManager.Update must
        /// fill the areas earlier in the same frame.
        /// </summary>
        static public void Update(GameTime gametime)
        {
            for (int i = 0; i < AreaInGameWorld.Count; i++)
                AreaInGameWorld[i].Update(gametime);
        }

        static public void Draw(SpriteBatch spriteBatch)
        {
            foreach(WorldArea area in AreaInGameWorld)
            {
                area.Draw(spriteBatch);
            }
        }
        #endregion
    }
}
