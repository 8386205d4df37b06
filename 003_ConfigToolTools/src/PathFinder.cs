/*
 * Holds one shared path string that any thread can read or replace through CurrentPath. Both
 * accessors create the single instance on first use and touch it only while holding syncRoot, so
 * it is created at most once. The path starts out empty.
 */
namespace ConfigTool_Tools
{
    public class PathFinder
    {
        private string path = string.Empty;
        private static PathFinder instance = null;
        private static object syncRoot = new object();

        private PathFinder()
        {
        }

        private static PathFinder GetInstance()
        {
            if (instance == null)
            {
                instance = new PathFinder();
            }
            return instance;
        }

        public static string CurrentPath
        {
            get
            {
                string str = string.Empty;
                lock (syncRoot)
                {
                    str = GetInstance().path;
                }
                return str;
            }
            set
            {
                lock (syncRoot)
                {
                    GetInstance().path = value;
                }
            }
        }
    }
}
