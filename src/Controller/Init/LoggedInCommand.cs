/*
 * Runs after login. It moves a save stored under an older PlayerPrefs key to a key named after the
 * app's bundle identifier, then asks the back end to load data.
 */
using Assets.Scripts.Service.BackEnd;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Init
{
    public class LoggedInCommand : EventCommand
    {
        [Inject] public IBackEndService backEndService { get; set; }
        
        public override void Execute()
        {
            var oldKey = "hillClimbRaceSave";
            if (PlayerPrefs.HasKey(oldKey))
            {
                // The data is copied, the old key deleted and PlayerPrefs saved right away, so the
                // move happens once.
                PlayerPrefs.SetString(Application.bundleIdentifier, PlayerPrefs.GetString(oldKey));
                PlayerPrefs.DeleteKey(oldKey);
                PlayerPrefs.Save();
                Debug.LogWarning("Player Data key conversion made!!");
            }
            
            backEndService.LoadData();
        }
    }
}
