/*
 * Single shared keyboard reader that keeps this tick's and last tick's key states and maps player
 * actions to keys. UpdateInput must run once per tick before any query. Pressed and released are
 * edges found by comparing the two snapshots, while hold reads only the current one.
 */
using System.Runtime;

using Microsoft.Xna.Framework;
//classes between framework and graphic are in graphic

using Microsoft.Xna.Framework.Input;


//GAMEFRAMWORK PLUGINS

namespace Sprite_testing
{
    class cInput
    {
        #region InputCode
        private cInput()
        {
            // Indexed as [layer, player, action]; lookups always use layer 0, and only player 0 is
            // bound here, so every other slot holds key code 0.
            PlayerAction = new int[2, 4, 8];
            PlayerAction[0, 0, (int)PlayerActions.Left] = (int)Keys.Left;
            PlayerAction[0, 0, (int)PlayerActions.Right] = (int)Keys.Right;
            PlayerAction[0, 0, (int)PlayerActions.Up] = (int)Keys.Up;
            PlayerAction[0, 0, (int)PlayerActions.Down] = (int)Keys.Down;
            PlayerAction[0, 0, (int)PlayerActions.Start] = (int)Keys.Enter;
            PlayerAction[0, 0, (int)PlayerActions.Back] = (int)Keys.Back;

            ActualInput = new KeyboardState();
            PreviousInput = new KeyboardState();
            // Both snapshots start equal, so a key already held at start-up is seen as held but
            // never as newly pressed.
            ActualInput = PreviousInput = Keyboard.GetState();
        }

        public static cInput Input
        {
            get { return keyinput; }
        }
        private static cInput keyinput = new cInput();


        private KeyboardState ActualInput;
        private KeyboardState PreviousInput;

        public int[,,] PlayerAction;

        public void UpdateInput()
        {
            // Shifting before reading makes a press true for exactly one tick: the key is down now
            // and up in the saved previous state.
            PreviousInput = ActualInput;
            ActualInput = Keyboard.GetState();
        }

        public bool ActionIsPressed(PlayerIndice PlayerID, PlayerActions NewAction)
        {
            return KeyIsPressed((Keys)PlayerAction[0, (int)PlayerID, (int)NewAction]);
        }

        public bool ActionIsReleased(PlayerIndice PlayerID, PlayerActions NewAction)
        {
            return KeyIsReleased((Keys)PlayerAction[0, (int)PlayerID, (int)NewAction]);
        }

        public bool ActionIsHold(PlayerIndice PlayerID, PlayerActions NewAction)
        {
            if (ActualInput.IsKeyDown((Keys)PlayerAction[0, (int)PlayerID, (int)NewAction])) return true;
            return false;
        }

        public bool KeyIsPressed(Keys NewKey)
        {
            if (PreviousInput.IsKeyUp(NewKey) && ActualInput.IsKeyDown(NewKey)) return true;
            return false;
        }

        public bool KeyIsReleased(Keys NewKey)
        {
            if (PreviousInput.IsKeyDown(NewKey) && ActualInput.IsKeyUp(NewKey)) return true;
            return false;
        }

        #endregion
    }
}
