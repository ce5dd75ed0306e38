using System;
using System.Collections.Generic;
using System.Globalization;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Represents a parsed cron-syntax CloudConnector schedule.
    /// </summary>
    public class FullSyncSchedule
    {
        /// <summary>
        /// Day numbers follow cron order, Sunday as 0 through Saturday as 6; shifted days and
        /// DaysOfWeek use these values.
        /// </summary>
        private const int DowSun = 0;
        private const int DowMon = 1;
        private const int DowTue = 2;
        private const int DowWed = 3;
        private const int DowThu = 4;
        private const int DowFri = 5;
        private const int DowSat = 6;
        private const int DowUnknown = -1;

        /// <summary>
        /// Gets a collection of day of week items defined in the schedule
        /// </summary>
        public ICollection<int> DaysOfWeek
        {
            get { return dowList; }
        }

        /// <summary>
        /// Gets the schedule as a human readable display string
        /// </summary>
        public string PrettySchedule
        {
            get { return fullSched; }
        }

        /// <summary>
        /// Gets the time as parsed from the schedule
        /// </summary>
        public DateTime Time
        {
            get { return localDateTime; }
        }

        /// <summary>
        /// Gets a value indicating if the schedule is daily (i.e. occurs every day)
        /// </summary>
        public bool IsDaily
        {
            get { return isDaily; }
        }

        /// <summary>
        /// Gets a value indicating if the schedule is valid or if it could not be parsed properly.
        /// </summary>
        public bool IsValid
        {
            get { return isValid; }
        }

        private string fullSched;
        private bool isValid;

        /// <summary>
        /// Holds local-time day numbers after the UTC shift; ranges add every covered day, and
        /// duplicates are not removed.
        /// </summary>
        private List<int> dowList = new List<int>();
        private bool isDaily = true;
        /// <summary>
        /// Seeds today's date so the UTC time can be built on it; if parsing fails, Time keeps this
        /// value.
        /// </summary>
        private DateTime localDateTime = DateTime.Now;

        /// <summary>
        /// Creates a new instance of the <see cref="FullSyncSchedule"/> class.
        /// </summary>
        /// <param name="schedule">A schedule defined in linux crontab syntax.</param>
        public FullSyncSchedule(string schedule)
        {
            // Any FormatException below leaves IsValid false and sets the fallback text; other
            // exceptions, such as an overflowing hour, propagate to the caller.
            try
            {
                if (schedule == null)
                    throw new System.FormatException();

                // Break schedule into pieces
                char[] splitCriteria = { ' ' };
                string[] chunks = schedule.Split(splitCriteria);

                // At least six space-separated fields are needed because minute, hour and
                // day-of-week are read from indexes 1, 2 and 5; a double space creates an empty
                // field and shifts them.
                if (chunks.Length < 6)
                    throw new System.FormatException();

                string strmin = chunks[1];
                string strHour = chunks[2];
                string strDayofweek = chunks[5];
                int dayItemCount = 0;
                Int32 nHour = Int32.Parse(strHour, CultureInfo.InvariantCulture);
                Int32 nMin = Int32.Parse(strmin, CultureInfo.InvariantCulture);
                // The schedule time is taken as UTC on today's date and converted to local time.
                // An hour outside 0-23 throws ArgumentOutOfRangeException, which the catch does
                // not handle.
                DateTime utcDateTime = new DateTime(localDateTime.Year, localDateTime.Month, localDateTime.Day, nHour, nMin, 0, DateTimeKind.Utc);
                localDateTime = utcDateTime.ToLocalTime();

                string strTime = localDateTime.ToString("t", CultureInfo.CurrentCulture.DateTimeFormat);

                if ((strDayofweek == "*") ||
                    (strDayofweek == "?"))
                {
                    fullSched = "Every day at " + strTime;
                    isDaily = true;
                }
                else
                {
                    // Days the local date moved from the UTC date, e.g. 23:00 UTC becoming 08:00
                    // the next day at UTC+9 gives 1, so Mon becomes Tue.
                    int timeLag = (localDateTime.Date - utcDateTime.Date).Days;
                    char[] splitCriteriaDow = { ',' };
                    string[] dows = strDayofweek.Split(splitCriteriaDow);
                    string currentSchedule = null;
                    string nextSchedule = String.Empty;
                    if (dows == null)
                    {
                        throw new System.FormatException();
                    }
                    // Joining lags one item behind so the last item can be attached with "and".
                    // For "1,3,5" the result is "Mon, Wed, and Fri"; two items give "Mon and Wed".
                    foreach (string strday in dows)
                    {
                        if (string.IsNullOrEmpty(currentSchedule))
                        {
                            currentSchedule = nextSchedule;
                        }
                        else
                        {
                            currentSchedule = currentSchedule + ", " + nextSchedule;
                        }
                        ++dayItemCount;
                        int nday = GetDayOfWeekValue(strday);

                        if (DowUnknown != nday)
                        {
                            // Adding 7 before the modulo keeps the result in 0-6 when the lag is
                            // -1, e.g. Sun (0) with lag -1 becomes Sat (6).
                            nday = (nday + timeLag + 7) % 7;
                            dowList.Add(nday);
                            nextSchedule = GetDisplayDayOfWeek(nday);
                        }
                        else
                        {
                            // Any item that is not a single day is treated as a range; if that
                            // also fails it throws FormatException and the whole schedule is
                            // marked invalid.
                            nextSchedule = GetDisplayRangeDayOfWeek(strday, timeLag);
                        }
                    }
                    if (string.IsNullOrEmpty(currentSchedule))
                    {
                        currentSchedule = nextSchedule;
                    }
                    else if (dayItemCount == 2)
                    {
                        currentSchedule = currentSchedule + " and " + nextSchedule;
                    }
                    else
                    {
                        currentSchedule = currentSchedule + ", and " + nextSchedule;
                    }
                    fullSched = "Every " + currentSchedule + " at " + strTime;
                    isDaily = false;
                }
                isValid = true;
            }
            catch (FormatException) 
            { 
                fullSched = "Could not parse schedule"; 
            }
        }               

        /// <summary>
        /// Gets the display string for a particular day of the week.
        /// </summary>
        /// <param name="day">The day of the week (Sun=0 .. Sat=6)</param>
        /// <returns>Abbreviated display name for the day (i.e. Sun)</returns>
        public static string GetDisplayDayOfWeek(int day)
        {
            string name = "Unknown";

            switch (day)
            {
                case DowSun: name = "Sun"; break;
                case DowMon: name = "Mon"; break;
                case DowTue: name = "Tue"; break;
                case DowWed: name = "Wed"; break;
                case DowThu: name = "Thu"; break;
                case DowFri: name = "Fri"; break;
                case DowSat: name = "Sat"; break;
            }
            return name;
        }

        /// <summary>
        /// Gets a value representing the day of the week
        /// </summary>
        /// <param name="dow">The abbreviated weekday name or a number between 0 and 6</param>
        /// <returns>A numerical value between 0 and 6 for sunday through saturday, or -1 if the day is invalid.</returns>
        public static int GetDayOfWeekValue(string dow)
        {
            int dayValue = -1;
            // Numbers outside 0-6, including 7, are rejected rather than wrapped.
            if (Int32.TryParse(dow, out dayValue))
            {
                if ((dayValue < 0) || (dayValue > 6))
                {
                    return DowUnknown;
                }
                return dayValue;
            }

            dayValue = DowUnknown;
            // Names are matched case-insensitively and only as three-letter abbreviations.
            switch (dow.ToLower(CultureInfo.InvariantCulture))
            {
                case "sun": dayValue = DowSun; break;
                case "mon": dayValue = DowMon; break;
                case "tue": dayValue = DowTue; break;
                case "wed": dayValue = DowWed; break;
                case "thu": dayValue = DowThu; break;
                case "fri": dayValue = DowFri; break;
                case "sat": dayValue = DowSat; break;
            }

            return dayValue;
        }

        private string GetDisplayRangeDayOfWeek(string dayRange, int timelag)
        {
            char[] splitChar = { '-' };
            string[] days = dayRange.Split(splitChar);
            if (days == null || days.Length != 2)
            {
                throw new System.FormatException();
            }
            int startValue = GetDayOfWeekValue(days[0]);
            int endValue = GetDayOfWeekValue(days[1]);
            if (startValue == DowUnknown || endValue == DowUnknown) throw new System.FormatException();
            int start = (startValue + timelag + 7) % 7;
            int end = (endValue + timelag + 7) % 7;
            // A range that wraps the week is split in two. For example, Fri-Mon gives start 5 and
            // end 1, adding 0,1 and then 5,6. Equal ends also take this branch and add all seven
            // days.
            if (start < end)
            {
                for (int t = start; t <= end; t++)
                {
                    dowList.Add(t);
                }
            }
            else
            {
                for (int t = 0; t <= end; t++)
                {
                    dowList.Add(t);
                }
                for (int t = start; t < 7; t++)
                {
                    dowList.Add(t);
                }
            }
            // Shows the shifted endpoints, so the text matches the local days added to dowList.
            return GetDisplayDayOfWeek(start) + "-" + GetDisplayDayOfWeek(end);
        }
    }
}
