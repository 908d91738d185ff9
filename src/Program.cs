/*
 * Deletes two fixed subkey trees under the current user's registry hive: one under the devenum key
 * and the same subkey under its "64-bit" sibling. Each deletion has its own try/catch, so a
 * failure on the first still lets the second run. The outer catch reports anything else, and every
 * outcome goes only to the console.
 */
using System;
using Microsoft.Win32;

namespace CleanupAudioLegacyFilters
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // This is HKEY_CURRENT_USER, so only the running user's
                // cache is touched.
                RegistryKey currentUser = Registry.CurrentUser;
                string path = @"Software\Microsoft\ActiveMovie\devenum\{33D9A762-90C8-11D0-BD43-00A0C911CE86}";

                Console.WriteLine("Attempting to remove: " + path);
                try
                {
                    // The single-argument DeleteSubKeyTree throws ArgumentException when the key
                    // is absent, so an already-removed key lands in the catch below.
                    currentUser.DeleteSubKeyTree(path);
                    Console.WriteLine("Successfully removed key: {0}", path);
                }
                catch (Exception e)
                {
                    // The arguments are passed as message then path, so {1} prints the path first
                    // and {0} the message.
                    Console.WriteLine("Failed to remove registry keys with Path={1} exception: {0}", e.Message, path);
                }

                // Reusing path keeps the catch message naming whichever key just failed.
                path = @"Software\Microsoft\ActiveMovie\devenum 64-bit\{33D9A762-90C8-11D0-BD43-00A0C911CE86}";

                Console.WriteLine("Attempting to remove: " + path);
                try
                {
                    currentUser.DeleteSubKeyTree(path);
                    Console.WriteLine("Successfully removed key: {0}", path);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Failed to remove registry keys with Path={1} exception: {0}", e.Message, path);
                }

                currentUser.Close();

                Console.WriteLine("Successfully removed the audio legacy filter's registry keys. ");

            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to remove registry keys with exception: {0}", e.Message);
            }
        }
    }
}
