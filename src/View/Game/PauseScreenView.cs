/*
 * A pause menu view whose button handlers each dispatch ResultEvent with a short code;
 * PauseScreenMediator maps these codes to game events.
 */
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Game
{
public class PauseScreenView : EventView
{

    internal const string ResultEvent = "RESULT_EVENT";

    /// <summary>
    /// The codes are read only by PauseScreenMediator's switch, so any new code must also be
    /// handled there.
    /// </summary>
    internal const short Retry = 0;
    internal const short Resume = 1;
    internal const short MainMenu = 2;
    internal const short Settings = 3;
    internal const short ExtraSettings = 4;

    public void OnResumeClick()
    {
        dispatcher.Dispatch(ResultEvent, Resume);
    }

    public void OnRetryClick()
    {
        dispatcher.Dispatch(ResultEvent, Retry);
    }

    public void OnSettingsClick()
    {
        dispatcher.Dispatch(ResultEvent, Settings);
    }

    public void OnExtraSettingsClick()
    {
        dispatcher.Dispatch(ResultEvent, ExtraSettings);
    }

    /// <summary>
    /// Sends MainMenu, which the mediator turns into a garage load.
    /// </summary>
    public void OnMenuMenuClick()
    {
        dispatcher.Dispatch(ResultEvent, MainMenu);
    }

}
}
