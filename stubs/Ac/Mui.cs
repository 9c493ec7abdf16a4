// Stand-in for the vendor's localization (Ac.Mui): strings come from the calling assembly's
// *MuiResource resources in the chosen language, else the default given.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace Ac.Mui
{
    public static class Localization
    {
        private static readonly Dictionary<Assembly, ResourceManager> Managers = new Dictionary<Assembly, ResourceManager>();

        public static string Language { get; set; } = "en";

        /// <summary>When on, each string found is shown with its code in front.</summary>
        public static bool DebugMode { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetString(string code) => GetString(Assembly.GetCallingAssembly(), code, null, null, DebugMode, false);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetString(string code, string defaultValue) => GetString(Assembly.GetCallingAssembly(), code, defaultValue, null, DebugMode, false);

        /// <summary>The culture defaults to Language; with codeWhenMissing, a string that is
        /// found nowhere is shown as its code.</summary>
        public static string GetString(Assembly assembly, string code, string defaultValue, CultureInfo culture, bool debugMode, bool codeWhenMissing)
        {
            string value = null;
            ResourceManager manager = GetManager(assembly);
            if (manager != null && !string.IsNullOrEmpty(code))
                value = manager.GetString(code, culture ?? GetCulture());
            if (value == null)
                return defaultValue ?? (codeWhenMissing ? code : null);
            return debugMode ? "[" + code + "] " + value : value;
        }

        /// <summary>Each control, the container too, whose name is a string code gets that string as its text.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetControlsText(Control container) => SetControlsText(Assembly.GetCallingAssembly(), container);

        private static void SetControlsText(Assembly assembly, Control control)
        {
            string text = GetString(assembly, control.Name, null, null, DebugMode, false);
            if (text != null)
                control.Text = text;
            foreach (Control child in control.Controls)
                SetControlsText(assembly, child);
        }

        private static CultureInfo GetCulture()
        {
            try
            {
                return CultureInfo.GetCultureInfo(Language ?? "");
            }
            catch (CultureNotFoundException)
            {
                return CultureInfo.InvariantCulture;
            }
        }

        private static ResourceManager GetManager(Assembly assembly)
        {
            lock (Managers)
            {
                if (!Managers.TryGetValue(assembly, out ResourceManager manager))
                {
                    string name = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("MuiResource.resources", StringComparison.Ordinal));
                    manager = name == null ? null : new ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly);
                    Managers[assembly] = manager;
                }
                return manager;
            }
        }
    }
}

namespace Ac.Mui.Utils
{
    public static class Culture
    {
        private static readonly CultureInfo OriginalCulture = Thread.CurrentThread.CurrentCulture;
        private static readonly CultureInfo OriginalUICulture = Thread.CurrentThread.CurrentUICulture;

        public static void ResetCurrentCultureToOriginal()
        {
            Thread.CurrentThread.CurrentCulture = OriginalCulture;
            Thread.CurrentThread.CurrentUICulture = OriginalUICulture;
        }

        /// <summary>Keeps the current culture but writes numbers with a point and a comma, as in English.</summary>
        public static void SetEnglishDecimalNumberFormat()
        {
            var culture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ".";
            culture.NumberFormat.NumberGroupSeparator = ",";
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
