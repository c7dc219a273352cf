/*
 * Every call goes through one params helper, which adds the call's name as a prefix and joins the
 * arguments in declared order.
 */
using UnityEngine;

namespace Assets.Scripts.Service
{
    /// <summary>
    /// No analytics server is reached: each call is written to the log.
    /// </summary>
    public class TrackingService : ITrackingService
    {
        static void Log(string call, params object[] args)
        {
            // Event("Level", "Start") logs "Tracking Event: Level, Start"; a null argument joins
            // as an empty string, and a float prints in the current culture's format.
            Debug.Log("Tracking " + call + ": " + string.Join(", ", args));
        }

        public void Earn(string source, string currency, float price) { Log("Earn", source, currency, price); }

        public void Purchase(string item, string currency, float price) { Log("Purchase", item, currency, price); }

        public void Transaction(string product, string currency, float price, string receipt, string signature)
        {
            Log("Transaction", product, currency, price, receipt, signature);
        }

        public void Screen(string name) { Log("Screen", name); }

        /// <summary>
        /// The int value is boxed into the params array and printed last.
        /// </summary>
        public void Event(string category, string action, string label, int value) { Log("Event", category, action, label, value); }

        public void Event(string category, string action, string label) { Log("Event", category, action, label); }

        public void Event(string category, string action) { Log("Event", category, action); }

        public void Error(string name) { Log("Error", name); }

        /// <summary>
        /// Each overload logs only the arguments it takes, so the number of fields in a line tells
        /// which Level form was called.
        /// </summary>
        public void Level(int index, string result, string reason, int pieceIndex) { Log("Level", index, result, reason, pieceIndex); }

        public void Level(int index, string result, string reason) { Log("Level", index, result, reason); }

        public void Level(int index, string result) { Log("Level", index, result); }

        public void Duration(int index, float duration) { Log("Duration", index, duration); }
    }
}
