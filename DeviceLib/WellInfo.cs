/*
 * Represents a single numbered well, with its category, a tag, optional flags and a selection
 * flag.
 */
using System;

namespace DeviceLib
{
    public class WellInfo
    {
        private uint mNumber;
        private WellCategory mCategory;
        private String mTag;
        /// <summary>
        /// Null when no flags were given; it has no public accessor.
        /// </summary>
        private UInt32? mFlags;
        public Boolean Selected;

        public WellInfo(uint number, WellCategory category, String tag, UInt32? flags = null)
        {
            mNumber = number;
            mCategory = category;
            mTag = tag;
            mFlags = flags;
            // Wells always start unselected.
            Selected = false;
        }

        /// <summary>
        /// The setter is private, so the number is fixed after construction.
        /// </summary>
        public uint Number { get => mNumber; private set => mNumber = value; }
        public WellCategory Category { get => mCategory; set => mCategory = value; }
        public String Tag { get => mTag; set => mTag = value; }
    }
}
