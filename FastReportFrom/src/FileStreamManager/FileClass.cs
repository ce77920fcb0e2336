/*
 * File helpers for backslash-separated Windows paths that swallow exceptions and report failure
 * only through a bool return or not at all. CreateFolder creates a single missing level under an
 * existing parent. CreateFile uses it for a file's folder, WriteFile appends a line after ensuring
 * the file exists, and WriteLogFile appends timestamped entries to a daily log under the
 * application folder.
 */
using System.IO;
using System;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace FileInfoClass
{
    public class FileClass
    {
        /// <summary>
        /// Returns true if the folder exists or was created. The parent must already exist:
        /// "C:\logs\app" is created only when "C:\logs" exists. A path without a backslash makes
        /// LastIndexOf return -1, Substring throws, and the catch returns false.
        /// </summary>
        public  bool CreateFolder(string path)
        {
            try
            {
                //判断目标目录是否存在如果不存在则新建之  
                if (Directory.Exists(path))
                    return true;
                else
                {
                    if(Directory.Exists(path.Substring(0, path.LastIndexOf("\\"))))
                    {
                        Directory.CreateDirectory(path);
                    }
                    else
                    {
                        return false;
                    }
                    
                    return true;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        /// <summary>
        /// Creates an empty file if it is missing, and does nothing when its folder cannot be made.
        /// </summary>
        public  void CreateFile(string path)
        {

            try
            {
                
                if ( CreateFolder( path.Substring(0, path.LastIndexOf("\\")) ) )
                {
                    if (!File.Exists(path))
                    {
                        FileStream readerF = File.Create(path);
                        // Closing releases the handle so WriteFile can open the file again at
                        // once.
                        readerF.Close();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        public  void DeleteFile(string path)
        {
            try
            {
                if (!File.Exists(path))
                    return;

                File.Delete(path);
            }
            catch (Exception ex)
            {
                return;
            }
        }

        public  bool WriteFile(string path, string content)
        {
            try
            {
                if (!File.Exists(path))
                {
                    CreateFile(path);
                }
                // FileMode.Append, which requires FileAccess.Write, also creates the file if it is
                // still missing. A missing folder throws and yields false.
                FileStream fs = new FileStream(path, FileMode.Append, FileAccess.Write);

                StreamWriter sw = new StreamWriter(fs);
                sw.WriteLine(content);
                sw.Close();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }


        }


        /// <summary>
        /// directoryPath is joined to Application.StartupPath with no separator, so it should begin
        /// with a backslash: "\log" becomes "&lt;startup&gt;\log".
        /// </summary>
        public void WriteLogFile(string directoryPath,string content)
        {
            string applicationPath = Application.StartupPath;
            directoryPath = applicationPath + directoryPath;

            if (!Directory.Exists(directoryPath))
            {
                // If the folder cannot be created, the FileStream below throws, the catch swallows
                // it, and the entry is lost.
                CreateFolder(directoryPath);
            }

            try
            {
                // One file per local calendar day, named yyyyMMdd.log.
                string filePath = directoryPath + "\\" + DateTime.Now.Date.ToString("yyyyMMdd") + ".log";

                using (FileStream fs = new FileStream(filePath, FileMode.Append, FileAccess.Write))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        // The entry already ends in "\r\n" and WriteLine adds another line break,
                        // so entries are separated by a blank line.
                        content = DateTime.Now.ToLocalTime().ToString()+": "+content + "\r\n";
                        sw.WriteLine(content);
                        sw.Close();
                        fs.Close();
                    }
                }
                            }
            catch (Exception ex)
            {
            }
        }
    }
}
