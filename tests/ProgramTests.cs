/*
 * Tests run the program's entry point in-process against the real current-user registry, then
 * check both the keys left behind and the console text. Each test first creates or deletes keys
 * under the devenum path, calls Run, then asserts, so the registry and Console output are
 * process-wide state shared by both tests.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace CleanupAudioLegacyFilters.Tests
{
    public class ProgramTests
    {
        const string Devenum = @"Software\Microsoft\ActiveMovie\devenum";
        /// <summary>
        /// Appended to both the plain and the " 64-bit" devenum path, so one constant names the
        /// category in both caches.
        /// </summary>
        const string Category = @"\{33D9A762-90C8-11D0-BD43-00A0C911CE86}";

        // Starts the exe's Main with no arguments, as a user does, and returns what it printed.
        static string Run()
        {
            var output = new StringWriter();
            Console.SetOut(output);
            // Console output stays pointed at this writer after Run returns.
            Assembly.Load("CleanupAudioLegacyFilters").EntryPoint.Invoke(null, new object[] { new string[0] });
            return output.ToString();
        }

        static bool Exists(string path)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
                return key != null;
        }

        [Fact]
        public void RemovesBothCacheKeysAndKeepsOtherCategories()
        {
            Registry.CurrentUser.CreateSubKey(Devenum + Category + @"\Filter").Close();
            Registry.CurrentUser.CreateSubKey(Devenum + " 64-bit" + Category).Close();
            // A sibling category that must survive, proving removal targets only the one category.
            Registry.CurrentUser.CreateSubKey(Devenum + @"\{Other}").Close();

            string output = Run();

            Assert.False(Exists(Devenum + Category));
            Assert.False(Exists(Devenum + " 64-bit" + Category));
            Assert.True(Exists(Devenum + @"\{Other}"));
            Assert.Contains("Successfully removed key: " + Devenum + " 64-bit" + Category, output);
        }

        [Fact]
        public void MissingKeyFailsAloneAndTheOtherIsStillRemoved()
        {
            // Passing false makes this succeed whether or not the key exists, so the test starts
            // with the key absent.
            Registry.CurrentUser.DeleteSubKeyTree(Devenum + Category, false);
            Registry.CurrentUser.CreateSubKey(Devenum + " 64-bit" + Category).Close();

            string output = Run();

            Assert.Contains("Failed to remove registry keys with Path=" + Devenum + Category, output);
            Assert.False(Exists(Devenum + " 64-bit" + Category));
        }
    }
}
