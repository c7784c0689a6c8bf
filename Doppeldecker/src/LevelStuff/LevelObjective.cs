namespace Doppeldecker.LevelStuff
{
    /// <summary>
    /// Das Ziel eines Levels; Level hält eines.
    /// </summary>
    class LevelObjective
    {
    }
}
