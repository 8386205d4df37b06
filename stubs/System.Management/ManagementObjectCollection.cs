// Stand-in for WMI's ManagementObjectCollection (Mono's System.Management throws): the objects a
// stand-in ManagementObjectSearcher found.
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    internal class ManagementObjectCollection : IEnumerable
    {
        private List<ManagementObject> objects = new List<ManagementObject>();

        internal void Add(ManagementObject managementObject)
        {
            objects.Add(managementObject);
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }
}
