/*
 * Tests the weekday bit mask used for scheduling backups, with one bit per day from Monday as 1 to
 * Sunday as 64.
 */
using System;
using ProgramaBackup.Util;
using Xunit;

namespace ProgramaBackup.Tests
{
    public class ScheduleTests
    {
        [Fact]
        public void BuildsWeekdayMaskFromCheckedDays()
        {
            // Monday (1) plus Friday (16) is 17; the first flag selects all seven days, 127,
            // whatever the others say; no day checked gives 0.
            Assert.Equal(17, ToolProgramaBackup.getFlagDiaSemanaForBackup(false, true, false, false, false, true, false, false));
            Assert.Equal(127, ToolProgramaBackup.getFlagDiaSemanaForBackup(true, false, false, false, false, false, false, false));
            Assert.Equal(0, ToolProgramaBackup.getFlagDiaSemanaForBackup(false, false, false, false, false, false, false, false));
        }

        [Fact]
        public void TodaysFlagIsTheBitOfTodaysCheckbox()
        {
            // Checkboxes run Monday to Sunday.
            var dias = new bool[7];
            // Shifts DayOfWeek, where Sunday is 0, so that Monday is index 0 and Sunday is 6.
            dias[((int)DateTime.Now.DayOfWeek + 6) % 7] = true;

            int mask = ToolProgramaBackup.getFlagDiaSemanaForBackup(false, dias[0], dias[1], dias[2], dias[3], dias[4], dias[5], dias[6]);

            Assert.Equal(mask, ToolProgramaBackup.getFlagNowWeekDayForBackup());
        }
    }
}
