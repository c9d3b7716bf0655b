/*
 * Works out once per process whether a running Visual Studio instance, reached through COM
 * automation (EnvDTE), has a debug solution configuration active, and keeps that configuration's
 * name. The first constructor call runs the lookup. The results live in static fields, so every
 * later instance reads the same values without asking again.
 */
using System;
using System.Runtime.InteropServices;
using EnvDTE;

namespace Velvotec.Assertions.Core
{
    internal class EnvironmentInfo
    {
        private static string _activeConfigName;
        private static bool _isUpdated;

        private static bool _isDebugging;

        public EnvironmentInfo()
        {
            update();
        }


        public bool IsDebugging
        {
            get { return _isDebugging; }
        }

        public string ActiveConfigName
        {
            get { return _activeConfigName; }
        }

        private static bool IsUpdated
        {
            get { return _isUpdated; }
        }

        private static void update()
        {
            if (IsUpdated)
                return;
            // Set before the lookup starts, so a lookup that finds nothing, or one that throws, is
            // never retried by later instances.
            _isUpdated = true;

            updateIsDebuggingProperty();
        }

        private static void updateIsDebuggingProperty()
        {
            DTE dte = null;
            bool isGetDTESuccessful = false;
            // Probing starts at "VisualStudio.DTE.5.0" and rises by 0.1 per failed attempt. The
            // "#.0" format rounds away accumulated floating-point error, so 5 plus ten steps still
            // yields "6.0".
            double version = 5;
            while (!isGetDTESuccessful)
            {
                try
                {
                    // Once the version passes 20, the lookup gives up: debugging is set to false
                    // and the configuration name stays null.
                    if (version > 20)
                    {
                        _isDebugging = false;
                        return;
                    }
                    dte = (DTE) Marshal.GetActiveObject("VisualStudio.DTE." + (version).ToString("#.0"));

                    if (dte == null)
                        throw new Exception();

                    isGetDTESuccessful = true;
                }
                catch
                {
                    version += 0.1;
                }
            }

            // Only the first property whose name starts with "ActiveConfig" is used. A value such
            // as "Debug|Any CPU" contains "debug" in any letter case and sets debugging; "Release"
            // does not. If no such property exists, both fields keep their defaults of null and
            // false.
            foreach (Property target in dte.Solution.Properties)
            {
                if (target.Name.StartsWith("ActiveConfig"))
                {
                    _activeConfigName = target.Value.ToString();
                    if (target.Value.ToString().ToLower().Contains("debug"))
                    {
                        _isDebugging = true;
                        return;
                    }
                    _isDebugging = false;
                    return;
                }
            }
        }
    }
}
