/*
 * Stores three strings for a conversion tool: a name, a path and a file type. The properties only
 * get and set their fields with no checks, so null or empty values are kept as given.
 */
namespace Jp.Go.Renlemex.Glyfin.Control
{
    class ConvertTool
    {
        private string name;
        private string path;
        private string fileType;

        internal string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        internal string Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }

        internal string FileType
        {
            get
            {
                return fileType;
            }

            set
            {
                fileType = value;
            }
        }
    }
}
