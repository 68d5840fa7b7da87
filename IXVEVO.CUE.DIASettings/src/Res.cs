using System.Resources;

namespace IXVEVO.CUE.DIASettings
{
    /// <summary>
    /// Helper class to expose the settings program's string resources, from the embedded
    /// "IXVEVO.CUE.DIASettings.strings" table.
    /// </summary>
    public class Res
    {
        private ResourceManager _strings = null;
        private static Res _instance;

        public Res()
        {
            _strings = new ResourceManager("IXVEVO.CUE.DIASettings.strings", this.GetType().Assembly);
        }

        private static Res Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new Res();
                return _instance;
            }
        }

        #region Strings
        // The four subfolder choices, in the order of the wizard's list (the stored SubfolderIndex).
        public static string StrDirCurrentDate { get { return GetString("DirCurrentDate"); } }
        public static string StrDirMonthTaken { get { return GetString("DirMonthTaken"); } }
        public static string StrDirNone { get { return GetString("DirNone"); } }
        public static string StrDirSubfolder { get { return GetString("DirSubfolder"); } }
        /// <summary>
        /// {0} is the rename base and {1} the counter, giving the name Rename gives the first file.
        /// </summary>
        public static string StrExampleFile { get { return GetString("ExampleFile"); } }
        #endregion

        private static string GetString(string id)
        {
            return Instance._strings.GetString(id);
        }
    }
}
