/*
 * Declares the analytics calls, plus string constants for categories; the Event and Level
 * overloads each drop trailing arguments, down to two for both.
 */
namespace Assets.Scripts.Service
{
    /// <summary>
    /// Analytics calls made by the game.
    /// </summary>
    public interface ITrackingService
    {
        /// <summary>
        /// TrackingService implements each call by logging its arguments in the order declared.
        /// </summary>
        void Earn(string source, string currency, float price);
        void Purchase(string item, string currency, float price);
        void Transaction(string product, string currency, float price, string receipt, string signature);
        void Screen(string name);
        void Event(string category, string action, string label, int value);
        void Event(string category, string action, string label);
        void Event(string category, string action);
        void Error(string name);
        /// <summary>
        /// pieceIndex comes after reason, so a road piece can only be given along with a reason.
        /// </summary>
        void Level(int index, string result, string reason, int pieceIndex);
        void Level(int index, string result, string reason);
        void Level(int index, string result);
        void Duration(int index, float duration);
    }

    /// <summary>
    /// Tracking event categories.
    /// </summary>
    public static class TrackingCategory
    {
        public const string Level = "Level";
        public const string Settings = "Settings";
    }

    /// <summary>
    /// Purchase categories.
    /// </summary>
    public static class ProductCategory
    {
        /// <summary>
        /// Plain const strings; nothing checks that a caller passes one of these rather than free
        /// text.
        /// </summary>
        public const string Consumables = "Consumables";
        public const string Car = "Car";
        public const string Upgrade = "Upgrade";
    }
}
