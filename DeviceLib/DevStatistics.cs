/*
 * Holds one fixed snapshot of device counters (lamp flashes, filter, X and Y motor steps) and
 * uptime, all set once by the constructor and read-only afterwards because every setter is
 * private.
 */
using System;

namespace DeviceLib
{
    public class DevStatistics
    {
        /// <summary>
        /// Values are stored as given, with no range checks; the ulong counters cannot hold
        /// negative numbers.
        /// </summary>
        public DevStatistics(ulong flashes, ulong filterSteps, ulong xSteps, ulong ySteps, TimeSpan uptime)
        {
            LampFlashes = flashes;
            MotorFilterSteps = filterSteps;
            MotorXSteps = xSteps;
            MotorYSteps = ySteps;
            Uptime = uptime;
        }

        public ulong LampFlashes
        {
            get;
            private set;
        }

        public ulong MotorFilterSteps
        {
            get;
            private set;
        }

        public ulong MotorXSteps
        {
            get;
            private set;
        }

        public ulong MotorYSteps
        {
            get;
            private set;
        }

        public TimeSpan Uptime
        {
            get;
            private set;
        }
    }
}
