using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;

namespace Utils
{
    public static class MyUtils
    {
        public static IPAddress GetMyIpAddress()
        {
            // First() throws InvalidOperationException when the host has no IPv4 address; with
            // several, the order returned by DNS decides which one wins.
            return Dns.GetHostAddresses(Dns.GetHostName()).Where(address => address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).First();
        }

        public static string CalculateMD5Hash(string txt)
        {
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            // UTF-8 gives ASCII text the same bytes as ASCII, and keeps other characters apart.
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(txt);
            byte[] hash = md5.ComputeHash(inputBytes);

            // convert byte array to hex string
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // "X2" yields two uppercase hex digits per byte, giving 32 characters for the
                // 16-byte digest.
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
