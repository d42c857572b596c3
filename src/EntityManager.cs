/*
 * Keeps the list of world entities and drives them each frame. Update advances each active entity,
 * and for a visible one it records the area index of each of its four corners and adds the entity
 * to those areas, so AreaManager.Update can then test it for collisions. Draw renders the visible
 * entities in list order. DeleteEntity calls Destroy on an entity before removing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sprite_testing
{
    static class EntityManager
    {
        #region Attributs

        /// <summary>
        /// Holds each entity at most once, because AddEntityToWorld checks Contains before adding.
        /// </summary>
        static List<DynamicSprite> WorldEntityList = new List<DynamicSprite>();

        #endregion

        #region Accesseurs

        /// <summary>
        /// To getter the number of element in the world
        /// </summary>
        static public int Count
        {
            get { return WorldEntityList.Count; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// To add a new Entity to the world
        /// </summary>
        static public void AddEntityToWorld(DynamicSprite NewEntity)
        {
            if (!WorldEntityList.Contains(NewEntity))
                WorldEntityList.Add(NewEntity);
        }
        /// <summary>
        /// To delate an Entity from the world
        /// </summary>
        static public void DeleteEntity(int NewEntityIndex)
        {
            if (WorldEntityList.Count > 0)
            {
                // An index at or past Count is ignored.
                if (NewEntityIndex < WorldEntityList.Count)
                {
                    // Destroy runs while the entity is still in the list.
                    WorldEntityList[NewEntityIndex].Destroy();
                    // Removes the first equal element, which is this entity, because the list
                    // holds no duplicates.
                    WorldEntityList.Remove(WorldEntityList[NewEntityIndex]);
                }

            }
        }
        /// <summary>
        /// TO delate an Entity from the world
        /// </summary>
        static public void DeleteEntity(DynamicSprite NewEntity)
        {
            if (WorldEntityList.Contains(NewEntity))
            {
                NewEntity.Destroy();
                WorldEntityList.Remove(NewEntity);
            }
        }
        /// <summary>
        /// To update the listof entity
        /// </summary>
        static public void Update(GameTime gameTime)
        {
            if (WorldEntityList.Count > 0)
            {   
                // Adding or removing list items from inside Entity.Update would make this foreach
                // throw, so additions and deletions belong outside the loop.
                foreach (DynamicSprite Entity in WorldEntityList)
                {
                    if (Entity.IsActive)
                    {
                        Entity.Update(gameTime);
                        // Only visible entities are put into areas, so an active but invisible
                        // entity is updated but is never tested for collisions.
                        if (Entity.IsVisible)
                        {
                            Entity.AddNewAreaLocationIndex(AreaManager.GetAreaIndex(Entity.UpperLeftCorner));
                            // GetArea takes a corner off the grid as in the nearest border area.
                            AreaManager.GetArea(Entity.UpperLeftCorner).AddEntity(Entity);

                            // When the entity is no larger than one area, its four corners reach
                            // every area its box can touch. A corner that lands in an area the
                            // entity was already given is skipped by WorldArea.AddEntity.
                            Entity.AddNewAreaLocationIndex(AreaManager.GetAreaIndex(Entity.UpperRightCorner));
                            AreaManager.GetArea(Entity.UpperRightCorner).AddEntity(Entity);

                            Entity.AddNewAreaLocationIndex(AreaManager.GetAreaIndex(Entity.BottomLeftCorner));
                            AreaManager.GetArea(Entity.BottomLeftCorner).AddEntity(Entity);

                            Entity.AddNewAreaLocationIndex(AreaManager.GetAreaIndex(Entity.BottomRightCorner));
                            AreaManager.GetArea(Entity.BottomRightCorner).AddEntity(Entity);
                        }
                    }                   
                }
            }
            
           
        }

        /// <summary>
        /// To draw the entity
        /// </summary>
        static public void Draw(SpriteBatch spriteBatch,GraphicsDevice gpdevice)
        {
            if (WorldEntityList.Count > 0)
            {
                // List order is draw order, so entities added later are drawn over earlier ones in
                // the same SpriteBatch.
                foreach (DynamicSprite Entity in WorldEntityList)
                {
                    if(Entity.IsVisible)
                    Entity.Draw(spriteBatch, gpdevice);
                }
            }
              

        }

        #endregion
    }
}
