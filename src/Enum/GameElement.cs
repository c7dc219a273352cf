namespace Assets.Scripts.Enum
{
    /// <summary>
    /// Screens and panels; the name is the prefab name under Resources/GUI.
    /// </summary>
    public enum GameElement
    {
        LoadingScreen,
        GarageScreen,
        UpgradeScreen,
        LevelScreen,
        SelectControlScreen,
        SettingsScreen,
        ExtraSettingsScreen,
        HudScreen,
        PauseScreen,
        SuccessScreen,
        FailScreen,
        PhotoScreen,
        DailyRewardScreen,
        AlertPanel,
        ConfirmPanel,
        ContinuePanel,
        PurchasePanel,
        RateUsPanel,
        AdPanel,
        Back
    }
}
