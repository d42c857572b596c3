/*
 * Enumerations of player actions, input device kinds and player slots; Game1 queries Start for
 * Player1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Sprite_testing
{
    enum PlayerActions { Right, Left, Up, Down, Active, UseOrThrow, Start, Back, }
    enum PlayerDevice { KeyBoard, GamePad }
    enum PlayerIndice { Player1, Player2, Player3, Player4,PlayerIA }
}
