using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using App.Layouts;
using App.Packing;
using Layouts;
using StringResources;
using static App.Packing.Logger;

namespace CardGame2
{
    public static class Program
    {
        [STAThread()]
        private static int Main(string[] args)
        {
            MainScreen screen = null;
            try
            {
                bool switchGiven = false;
                // The switch is set only when exactly one argument is given and it equals the
                // expected string.
                if (args != null && args.Length == 1 && args[0] != null && args[0].Equals(StringTable.GetString7480()))
                {
                    switchGiven = true;
                }
                screen = new MainScreen(args, true, default(DeviceProfile.ScreenMode?), null, StringTable.GetString7481(), true, default(DeviceProfile.ScreenMode?), null, switchGiven);
                screen.Run();
                // Dispose has its own try block so that a failure there is only written to the
                // console, and the exit code is still returned.
                try
                {
                    screen.Dispose();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(StringTable.GetString7482() + ex);
                }
                screen = null;
                DeviceProfile.Shutdown();
                // An exit code set on DeviceProfile overrides the default of 0.
                if (DeviceProfile.ExitCode != null)
                {
                    return DeviceProfile.ExitCode.Value;
                }
                return 0;
            }
            catch (Exception ex)
            {
                // After a failure the screen is disposed if it exists, then the error is shown and
                // -1 is returned.
                if (screen != null)
                {
                    try
                    {
                        screen.Dispose();
                    }
                    catch (Exception disposeEx)
                    {
                        Console.WriteLine(StringTable.GetString7483() + disposeEx);
                    }
                }
                SettingsDialog.ShowMessage(SettingsDialog.MessageKind.Error, StringTable.GetString7484(), ex.ToString());
                return -1;
            }
        }
    }
}
