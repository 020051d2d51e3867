/*
 * Derives values for a transport from its milestones: the air distance between the first and last
 * milestone, and start and end dates as UTC ISO strings. It also has a helper that drops one page
 * from the app's navigation stack.
 */
using System;
using System.Globalization;
using System.Linq;
using GalroVex.Shared.Models.Seltarel;
using GalroVex.Shared.Models.Transports;

namespace GalroVex.Mobile.App.Helpers
{
    public static class Transports
    {
        public static int CalculateAirDistance(LeistungStorylineResponse transportFullInfo)
        {
            // Only the first and last milestones count; a null or empty list leads to 0 below.
            var start = transportFullInfo.TransportMeilensteine?.FirstOrDefault();
            var goal = transportFullInfo.TransportMeilensteine?.LastOrDefault();

            if (start?.Adresse == null ||
                goal?.Adresse == null)
            {
                return 0;
            }

            var lat1 = start.Adresse?.Coordinate?.Latitude;
            var lon1 = start.Adresse?.Coordinate?.Longitude;

            var lat2 = goal.Adresse?.Coordinate?.Latitude;
            var lon2 = goal.Adresse?.Coordinate?.Longitude;

            Microsoft.Maui.Devices.Sensors.Location position1 = null;
            Microsoft.Maui.Devices.Sensors.Location position2 = null;

            // A missing coordinate leaves that position null, and it is still passed on to
            // Constants.GetAirDistance.
            if (lat1 != null && lon1 != null)
            {
                position1 = new Microsoft.Maui.Devices.Sensors.Location() { Latitude = lat1.Value, Longitude = lon1.Value };
            }

            if (lat2 != null && lon2 != null)
            {
                position2 = new Microsoft.Maui.Devices.Sensors.Location() { Latitude = lat2.Value, Longitude = lon2.Value };
            }

            return Convert.ToInt32(Constants.GetAirDistance(position1, position2));
        }

        public static string CalculateStartDate(TransportMeilensteine firstTransport)
        {
            string startDate = null;

            if (firstTransport?.PlanZeit is not null)
            {
                // Only the calendar date is kept, and it is marked UTC without shifting, so a
                // PlanZeitVon at 14:30 becomes that day at T00:00:00.000Z. The result is null when
                // the milestone or its PlanZeit is null.
                startDate = DateTime.SpecifyKind(firstTransport.PlanZeit.PlanZeitVon.Date,
                    DateTimeKind.Utc).ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
                return startDate;
            }

            return startDate;
        }

        public static string CalculateEndDate(TransportMeilensteine lastTransport)
        {
            string endDate = null;

            if (lastTransport?.PlanZeit is not null)
            {
                // Uses PlanZeitVon of the last milestone, cut to its date the same way.
                endDate = DateTime.SpecifyKind(lastTransport.PlanZeit.PlanZeitVon.Date,
                    DateTimeKind.Utc).ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
                return endDate;
            }

            return endDate;
        }
        
        public static void RemoveTrailerCheckPageFromNavigation()
        {
            var nav = App.Navigation;
            // Takes the second page from the top, so this must run while the page pushed above it
            // is showing. With fewer than two pages the index throws.
            var trailerCheckPage = nav.NavigationStack[^2];
            nav.RemovePage(trailerCheckPage);
        }
    }
}
