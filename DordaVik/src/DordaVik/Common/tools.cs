/*
 * Unpacks a zip archive into a folder, overwriting existing files and reporting any failure as -1
 * with a message.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace DordaVik.Common
{
    public static class tools
    {
        /// <summary>
        /// 解压文件到目录，已有文件覆盖；条目须在目录之内
        /// </summary>
        public static int ExtractFile(string zipPath, string folder, out string errMsg)
        {
            errMsg = "";
            try
            {
                // The trailing separator matters: with root C:\out\, an entry that resolves to
                // C:\out2\x fails the prefix check.
                string root = Path.GetFullPath(folder + Path.DirectorySeparatorChar);
                using (ZipArchive zip = ZipFile.OpenRead(zipPath))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        string path = Path.GetFullPath(Path.Combine(folder, entry.FullName));
                        if (!path.StartsWith(root)) throw new IOException("条目" + entry.FullName + "不在解压目录内");
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        // Entries with an empty Name are directories, so only their folder is
                        // created.
                        if (entry.Name != "") entry.ExtractToFile(path, true);
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = "解压" + zipPath + "失败：" + ex.Message;
                return -1;
            }
        }
    }
}
