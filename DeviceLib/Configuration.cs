/*
 * Holds string settings in a dictionary; SetValue overwrites an existing key, and GetValue returns
 * an empty string for a missing key, so a missing key reads the same as an empty value.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Utils;

namespace DeviceLib
{
    public class Configuration
    {
        private Dictionary<string, string> mValues = new Dictionary<string, string>();

        public Configuration()
        {
        }

        public void SetValue(string key, string value)
        {
            mValues[key] = value;
        }

        public string GetValue(string key)
        {
            String value = "";
            if (mValues.ContainsKey(key))
            {
                value = mValues[key];
            }
            return value;
        }
    }
}
