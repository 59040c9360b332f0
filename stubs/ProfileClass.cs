// Stand-in for the shared utility library's profile paths, written from this program's calls.
using System;
using System.IO;

namespace Solvimex.Utility.Misc
{
    /// <summary>
    /// The per-user folder and file that the settings are kept in, under the user's roaming
    /// application data folder.
    /// </summary>
    public static class ProfileClass
    {
        public static string ProfileFolderName
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solvimex", "DisplayUtility");
            }
        }

        public static string ProfileFullFileName
        {
            get { return Path.Combine(ProfileFolderName, "DisplayUtility.xml"); }
        }
    }
}
