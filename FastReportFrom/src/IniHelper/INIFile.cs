/*
 * Reads and writes keys in an INI file through the kernel32 functions GetPrivateProfileString and
 * WritePrivateProfileString. The parameterless constructor picks INSUConfigure.ini beside the
 * executable and otherwise a fixed path under C:\ProgramData. The other constructor takes an
 * explicit path. Every read and write uses that path.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;


namespace Ini
{
    public class IniFile
    {
        public string path;
        public string HISIP;
        public string HISURL;
        public string HISauthorization;

        [DllImport("kernel32")]
        static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// INIFile Constructor.
        /// </summary>
        public IniFile()
        {
            try
            {
                // Windows path handling accepts the doubled forward slashes.
                path = Application.StartupPath + "//INSUConfigure.ini";
                if (!File.Exists(path))
                {
                    path = "C://ProgramData//LORBEVEL//LORBEVELService//plugins//ReadYBCard//INSUConfigure.ini";
                }
            }
            catch (System.Exception ex)
            {
                // The same fixed path is used when the startup-path lookup throws.
                path = "C://ProgramData//LORBEVEL//LORBEVELService//plugins//ReadYBCard//INSUConfigure.ini";
            }

        }

        public IniFile(string INIPath)
        {
            path = INIPath;
        }
        /// <summary>
        /// Write Data to the INI File
        /// </summary>
        /// <PARAM name="Section"></PARAM>
        /// Section name
        /// <PARAM name="Key"></PARAM>
        /// Key Name
        /// <PARAM name="Value"></PARAM>
        /// Value Name
        public void IniWriteValue(string Section, string Key, string Value)
        {
            // The API creates the section and the key when they do not exist yet.
            WritePrivateProfileString(Section, Key, Value, path);
        }

        /// <summary>
        /// Read Data Value From the Ini File
        /// </summary>
        /// <PARAM name="Section"></PARAM>
        /// <PARAM name="Key"></PARAM>
        public string IniReadValue(string Section, string Key)
        {
            // GetPrivateProfileString copies at most capacity-1 characters, so longer values are
            // cut to 254. A missing key yields the default "", which callers such as
            // HISHTTPServices get back as an empty string.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, temp.Capacity, path);

            return temp.ToString();
        }

        /// <summary>
        /// Reads the same LOG/path key that InsuPTHTTPServices reads directly.
        /// </summary>
        public string IniReadLogPath()
        {
            string logPath= IniReadValue("LOG", "path");

            return logPath;
        }

      
    }
}
