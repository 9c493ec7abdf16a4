// Stand-ins for two services that can't be had here: Google Analytics 4 tracking and the user
// survey. Nothing leaves the machine: events are queued and "sent" into a list.
using System.Collections.Generic;

namespace QuareZo.DataAnalytics.GoogleAnalytics
{
    public static class Ga4Helper
    {
        /// <summary>Tracking is off unless a test turns it on.</summary>
        public static bool TrackingAllowed { get; set; }
        public static string MeasurementId { get; private set; }
        public static List<string> Queued { get; } = new List<string>();
        public static List<string> Sent { get; } = new List<string>();

        public static bool CanEnableGA() => TrackingAllowed;

        public static void InitializeGA4Tracking(string userId, string measurementId, string apiSecret,
            string revitVersion, string productName, string addInVersion)
        {
            MeasurementId = measurementId;
        }

        public static void SendSuccessEventToGa(string eventName, string parameter) => Queue(eventName + " success " + parameter);

        public static void SendFailedEventToGa(string eventName, string parameter) => Queue(eventName + " failed " + parameter);

        private static void Queue(string text)
        {
            if (TrackingAllowed && MeasurementId != null) Queued.Add(text);
        }

        public static void SendEvents()
        {
            Sent.AddRange(Queued);
            Queued.Clear();
        }
    }
}

namespace QuareZo.Survey.BusinessLogic
{
    public static class SurveyHelper
    {
        /// <summary>How many times the survey was set up; the stand-in asks the user nothing.</summary>
        public static int Initializations { get; private set; }

        public static void InitializeSurvey() => Initializations++;
    }
}
