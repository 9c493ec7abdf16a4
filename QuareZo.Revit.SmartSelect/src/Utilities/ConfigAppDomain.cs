using System;
using Ac.Products;

namespace QuareZo.Utilities.AppDomainUtils
{
    /// <summary>
    /// Settings that the add-ins loaded into one Revit session share, kept in the application
    /// domain's data.
    /// </summary>
    public static class ConfigAppDomain
    {
        private const string LanguageKey = "QuareZo.Language";
        private const string ProductKey = "QuareZo.Product";
        private const string SubProductKey = "QuareZo.SubProduct";
        private const string HelpAddressKey = "QuareZo.HelpAddress";
        private const string ComponentDisplayNameKey = "QuareZo.ComponentDisplayName";
        private const string ComponentNameKey = "QuareZo.ComponentName";

        /// <summary>
        /// The language set up for the session, else the default given.
        /// </summary>
        public static string GetDesiredLanguage(string defaultLanguage)
        {
            string language = AppDomain.CurrentDomain.GetData(LanguageKey) as string;
            return string.IsNullOrWhiteSpace(language) ? defaultLanguage : language;
        }

        public static void InitAppDomain(string language, string product, string subProduct, string helpAddress)
        {
            AppDomain.CurrentDomain.SetData(LanguageKey, language);
            AppDomain.CurrentDomain.SetData(ProductKey, product);
            AppDomain.CurrentDomain.SetData(SubProductKey, subProduct);
            AppDomain.CurrentDomain.SetData(HelpAddressKey, helpAddress);
        }

        public static void InitAppDomain(string language, string product, string subProduct, string helpAddress, string componentDisplayName)
        {
            InitAppDomain(language, product, subProduct, helpAddress);
            AppDomain.CurrentDomain.SetData(ComponentDisplayNameKey, componentDisplayName);
        }

        public static void SetComponentName(string componentName)
        {
            AppDomain.CurrentDomain.SetData(ComponentNameKey, componentName);
        }

        /// <summary>
        /// The help address set up for the session, or null; the component asks for its help.
        /// </summary>
        public static string GetHelpAdress(Component component)
        {
            return AppDomain.CurrentDomain.GetData(HelpAddressKey) as string;
        }
    }
}
