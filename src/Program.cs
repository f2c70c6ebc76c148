/*
 * Reads numbers from the console until it gets a command to run, then runs it once and exits. 0
 * lists the network cards, 1 disables IPv6 and saves the names of the affected cards to a file,
 * and 2 re-enables the cards named in that file and then deletes it.
 */
using System;
using System.IO;
using DisableAndEnableIPv6;

namespace Demo
{
    class Program
    {
        /// <summary>
        /// A relative path, so it resolves against the current working directory; it connects what
        /// option 1 writes to what option 2 reads.
        /// </summary>
        static string SaveDisableIPv6FileName = "ipv6.data";

        static void Main(string[] args)
        {
            while (true)
            {
                string strInput = Console.ReadLine();
                int number = 0;

                // Non-numeric input shows a message and prompts again rather than exiting.
                if (int.TryParse(strInput, out number) == false)
                {
                    Console.WriteLine("请输入合法的数字 !");
                    continue;
                }

                if (number == 0)
                {
                    string[] ethernetCards = IPv6Service.GetAllNetworkCards();
                    for (int i = 0; i < ethernetCards.Length; i++)
                    {
                        Console.WriteLine(string.Format("# {0}\t{1}", 
                            (i + 1), ethernetCards[i]));
                    }
                    break;
                }
                if (number == 1)
                {
                    string[] cards = IPv6Service.Disable();
                    foreach (var card in cards)
                    {
                        Console.WriteLine(string.Format("{0} Disable Sucessful !", card));
                    }
                    // When nothing was disabled, the file is not rewritten, so any list from an
                    // earlier run stays in place.
                    if (cards.Length == 0)
                    {
                        break;
                    }
                    File.WriteAllLines(SaveDisableIPv6FileName, cards);
                    break;
                }
                if (number == 2)
                {
                    // With no saved list there is nothing to re-enable, so the program prompts
                    // again.
                    if (File.Exists(SaveDisableIPv6FileName) == false)
                    {
                        continue;
                    }
                    string[] cards = IPv6Service.Enable(File.ReadAllLines(SaveDisableIPv6FileName));
                    foreach (var card in cards)
                    {
                        Console.WriteLine(string.Format("{0} Enable Sucessful !", card));
                    }
                    // A failed delete is ignored, which leaves the file for the next option 2.
                    try
                    {
                        File.Delete(SaveDisableIPv6FileName);
                    }
                    catch
                    {

                    }
                    break;
                }
                // Any other number ends the program without doing anything.
                break;
            }
        }
    }
}
