using strange.extensions.command.impl;

namespace Assets.Scripts.Controller.Load
{
    /// <summary>
    /// Start step for the vehicle definitions. LoadDataCommand already reads them
    /// (vehicleModel.LoadData("CarData")), so this step is that same work and has none of its own.
    /// </summary>
    public class LoadItemsCommand : EventCommand
    {
        public override void Execute()
        {
        }
    }
}
