/*
 * Keeps a simulated date and time that moves forward only through Advance, using its own
 * month-length table, leap-year rule and Monday-first weekday. Alongside the date it measures how
 * fast simulated time runs against real time. It logs those figures each time the month changes,
 * then starts a new measurement. ToDateTime and FromDateTime convert to and from DateTime.
 */
using System;
using StringDecoding;

namespace Dashboard
{
    public class SimulatedClock
    {
        public int Year
        {
            get => year; set => year = value;
        }

        public int Month
        {
            get => month; set => month = value;
        }

        public int Day
        {
            get => day; set => day = value;
        }

        public Weekday WeekdayIndex
        {
            get => weekdayIndex; set => weekdayIndex = value;
        }

        public int Hour
        {
            get => hour; set => hour = value;
        }

        public int Minute
        {
            get => minute; set => minute = value;
        }

        private int year = 2026;
        private int month = 1;
        private int day = 1;
        /// <summary>
        /// Advance moves the weekday on at each midnight instead of deriving it from the date.
        /// Setting Day, Month or Year directly therefore leaves the weekday unchanged.
        /// </summary>
        private Weekday weekdayIndex;
        private int hour;
        private int minute;
        /// <summary>
        /// These fields and the two counters describe the current measurement span: the real start
        /// time, the month it covers, the ticks taken and the simulated minutes added.
        /// </summary>
        private DateTime measureStart;
        private int measureYear;
        private int measureMonth;
        private long tickCount;
        private long minutesAdded;

        private static readonly int[] DaysInMonth = new int[]
        {
            31, 28, 31, 30, 31, 30,
            31, 31, 30, 31, 30, 31
        };

        public SimulatedClock()
        {
            var dt = new DateTime(2026, 1, 1, 0, 0, 0);

            this.Year = dt.Year;
            this.Month = dt.Month;
            this.Day = dt.Day;
            this.Hour = dt.Hour;
            this.Minute = dt.Minute;

            // DayOfWeek counts from Sunday = 0. Adding 6 and taking mod 7 maps Monday to 0 and
            // Sunday to 6, matching Weekday.
            this.WeekdayIndex = (Weekday)(((int)dt.DayOfWeek + 6) % 7);
            measureStart = DateTime.UtcNow;
            measureYear = this.Year;
            measureMonth = this.Month;
            tickCount = 0;
            minutesAdded = 0;
        }

        // 10-minute tick
        public void Advance(int deltaMinutes = 10)
        {
            // A default measureStart restarts the measurement from the clock's current month.
            if (measureStart == default)
            {
                measureStart = DateTime.UtcNow;
                measureYear = this.Year;
                measureMonth = this.Month;
                tickCount = 0;
                minutesAdded = 0;
            }

            tickCount++;
            minutesAdded += deltaMinutes;

            // Each unit carries over at most once per call, which fits steps under an hour such as
            // the default. Example: 23:50 + 10 gives minute 60, so minute 0 and hour 24, so hour
            // 0, the next day and the next weekday.
            this.Minute += deltaMinutes;
            if (this.Minute >= 60)
            {
                this.Minute -= 60;
                this.Hour++;
            }

            if (this.Hour >= 24)
            {
                this.Hour = 0;
                this.Day++;
                this.WeekdayIndex = (Weekday)(((int)this.WeekdayIndex + 1) % 7);
            }

            int daysInThisMonth = DaysInMonth[this.Month - 1];
            // IsLeapYear applies the Gregorian rule: 2028 gives February 29 days, 2100 gives 28
            // and 2000 gives 29.
            if (this.Month == 2 && IsLeapYear(this.Year))
            {
                daysInThisMonth = 29;
            }

            if (this.Day > daysInThisMonth)
            {
                this.Day = 1;
                this.Month++;
            }

            if (this.Month > 12)
            {
                this.Month = 1;
                this.Year++;
            }

            // This fires on the first tick after the month rolls over. Elapsed seconds are floored
            // at 0.001 so the rates never divide by zero. Log writes only when logging is enabled,
            // but the counters reset either way.
            if (this.Month != measureMonth || this.Year != measureYear)
            {
                TimeSpan delta = DateTime.UtcNow - measureStart;
                double sec = Math.Max(delta.TotalSeconds, 0.001);

                double ticksPerSecond = tickCount / sec;

                // ake dni game pridal
                double gameDaysAdded = minutesAdded / 1440.0;

                // ako dlho trvalo pridanie gameDaysAdded
                // (dni game / sekundu)
                double gameDaysPerSecond = gameDaysAdded / sec;

                FileLogger.Log
                    ($"{StringTable.dyf()}{delta:mm\\:ss\\:fff}{StringTable.cos()}{measureYear.ToString(StringTable.dyh())}{StringTable.cpm()}{measureMonth.ToString(StringTable.dyi())}{StringTable.dyj()}{tickCount}{StringTable.cmd()}{ticksPerSecond:0.00}{StringTable.dyk()}{gameDaysAdded:0.00}{StringTable.cmd()}{gameDaysPerSecond:0.0000}{StringTable.dym()}");

                // reset pre dalsi merany usek
                measureStart = DateTime.UtcNow;
                measureYear = this.Year;
                measureMonth = this.Month;
                tickCount = 0;
                minutesAdded = 0;
            }
        }

        private bool IsLeapYear(int year)
        {
            return (year % 4 == 0 && year % 100 != 0) || year % 400 == 0;
        }

        public DateTime ToDateTime()
        {
            // Throws if the public setters left an impossible combination, such as Day 31 in
            // April.
            return new DateTime(this.Year, this.Month, this.Day, this.Hour, this.Minute, 0);
        }

        /// <summary>
        /// The object initializer runs after the constructor, so it sets the measured month too.
        /// </summary>
        public static SimulatedClock FromDateTime(DateTime dt)
        {
            // measureStart keeps the creation time the constructor set, because the initializer
            // does not touch it.
            return new SimulatedClock
            {
                Year = dt.Year,
                Month = dt.Month,
                Day = dt.Day,
                Hour = dt.Hour,
                Minute = dt.Minute,
                WeekdayIndex = (Weekday)(((int)dt.DayOfWeek + 6) % 7),
                measureYear = dt.Year,
                measureMonth = dt.Month
            };
        }

        public enum Weekday
        {
            Monday,
            Tuesday,
            Wednesday,
            Thursday,
            Friday,
            Saturday,
            Sunday
        }
    }
}
