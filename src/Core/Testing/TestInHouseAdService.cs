/*
 * In-house ad service that ignores the server URL, shows nothing and only stores its style.
 */
using Assets.Scripts.Service.InHouse;

namespace Assets.Scripts.Core.Testing
{
    public class TestInHouseAdService : IInHouseAdService
    {
        public void Init(string serverUrl)
        {
        }

        public void Show() { }
        
        public InHouseAdShowStyle Style { get; set; }
    }
}
