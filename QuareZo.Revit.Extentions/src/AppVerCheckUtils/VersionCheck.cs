using System;
using System.IO;
using System.Net;
using Ac.Mui;

namespace QuareZo.Revit.Extentions.AppVerCheckUtils
{
    public static class VersionCheck
    {
        /// <summary>
        /// The setting, an environment variable, that names where the newest builds are listed: a
        /// file or a web address. Each line of the listing reads "name|major.minor.build|update
        /// address", the name being the application's short name or its package id.
        /// </summary>
        public const string UpdateSourceSetting = "QUAREZO_UPDATE_SOURCE";

        /// <summary>
        /// True, with updateUrl filled from the listing, when the listing names a build newer than
        /// the running one. No setting, no answer or no newer build: false.
        /// </summary>
        public static bool IsUpdateRequiredForCurrentBuild(string shortName, ref string updateUrl, string packageId, int minor, int major, int build)
        {
            string source = Environment.GetEnvironmentVariable(UpdateSourceSetting);
            if (string.IsNullOrWhiteSpace(source))
                return false;
            try
            {
                string listing = File.Exists(source) ? File.ReadAllText(source) : new WebClient().DownloadString(source);
                foreach (string line in listing.Split('\n'))
                {
                    string[] fields = line.Trim().Split('|');
                    if (fields.Length < 2 || (fields[0] != shortName && fields[0] != packageId))
                        continue;
                    if (Version.Parse(fields[1]) <= new Version(major, minor, build))
                        return false;
                    if (fields.Length > 2)
                        updateUrl = fields[2];
                    return true;
                }
            }
            catch (Exception)
            {
                // no answer
            }
            return false;
        }

        /// <summary>
        /// The update entry's label; a package of several components names the package.
        /// </summary>
        public static string GetUpdateFunctionName(int componentsCount, string packageDisplayName)
        {
            string label = Localization.GetString("commandUpdate", "Update");
            return componentsCount > 1 ? label + " " + packageDisplayName : label;
        }
    }
}
