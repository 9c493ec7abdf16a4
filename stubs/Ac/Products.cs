// Stand-in for the vendor's product data and licence service (Ac.Products, Ac.Products.Licence).
// The package data is read from "<add-in>.package.xml" beside the add-in. The licence server can't
// be had: every licence check is refused. Its windows write to the console instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace Ac.Products
{
    public class Parameters
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        internal Parameters(XElement owner)
        {
            foreach (XElement parameter in owner.Elements("Parameter"))
                _values[(string)parameter.Attribute("Name")] = (string)parameter.Attribute("Value");
        }

        /// <summary>The value, or null when the parameter is not in the data.</summary>
        public string GetValue(string name) => name != null && _values.TryGetValue(name, out string value) ? value : null;

        public void SetValue(string name, string value) => _values[name] = value;
    }

    public class Definition
    {
        public string Id { get; internal set; }
        public string Name { get; internal set; }
        public int VersionMajor { get; internal set; }
    }

    public class Component
    {
        internal Component(XElement data)
        {
            Definition = new Definition { Id = (string)data.Attribute("Id"), Name = (string)data.Attribute("Name") };
            DisplayName = (string)data.Attribute("DisplayName");
            Parameters = new Parameters(data);
        }

        public Definition Definition { get; }
        public string DisplayName { get; }
        public Parameters Parameters { get; }
    }

    public class ComponentCollection : List<Component>
    {
        public Component GetComponent(string id) => this.FirstOrDefault(c => string.Equals(c.Definition.Id, id, StringComparison.OrdinalIgnoreCase));
    }

    public class Package
    {
        private Package(XElement data)
        {
            Version version = Version.Parse((string)data.Attribute("Version"));
            Definition = new Definition { Id = (string)data.Attribute("Id"), Name = (string)data.Attribute("Name"), VersionMajor = version.Major };
            VersionMinor = version.Minor;
            VersionBuild = version.Build;
            DisplayName = (string)data.Attribute("DisplayName");
            Parameters = new Parameters(data);
            Components.AddRange(data.Elements("Component").Select(c => new Component(c)));
        }

        public Definition Definition { get; }
        public int VersionMinor { get; }
        public int VersionBuild { get; }
        public string DisplayName { get; }
        public Parameters Parameters { get; }
        public ComponentCollection Components { get; } = new ComponentCollection();

        /// <summary>Reads the package data shipped beside the calling add-in; null when there is none.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Package Load()
        {
            string file = Path.ChangeExtension(Assembly.GetCallingAssembly().Location, ".package.xml");
            return File.Exists(file) ? new Package(XElement.Load(file)) : null;
        }
    }

    public class InstalledComponent
    {
        public string Id { get; internal set; }
        public string ProgramLocation { get; internal set; }
    }

    public class InstalledComponentCollection : List<InstalledComponent>
    {
        public InstalledComponent GetInstalledComponent(string id) => this.FirstOrDefault(c => string.Equals(c.Id, id, StringComparison.OrdinalIgnoreCase));
    }

    public class InstalledPackageBase
    {
        public string Id { get; internal set; }
        public InstalledComponentCollection InstalledComponents { get; } = new InstalledComponentCollection();
    }

    public static class InstalledPackageAnalizer
    {
        /// <summary>The package counts as installed where the add-in file lies; null when it lies nowhere.</summary>
        public static InstalledPackageBase GetInstalledPackage(Package package, string addInLocation)
        {
            if (package == null || !File.Exists(addInLocation))
                return null;
            var installed = new InstalledPackageBase { Id = package.Definition.Id };
            foreach (Component component in package.Components)
                installed.InstalledComponents.Add(new InstalledComponent { Id = component.Definition.Id, ProgramLocation = Path.GetDirectoryName(addInLocation) });
            return installed;
        }
    }
}

namespace Ac.Products.Licence
{
    public static class Manager
    {
        /// <summary>The licence server can't be reached from here: the answer is always a refusal.</summary>
        public static bool CheckLicence(Package package, InstalledPackageBase installedPackage, string componentId)
        {
            Console.WriteLine("Licence: no valid licence for " + package?.Components.GetComponent(componentId)?.DisplayName + " (" + componentId + ").");
            return false;
        }

        public static void ShowAboutInfo(InstalledPackageBase installedPackage, Package package, string componentId, string imageFileName, bool showLicenceButton)
        {
            Console.WriteLine("About: " + package.DisplayName + " " + package.Definition.VersionMajor + "." + package.VersionMinor + "." + package.VersionBuild);
            Console.WriteLine("About: component " + package.Components.GetComponent(componentId)?.DisplayName + ", installed in " + installedPackage?.InstalledComponents.GetInstalledComponent(componentId)?.ProgramLocation);
            if (showLicenceButton)
                Console.WriteLine("About: [Licence...]");
        }
    }
}
