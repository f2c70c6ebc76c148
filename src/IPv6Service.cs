/*
 * Toggles IPv6 per network interface by writing "1" or "0" to its
 * /proc/sys/net/ipv6/conf/<name>/disable_ipv6 file. Disable covers every non-loopback interface,
 * Enable only the names passed in, and each returns just the names whose value it changed.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;

namespace DisableAndEnableIPv6
{
    public static class IPv6Service
    {
        public static string[] GetAllNetworkCards()
        {
            List<string> cards = new List<string>();
            foreach (var card in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Loopback is skipped, so Disable never touches lo.
                if (card.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    cards.Add(card.Name);
                }
            }
            return cards.ToArray();
        }

        public static string[] Disable()
        {
            List<string> cards = new List<string>();
            foreach (var card in GetAllNetworkCards())
            {
                if (SetDisableIPv6(card, "1"))
                {
                    cards.Add(card);
                }
            }
            return cards.ToArray();
        }

        public static string[] Enable(string[] cards)
        {
            List<string> enabledCards = new List<string>();
            foreach (var card in cards)
            {
                if (SetDisableIPv6(card, "0"))
                {
                    enabledCards.Add(card);
                }
            }
            return enabledCards.ToArray();
        }

        static bool SetDisableIPv6(string card, string value)
        {
            string fileName = "/proc/sys/net/ipv6/conf/" + card + "/disable_ipv6";
            // Returns false without writing when the file is absent or already holds the target
            // value; for example, a file reading "1\n" trims to "1" and Disable skips it, so the
            // returned lists name only real changes.
            if (File.Exists(fileName) == false || File.ReadAllText(fileName).Trim() == value)
            {
                return false;
            }
            File.WriteAllText(fileName, value);
            return true;
        }
    }
}
