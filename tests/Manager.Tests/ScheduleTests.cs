using System;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager;
using Xunit;

namespace Manager.Tests
{
    /// <summary>
    /// The full-sync schedule is saved as the cron string Main.ConfigurationReadSave.cs builds
    /// ("0 min hour ? * days *", UTC) and read back by FullSyncSchedule for the schedule tab and
    /// the dashboard.
    /// </summary>
    public class ScheduleTests
    {
        [Fact]
        public void CronStringAsSaved_ReadsBackToDaysAndTime()
        {
            // 12:30 UTC is on the same date in every time zone from UTC-12 to UTC+11, so no day shifts.
            var schedule = new FullSyncSchedule("0 30 12 ? * MON-WED,FRI *");

            Assert.True(schedule.IsValid);
            Assert.False(schedule.IsDaily);
            Assert.Equal(new[] { 1, 2, 3, 5 }, schedule.DaysOfWeek);
            DateTime utc = schedule.Time.ToUniversalTime();
            Assert.Equal(12, utc.Hour);
            Assert.Equal(30, utc.Minute);
        }

        [Fact]
        public void AllDays_IsDaily()
        {
            var schedule = new FullSyncSchedule("0 0 3 ? * * *");

            Assert.True(schedule.IsValid);
            Assert.True(schedule.IsDaily);
            Assert.Empty(schedule.DaysOfWeek);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("0 30 12 ? *")]
        [InlineData("0 30 12 ? * MON-XYZ *")]
        public void Unparsable_IsInvalid(string cron)
        {
            var schedule = new FullSyncSchedule(cron);

            Assert.False(schedule.IsValid);
            Assert.Equal("Could not parse schedule", schedule.PrettySchedule);
        }
    }
}
