using System;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Feeder_Capacity_Calculator.Models.BLL
{
    public static class ApplicationExtenstionMethods
    {
        //https://msdn.microsoft.com/library/system.reflection.assembly.codebase(v=vs.110).aspx  didn't work with ClickOnce.  It works for debug or publish but not after the publish.
        public static string ApplicationResourcesPath(this Application currentApp)
        {
            // The entry assembly location is the full path of the running exe.
            string path = Assembly.GetEntryAssembly().Location;  //wired to install location -- read-only path during install via ClickOnce will fail.
            if (path.Contains(@"\bin\"))
            {
                // When running from a build output folder, everything after the last "\bin\"
                // folder's separator is cut so Resources is looked up beside bin.
                return path.Substring(0, path.LastIndexOf(@"\bin\") + 1) + @"Resources\"; //Debug and Release will end in bin.
            }
            else
            {
                // Otherwise Resources is expected as a subfolder of the exe's own folder.
                return path.Substring(0, path.LastIndexOf(@"\")) + @"\Resources\";  //ClickOnce will end in where the exe is.
            }
        }

        public static string UserResourcesPath(this Application currentApp)
        {
            // A per-machine folder shared by all users, built from the ALLUSERSPROFILE environment
            // variable.
            return Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + @"\Teldetec Feeder Capacity Calculator\Resources\";
        }
    }
}
