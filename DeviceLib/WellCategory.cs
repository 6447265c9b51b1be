/*
 * Describes a named, coloured category that wells can be assigned to, with a selection flag.
 */
using System.ComponentModel;

namespace DeviceLib
{
    public class WellCategory 
    {
        // Default category is 1
        public const uint DEFAULT_CATEGORY_ID = 1;
        /// <summary>
        /// The colour is packed as 0xRRGGBB.
        /// </summary>
        public const uint DEFAULT_CATEGORY_COLOR = 0xFFC800; // 255,200,0

        public uint Id;
        public string Name;
        public string Description;
        public uint Color;
        public bool selected;

        public WellCategory(uint id, string name, string descr, uint color)
        {
            Id = id;
            Name = name;
            // A null description is stored as an empty string.
            Description = (descr != null) ? descr : "";
            Color = color;
            // New categories start selected.
            selected = true;
        }
    }
}
