// Stand-in for a WMI ManagementObject (Mono's System.Management throws): one found object and
// its properties.
namespace System.Management
{
    internal class ManagementObject
    {
        public ManagementObject(params PropertyData[] properties)
        {
            Properties = properties;
        }

        public PropertyData[] Properties { get; private set; }
    }
}
