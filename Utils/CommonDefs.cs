/*
 * Reports whether a real network connection is up. The OS flag alone is not enough: at least one
 * interface must also be up and not be loopback, tunnel or named as virtual.
 */
using System;
using System.Net.NetworkInformation;

namespace Utils
{
    public class CommonDefs
    {
        public static bool IsNetworkAvailable()
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                foreach (var item in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // The text checks catch adapters whose type looks physical but whose Name or
                    // Description contains "virtual" or "loopback" in any letter case.
                    if (
                            item.OperationalStatus == OperationalStatus.Up &&
                            (
                              item.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                              item.NetworkInterfaceType != NetworkInterfaceType.Tunnel &&
                              item.Description.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) < 0 &&
                              item.Name.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) < 0 &&
                              item.Description.IndexOf("loopback", StringComparison.OrdinalIgnoreCase) < 0 &&
                              item.Name.IndexOf("loopback", StringComparison.OrdinalIgnoreCase) < 0
                            )
                        )
                    {
                        return true;
                    }
                }
            }
            // Reached when the OS reports no network or no interface passes the filter.
            return false;
        }
    }
}
