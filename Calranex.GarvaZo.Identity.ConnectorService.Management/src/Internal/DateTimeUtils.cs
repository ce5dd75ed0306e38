/*
 * Turns the web service's millisecond Unix timestamps into DateTime values, shifted by the
 * machine's local offset at the time of the call.
 */
using System;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    static class DateTimeUtils
    {
        static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        const int OneSecond = 1000;

        internal static DateTime UnixTimeToDateTime(long milliSeconds)

        {
            DateTime today = DateTime.Now;

			long offsetSeconds = (today.Ticks - DateTime.UtcNow.Ticks)/TimeSpan.TicksPerSecond;

            // Integer division drops the sub-second part. For example, 3,601,500 ms with a +7200 s
            // offset gives epoch plus 3601 + 7200 = 10,801 seconds.
            return Epoch.AddSeconds(milliSeconds/OneSecond + offsetSeconds);
        }
    }

}
