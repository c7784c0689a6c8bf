using System;

namespace Doppeldecker
{
    /// <summary>
    /// Ein Screen kann in einem von vier Zuständen sein:
    /// </summary>
    /// Dieser Enum legt die chronologische Reihenfolge eines Screens fest.
    public enum ScreenState
    {
        /// <summary>
        /// Order of a screen's life: appear, active, disappear, hidden.
        /// </summary>
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }
}
