namespace Assets.Scripts.Config
{
    /// <summary>
    /// Game-wide tuning values. The angles and the sensitivity are changed at run time by the extra
    /// settings screen and restored from PlayerPrefs by LoadDataCommand.
    /// </summary>
    public static class GameConfig
    {
        #region Economy

        public static int InitCoinAmount = 500;
        public static float FuelPrice = 200f;
        public static int RewardCoinAmount = 100;

        #endregion

        #region Ads

        public static int InterstitialAdDuration = 120;
        public static int RewardedAdDuration = 60;
        public static int ShowRateUsPanelAfterEveryLevel = 3;
        public static int UpgradeAdviceAfterFailCount = 3;

        #endregion

        #region Controls

        public static float SteerMaxAngle = 180f;
        public static float TireMaxAngle = 35f;
        public static float SteerRestoreSpeed = 5f;
        public static float AccelerometerSensitivity = 0.5f;
        public static float PedalAngle = 20f;
        public static float PedalRotateSpeed = 0.5f;

        #endregion

        /// <summary>
        /// Seconds a vehicle may stay with too few grounded wheels before the run fails.
        /// </summary>
        public static float StuckTime = 3f;

        /// <summary>
        /// Second part of Application.version, set by LoadDataCommand.
        /// </summary>
        public static int BundleVersion;
    }
}
