/*
 * Runs the program's entry point in-process with scripted console input, then checks its output,
 * the card1 and card2 disable_ipv6 files and the ipv6.data list kept in the working directory.
 */
using System;
using System.IO;
using System.Linq;
using DisableAndEnableIPv6;
using Xunit;

namespace Demo.Tests
{
    public class ProgramTests
    {
        public ProgramTests()
        {
            // xUnit builds a new instance per test, so each test starts in an empty directory with
            // no ipv6.data left by another test.
            Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        }

        static string Run(string input)
        {
            // A final 9 line always follows the given input, and output is captured so it can be
            // compared as one string.
            Console.SetIn(new StringReader(input + "\n9\n"));
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            typeof(IPv6Service).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            return output.ToString();
        }

        static void TurnCardsOn()
        {
            File.WriteAllText("/proc/sys/net/ipv6/conf/card1/disable_ipv6", "0");
            File.WriteAllText("/proc/sys/net/ipv6/conf/card2/disable_ipv6", "0");
        }

        static string ReadCards()
        {
            return File.ReadAllText("/proc/sys/net/ipv6/conf/card1/disable_ipv6")
                + File.ReadAllText("/proc/sys/net/ipv6/conf/card2/disable_ipv6");
        }

        [Fact]
        public void ListShowsTheCardsButNotLoopback()
        {
            string output = Run("0");
            Assert.Matches(@"# \d\tcard1", output);
            Assert.Matches(@"# \d\tcard2", output);
            Assert.DoesNotContain("\tlo", output);
        }

        [Fact]
        public void DisableTurnsOffOnlyTheCardsThatWereOn()
        {
            TurnCardsOn();
            string output = Run("1");
            Assert.Contains("card1 Disable Sucessful !", output);
            Assert.Contains("card2 Disable Sucessful !", output);
            Assert.Equal("1\n1\n", ReadCards());
            string[] saved = File.ReadAllLines("ipv6.data");
            Assert.Equal(new[] { "card1", "card2" }, saved.Order());

            // A second Disable finds both cards already at "1", so it prints nothing and leaves
            // the saved list unchanged.
            Assert.Equal("", Run("1"));
            Assert.Equal(saved, File.ReadAllLines("ipv6.data"));
        }

        [Fact]
        public void EnableTurnsTheSavedCardsOnAndSkipsMissingOnes()
        {
            TurnCardsOn();
            Run("1");
            // Adds a name that has no disable_ipv6 file; SetDisableIPv6 returns false for it, so
            // no success line names it.
            File.AppendAllText("ipv6.data", "gone\n");
            string output = Run("2");
            Assert.Contains("card1 Enable Sucessful !", output);
            Assert.Contains("card2 Enable Sucessful !", output);
            Assert.DoesNotContain("gone", output);
            Assert.Equal("0\n0\n", ReadCards());
            Assert.False(File.Exists("ipv6.data"));
        }

        [Fact]
        public void NonNumberAsksAgainAndEnableWithoutListDoesNothing()
        {
            // Non-numeric input yields only the expected message, and the 2 that follows, with no
            // saved list, adds no output.
            Assert.Equal("请输入合法的数字 !\n", Run("abc\n2"));
        }
    }
}
