/*
 * Connected has only a getter here, so callers holding the interface cannot set it.
 */
namespace Assets.Scripts.Service.Social
{
    /// <summary>
    /// Social network sign-in.
    /// </summary>
    public interface ISocialService
    {
        bool Connected { get; }
        void Login();
        void Logout();
    }

    public enum SocialEvent
    {
        LoggedIn,
        Logout,
        StatusChanged
    }
}
