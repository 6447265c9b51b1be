/*
 * Carries one upgrade report as a progress number, a phase text and a version text, all fixed by
 * the constructor because the setters are private.
 */
using System;

namespace DeviceLib
{
    public class DevUpgradeStatus
    {
        public DevUpgradeStatus(uint progress, string phase, string version)
        {
            Progress = progress;
            Phase = phase;
            Version = version;
        }

        public uint Progress
        {
            get;
            private set;
        }

        public string Phase
        {
            get;
            private set;
        }

        public string Version
        {
            get;
            private set;
        }
    }
}
