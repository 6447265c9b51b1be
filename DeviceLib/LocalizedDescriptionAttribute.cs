using System;
using System.ComponentModel;
using System.Globalization;
using DeviceLib.Resources;
using System.Resources;

namespace DeviceLib
{
    /// <summary>
    /// Implements an DescriptionAttribute that supports localization of the description.
    /// </summary>
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly string mResourceKey;
        private readonly ResourceManager mResourceManager;

        public LocalizedDescriptionAttribute(string resourceKey, Type resourceType)
        {
            this.mResourceManager = Resources.Resources.ResourceManager;
            this.mResourceKey = resourceKey;
        }

        public override string Description
        {
            get
            {
                // An unset Culture means the UI culture, as in the generated Resources class.
                CultureInfo culture = Resources.Resources.Culture ?? CultureInfo.CurrentUICulture;
                // The lookup runs on every read, so a change of Resources.Culture takes effect at
                // once. tryParents lets a missing culture fall back to its parent.
                string description = mResourceManager.GetResourceSet(culture, true, true).GetString(mResourceKey);
                // A missing or blank entry shows the key in brackets, e.g. "[[Idle]]", so
                // untranslated keys stand out in the UI.
                return string.IsNullOrWhiteSpace(description) ? string.Format("[[{0}]]", mResourceKey) : description;
            }
        }
    }
}
