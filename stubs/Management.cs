// Stand-in for WMI (System.Management): a class's instances are read from <class>.txt in the
// working folder, tab-separated; its first line names the properties, then one instance a line.
// An empty field is a property with no value (null).
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, string> properties;
        public ManagementObject(Dictionary<string, string> properties) { this.properties = properties; }
        public object GetPropertyValue(string propertyName) { return properties[propertyName]; }
    }

    public class ManagementClass
    {
        private readonly string path;
        public ManagementClass(string path) { this.path = path; }

        public IEnumerable<ManagementObject> GetInstances()
        {
            string[] lines = File.ReadAllLines(path + ".txt");
            string[] names = lines[0].Split('\t');
            foreach (string line in lines.Skip(1))
            {
                string[] fields = line.Split('\t');
                var properties = new Dictionary<string, string>();
                for (int i = 0; i < names.Length; i++)
                    properties[names[i]] = i < fields.Length && fields[i] != "" ? fields[i] : null;
                yield return new ManagementObject(properties);
            }
        }
    }
}
