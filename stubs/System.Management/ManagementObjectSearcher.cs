// Stand-in for WMI's ManagementObjectSearcher (Mono's System.Management throws), for running
// without a remote: a query "SELECT ... FROM Win32_USBHub" lists the remote's hub while the image
// file named by MR_STUB_IMAGE exists (stubs/AtJniIsp keeps the remote there); other classes list nothing.
using System.IO;

namespace System.Management
{
    internal class ManagementObjectSearcher
    {
        private string queryString;

        public ManagementObjectSearcher(string scope, string queryString)
        {
            this.queryString = queryString;
        }

        public ManagementObjectCollection Get()
        {
            ManagementObjectCollection collection = new ManagementObjectCollection();
            string[] words = queryString.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(words, w => w.Equals("FROM", StringComparison.OrdinalIgnoreCase));
            string className = from >= 0 && from + 1 < words.Length ? words[from + 1] : string.Empty;

            string image = Environment.GetEnvironmentVariable("MR_STUB_IMAGE");
            if (className.Equals("Win32_USBHub", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(image) && File.Exists(image))
            {
                collection.Add(new ManagementObject(new PropertyData("DeviceID", "USB\\VID_16C0&PID_05DF\\6&2F229096&0&2")));
            }
            return collection;
        }
    }
}
