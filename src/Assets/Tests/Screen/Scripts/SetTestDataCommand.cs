using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Tests.Level.Scripts;

namespace Assets.Tests.Screen.Scripts
{
    /// <summary>
    /// Fills the models with the level test data and shows the garage screen.
    /// </summary>
    public class SetTestDataCommand : InitTestLevelCommand
    {
        public override void Execute()
        {
            base.Execute();
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.GarageScreen);
        }
    }
}
