/*
 * Builds a lookup of theme resources: a common resource set shared by all themes, plus one
 * resource set per theme type, with Light and Dark filled in at construction.
 */
using System.Collections.Generic;

namespace QuareZo.Wpf.Styles
{
    internal class AvailableThemeResources
    {
        public IThemeResources CommonResources { get; set; }
        public Dictionary<ThemeType, IThemeResources> ThemesResources { get; set; } = new Dictionary<ThemeType, IThemeResources>();

        public AvailableThemeResources()
        {
            CommonResources = new CommonTheme();
            // Dictionary.Add throws on a duplicate key, so each ThemeType can be registered only
            // once here.
            ThemesResources.Add(ThemeType.Light, new LightTheme());
            ThemesResources.Add(ThemeType.Dark, new DarkTheme());
        }
    }
}
