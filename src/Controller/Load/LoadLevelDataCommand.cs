using strange.extensions.command.impl;

namespace Assets.Scripts.Controller.Load
{
    /// <summary>
    /// Start step for the level definitions. LoadDataCommand already reads them
    /// (levelModel.LoadData("LevelData")), so this step is that same work and has none of its own.
    /// </summary>
    public class LoadLevelDataCommand : EventCommand
    {
        public override void Execute()
        {
        }
    }
}
