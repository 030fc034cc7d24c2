using System;

namespace Outback.GUI
{
    /// <summary>
    /// Broadcasts GUI values (action, ID, value) to the sliders that mirror them.
    /// </summary>
    public static class GameUIManager
    {
        public static Action<GUIAction, int, float> Action_GUI = (GUIAction action, int id, float val) => { };
    }
}
