/*
 * Dispatched by BackEndService from Login, Logout and LoadData respectively.
 */
namespace Assets.Scripts.Service.BackEnd
{
    public enum BackEndEvent
    {
        LoggedIn,
        Logout,
        DataReady
    }
}
