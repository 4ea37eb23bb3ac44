using System;

namespace Allabex.Core.Configuration
{
    public class CustomSettings<TSettings, TSection> where TSection : System.Configuration.ConfigurationSection
    {
        public static void Create() { }
        public static TSection Config { get { return null; } }
    }
    public class SystemSettings : CustomSettings<SystemSettings, PlatformConfigSection> { }
    public enum __AuthorizationType { A0, A1, A2, A3, A4 }
    public class PlatformConfigSection : System.Configuration.ConfigurationSection
    {
        public __AuthorizationType AuthorizationType { get { return 0; } }
        public bool IsNavigatorExclusive { get { return false; } }
        public string UserApplicationName { get { return null; } }
    }
}
