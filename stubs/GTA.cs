// Stand-in for the game's script API (namespace GTA): only the members the mod calls, with no game behind them.
using System;
using System.Collections.Generic;

namespace GTA
{
    public enum Font
    {
        Default,
        Pricedown
    }

    public enum Control
    {
        Context,
        FrontendUp,
        FrontendDown,
        FrontendLeft,
        FrontendRight
    }

    public abstract class Script
    {
        public event EventHandler Tick;

        /// <summary>
        /// Called by the host once a frame.
        /// </summary>
        public void RaiseTick()
        {
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }

    public static class Game
    {
        /// <summary>
        /// Controls pressed since the last tick; the host fills it and clears it after each tick.
        /// </summary>
        public static HashSet<Control> PressedControls = new HashSet<Control>();

        public static bool IsControlJustPressed(int index, Control control)
        {
            return PressedControls.Contains(control);
        }
    }
}
