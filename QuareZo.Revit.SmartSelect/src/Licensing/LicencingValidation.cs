using System;
using QuareZo.Revit.SmartSelect;

namespace QuareZo.Licensing
{
    public static class LicencingValidation
    {
        /// <summary>
        /// Runs the action only when the licence check passes; otherwise nothing runs.
        /// </summary>
        public static void StartIfValid(Action action, Func<bool> licenceCheck)
        {
            if (licenceCheck())
            {
                action();
            }
        }
    }

    public static class Licenses
    {
        public static bool CheckForSmartSelectLicense()
        {
            return CurrentPackage.CheckLicence();
        }
    }
}
