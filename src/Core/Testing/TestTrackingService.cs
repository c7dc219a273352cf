/*
 * Implements both ITrackingService and IProjectTrackingService with empty methods. Every tracking
 * call is accepted and discarded, including the purchase, event and screen calls from the commands
 * and the screen mediator.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Service.Tracking;

namespace Assets.Scripts.Core.Testing
{
    public class TestTrackingService : ITrackingService, IProjectTrackingService
    {
        public void Earn(string source, string currency, float price) { }

        public void Purchase(string item, string currency, float price) {}

        public void Transaction(string product, string currency, float price, string receipt, string signature){}

        public void Screen(string name)
        {
        }

        public void Event(string category, string action, string label, int value) { }
        public void Event(string category, string action, string label) { }
        public void Event(string category, string action) { }

        public void Error(string name) { }

        public void Level(int index, string result, string reason, int pieceIndex) { }
        public void Level(int index, string result, string reason) { }
        public void Level(int index, string result) { }

        public void Duration(int index, float duration) { }
    }
}
