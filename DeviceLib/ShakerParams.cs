/*
 * Looks up shaker speed and amplitude from two static tables shared by the whole process, indexed
 * by shake type (rows 0 to 2) and level. Speed has levels 0 to 2 and amplitude levels 0 to 3. Each
 * setter writes the same values into every row, so after any call all three types return identical
 * numbers for a given level.
 */
using System.Windows;

namespace DeviceLib
{
    public static class ShakerParams
    {
        private static uint[,] SHAKE_SPEED_TABLE =
        {
            { 50000, 75000, 100000 }, /* orbital, type 0 */
            { 50000, 75000, 100000 }, /* linear, type 1 */
            { 50000, 75000, 100000 }  /* vibration, type 2 */
        };

        private static uint[,] SHAKE_AMPLITUDE_TABLE =
        {
            { 500, 750, 1000, 1500 }, /* orbital, type 0 */
            { 500, 750, 1000, 1500 }, /* linear, type 1 */
            { 500, 750, 1000, 1500 }  /* vibration, type 2 */
        };

        public static void SetSHAKE_SPEED_TABLE(uint low, uint med, uint hi)
        {
            SHAKE_SPEED_TABLE[0, 0] = low;
            SHAKE_SPEED_TABLE[0, 1] = med;
            SHAKE_SPEED_TABLE[0, 2] = hi;

            SHAKE_SPEED_TABLE[1, 0] = low;
            SHAKE_SPEED_TABLE[1, 1] = med;
            SHAKE_SPEED_TABLE[1, 2] = hi;

            SHAKE_SPEED_TABLE[2, 0] = low;
            SHAKE_SPEED_TABLE[2, 1] = med;
            SHAKE_SPEED_TABLE[2, 2] = hi;
        }

        public static void SetSHAKE_AMP_TABLE(uint low, uint med, uint hi, uint max)
        {
            SHAKE_AMPLITUDE_TABLE[0, 0] = low;
            SHAKE_AMPLITUDE_TABLE[0, 1] = med;
            SHAKE_AMPLITUDE_TABLE[0, 2] = hi;
            SHAKE_AMPLITUDE_TABLE[0, 3] = max;

            SHAKE_AMPLITUDE_TABLE[1, 0] = low;
            SHAKE_AMPLITUDE_TABLE[1, 1] = med;
            SHAKE_AMPLITUDE_TABLE[1, 2] = hi;
            SHAKE_AMPLITUDE_TABLE[1, 3] = max;

            SHAKE_AMPLITUDE_TABLE[2, 0] = low;
            SHAKE_AMPLITUDE_TABLE[2, 1] = med;
            SHAKE_AMPLITUDE_TABLE[2, 2] = hi;
            SHAKE_AMPLITUDE_TABLE[2, 3] = max;
        }

        /// <summary>
        /// Indexes are not clamped. For example, type 3 or level 3 throws IndexOutOfRangeException.
        /// </summary>
        public static uint GetSpeed(int type, int level)
        {
            return SHAKE_SPEED_TABLE[type, level];
        }

        /// <summary>
        /// Level 3 is valid only for amplitude. For example, GetAmplitude(1, 3) returns 1500 until
        /// SetSHAKE_AMP_TABLE replaces it with its max argument.
        /// </summary>
        public static uint GetAmplitude(int type, int level)
        {
            return SHAKE_AMPLITUDE_TABLE[type, level];
        }
    }
}
