/*
 * Loads user settings from a file when initialized, or creates defaults and writes them when no
 * file can be read. Each property setter writes the settings back to the file only when the value
 * actually changes. Initialize must run first, since the other members use the settings object and
 * file manager it sets.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace DeviceLib
{
    public class SettingsManager : Manager
    {
        public enum LanguageType
        {
            /// <summary>
            /// Each description holds the culture name for its language.
            /// </summary>
            [Description("en-US")] en_US,
            [Description("fi-FI")] fi_FI,
            [Description("zh-CN")] zh_CN
        }

        [Serializable]
        public class Settings
        {
            public LanguageType Language { get; set; }

            public bool DebugMode { get; set; }
        }

        private Settings mSettings;
        private FileManager mFileManager;


        public override void Initialize()
        {
            base.Initialize();

            mFileManager = Factory.GetInstance().GetFileManager();

            mSettings = mFileManager.ReadSettingsFromFile();
            if (mSettings == null)
            {
                mSettings = new Settings();
                // Writes the defaults right away, so a settings file exists from then on.
                FactoryReset();
            }

            IsInitialized = true;
        }

        /// <summary>
        /// Resets the current settings to English with debug mode off, then saves them.
        /// </summary>
        public void FactoryReset()
        {
            mSettings.Language = LanguageType.en_US;
            mSettings.DebugMode = false;

            SaveSettings();
        }

        public void SaveSettings()
        {
            mFileManager.WriteSettingsToFile(mSettings);
        }

        public LanguageType ActiveLanguage
        {
            get => mSettings.Language; set
            {
                if (value != mSettings.Language)
                {
                    mSettings.Language = value;
                    SaveSettings();
                }
            }
        }

        public string SwVersion
        {
            // Taken from the version of the entry assembly, not from this library.
            get => Assembly.GetEntryAssembly().GetName().Version.ToString();
        }

        public bool DebugMode
        {
            get => mSettings.DebugMode; set
            {
                if (value != mSettings.DebugMode)
                {
                    mSettings.DebugMode = value;
                    SaveSettings();
                }
            }
        }

    }
}
