/*
 * Static helpers for path strings, files and directories over System.IO. Normalize rewrites
 * backslashes to slashes and Combine joins its output. The directory helpers walk trees
 * recursively to copy, size or delete entries, and the copy and move helpers overwrite existing
 * targets. HashFile and the Rijndael pair turn bytes into text as uppercase hex or Base64, and raw
 * loading is left to Adapter.Instance.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System;

namespace Eldeto.Util
{
    public static class UtilFile
    {
        public enum FileOfDirectory
        {
            Single = 0,
            Deep = 1,
        }

        /// <summary>
        /// This enum hides System.Security.Cryptography.HashAlgorithm inside the class, which is
        /// why HashData names the framework type in full.
        /// </summary>
        public enum HashAlgorithm
        {
            Md5 = 0,
            Sha1 = 1,
        }

        public static byte[] LoadByte(string file_name, string suffix)
        {
            return Adapter.Instance.LoadByte(file_name, suffix);
        }

        public static string LoadText(string file_name, string suffix)
        {
            return Adapter.Instance.LoadText(file_name, suffix);
        }

        public static string Normalize(string path)
        {
            StringBuilder sb = UtilString.StringBuilder;
            // The builder comes from UtilString and may still hold earlier text, so it is emptied
            // first; the result is the trimmed path with each backslash turned into a slash, and a
            // null path throws on Trim.
            sb.Length = 0;
            string txt = path.Trim();
            for (int i = 0; i < txt.Length; i++)
            {
                char x = txt[i];
                sb.Append(x == '\\' ? '/' : x);
            }
            return sb.ToString();
        }

        public static string Replace(string path, char o, char n)
        {
            StringBuilder sb = UtilString.StringBuilder;
            sb.Length = 0;
            string txt = path.Trim();
            for (int i = 0; i < txt.Length; i++)
            {
                char x = txt[i];
                sb.Append(x == o ? n : x);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Leaves exactly one slash at the seam: 'a/' and '/b' give 'a/b', and 'a' and 'b' also
        /// give 'a/b'. Both parts must be non-empty after trimming, since their last and first
        /// characters are read by index.
        /// </summary>
        public static string Combine(string prefix, string name)
        {
            prefix = Normalize(prefix);
            name = Normalize(name);
            if (IsSeparator(prefix[prefix.Length - 1]))
            {
                if (IsSeparator(name[0]))
                    name = name.Substring(1);
            }
            else if (!IsSeparator(name[0]))
            {
                name = "/" + name;
            }
            return prefix + name;
        }

        public static string Combine(string prefix, string name, params string[] names)
        {
            string temp = Combine(prefix, name);

            foreach (string item in names)
            {
                temp = Combine(temp, item);
            }

            return temp;
        }

        public static bool IsSeparator(char c)
        {
            return c == '/';
        }

        /// <summary>
        /// Appends to the caller's list without clearing it; each directory's own files, as full
        /// paths, come before those of its subdirectories.
        /// </summary>
        public static void GetAllFiles(List<string> files, string dir)
        {
            // 这里先添加同级文件
            foreach (var item in Directory.GetFiles(dir))
            {
                files.Add(item);
            }
            // 这里还要加上子集文件
            foreach (var item in Directory.GetDirectories(dir))
            {
                GetAllFiles(files, item);
            }
        }

        /// <summary>
        /// Keeps dir itself and removes everything inside it; errors propagate, unlike
        /// DeleteAllFilesOfDirectory, which logs them.
        /// </summary>
        public static void CleanDirectory(string dir)
        {
            foreach (string s in Directory.GetDirectories(dir))
            {
                Directory.Delete(s, true);
            }
            foreach (string file in Directory.GetFiles(dir))
            {
                File.Delete(file);
            }
        }

        public static void CopyDirectory(string srcDir, string tgtDir)
        {
            DirectoryInfo source = new DirectoryInfo(srcDir);
            DirectoryInfo target = new DirectoryInfo(tgtDir);

            // Each path gets exactly one trailing separator before the prefix test. A source
            // folder named data therefore blocks data itself and any folder inside it, where the
            // copy would recurse into its own output, but not a sibling named database.
            string sourcePath = source.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string targetPath = target.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (targetPath.StartsWith(sourcePath, StringComparison.CurrentCultureIgnoreCase))
            {
                throw new Exception("父目录不能拷贝到子目录！");
            }

            // The check above runs first, so a nested target throws even when the source is
            // missing; otherwise a missing source is a silent no-op.
            if (!source.Exists)
            {
                return;
            }

            if (!target.Exists)
            {
                target.Create();
            }

            FileInfo[] files = source.GetFiles();

            for (int i = 0; i < files.Length; i++)
            {
                File.Copy(files[i].FullName, Path.Combine(target.FullName, files[i].Name), true);
            }

            DirectoryInfo[] dirs = source.GetDirectories();

            for (int j = 0; j < dirs.Length; j++)
            {
                CopyDirectory(dirs[j].FullName, Path.Combine(target.FullName, dirs[j].Name));
            }
        }



        public static string Format(string path)
        {
            return path.Replace("\\", "/");
        }

        /// <summary>
        /// Copies then deletes, so with deleteOld false this is just CopyFile; a missing source
        /// does nothing.
        /// </summary>
        public static void MoveFile(string oldPath, string newPath, bool deleteOld = true)
        {
            if (File.Exists(oldPath))
            {
                CopyFile(oldPath, newPath);
                if (deleteOld)
                {
                    DeleteFile(oldPath);
                }
            }
        }

        public static void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Logs instead of throwing: the first failure stops the loop and leaves the remaining
        /// entries in place, and a missing directory returns quietly.
        /// </summary>
        public static void DeleteAllFilesOfDirectory(string dirPath)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(dirPath);
                if (!di.Exists)
                {
                    return;
                }

                FileSystemInfo[] fileInfos = di.GetFileSystemInfos();
                foreach (FileSystemInfo fileSystemInfo in fileInfos)
                {
                    if (fileSystemInfo is DirectoryInfo)
                    {
                        DirectoryInfo subDir = new DirectoryInfo(fileSystemInfo.FullName);
                        subDir.Delete(true);
                    }
                    else
                    {
                        File.Delete(fileSystemInfo.FullName);
                    }
                }
            }
            catch (System.Exception e)
            {
                UtilLog.LogExp("DeleteAllFilesOfDirectory Fail", e);
            }
        }

        /// <summary>
        /// Without the recursive flag, Directory.Delete only removes an empty directory and throws
        /// IOException otherwise.
        /// </summary>
        public static void DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path);
            }
        }
        public static void CopyFile(string oldPath, string newPath)
        {
            if (!File.Exists(oldPath))
            {
                return;
            }

            FileInfo fileInfo = new FileInfo(newPath);
            // DirectoryName is null for a root path and Directory.Exists returns false for null,
            // so the second test keeps CreateDirectory from getting null.
            if (!(Directory.Exists(fileInfo.DirectoryName)) && fileInfo.DirectoryName != null)
            {
                Directory.CreateDirectory(fileInfo.DirectoryName);
            }

            File.Copy(oldPath, newPath, true);
        }
        /// <summary>
        /// 获取文件体积
        /// </summary>
        public static long GetFileSize(string filePath, FileOfDirectory mode = FileOfDirectory.Single)
        {
            long fileSize = 0;
            // A file returns its length in either mode. For other paths Single returns 0, while
            // Deep treats the path as a directory and sums each entry recursively: a folder with a
            // 10-byte file and a subfolder holding a 5-byte file gives 15.
            if (!File.Exists(filePath))
            {
                if (mode == FileOfDirectory.Deep)
                {
                    foreach (string fileSystemEntry in Directory.GetFileSystemEntries(filePath))
                    {
                        fileSize += GetFileSize(fileSystemEntry, FileOfDirectory.Deep);
                    }
                }
            }
            else
            {
                return new FileInfo(filePath).Length;
            }
            return fileSize;
        }

        /// <summary>
        /// 获取目录体积大小
        /// </summary>
        /// <param name="directoryPath">指定文件夹</param>
        /// <param name="mode">单文件or多文件</param>
        /// <returns>文件大小</returns>
        public static long GetDirectorySize(string directoryPath, FileOfDirectory mode)
        {
            // Unlike GetFileSize, Single here still sums the folder's own files, giving 10 for
            // that same folder, and Deep gives 15; a missing directory gives 0.
            if (!Directory.Exists(directoryPath))
            {
                return 0;
            }

            long fileSize = 0;
            DirectoryInfo dirInfo = new DirectoryInfo(directoryPath);

            foreach (FileInfo fileInfo in dirInfo.GetFiles())
            {
                fileSize += fileInfo.Length;
            }
            if (mode == FileOfDirectory.Deep)
            {
                foreach (DirectoryInfo childDirInfo in dirInfo.GetDirectories())
                {
                    fileSize += GetDirectorySize(childDirInfo.FullName, FileOfDirectory.Deep);
                }
            }
            return fileSize;
        }

        /// <summary>
        /// BitConverter yields uppercase pairs like '0A-1B' and the dashes are stripped, leaving 32
        /// hex characters for Md5 and 40 for Sha1; a missing file gives an empty string.
        /// </summary>
        public static string HashFile(string fileName, HashAlgorithm algorithm)
        {
            if (!File.Exists(fileName))
            {
                return string.Empty;
            }

            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            byte[] bytes = HashData(fileStream, algorithm);
            fileStream.Close();

            return BitConverter.ToString(bytes).Replace("-", "");
        }

        private static byte[] HashData(Stream stream, HashAlgorithm hashAlgorithm)
        {
            System.Security.Cryptography.HashAlgorithm algorithm = null;
            // Only Md5 and Sha1 are mapped; any other value leaves algorithm null, and ComputeHash
            // then throws.
            switch (hashAlgorithm)
            {
                case HashAlgorithm.Md5:
                    algorithm = System.Security.Cryptography.MD5.Create();
                    break;
                case HashAlgorithm.Sha1:
                    algorithm = System.Security.Cryptography.SHA1.Create();
                    break;
            }

            return algorithm.ComputeHash(stream);
        }

        // AES
        public static string RijndaelEncypt(string str, string key)
        {
            byte[] toEncryptArray =
                System.Text.Encoding.UTF8.GetBytes(str);
            byte[] bKey =
                System.Text.Encoding.UTF8.GetBytes(key);
            // The key is the UTF-8 bytes of the string and must come to 16, 24 or 32 bytes. Any
            // other length fails when Key is set, which is outside the try, so that error reaches
            // the caller unlogged.
            RijndaelManaged rm = new RijndaelManaged
            {
                Key = bKey,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };
            ICryptoTransform cTransform = rm.CreateEncryptor();
            try
            {
                // ECB takes no IV, so the key alone decrypts. PKCS7 pads to the next 16-byte
                // block: 5 input bytes give 16 bytes and 24 Base64 characters, while 16 bytes give
                // a full extra block, 32 bytes and 44 characters.
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                return Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }
            catch (Exception ex)
            {
                UtilLog.LogExp("RijndaelEncypt exp:", ex);
                return "";
            }
        }

        public static string RijndaelDecypt(string str, string key)
        {
            // Decoding sits outside the try, so malformed Base64 throws FormatException instead of
            // returning an empty string.
            byte[] toDecryptArray = Convert.FromBase64String(str);
            byte[] bKey =
                System.Text.Encoding.UTF8.GetBytes(key);
            RijndaelManaged rm = new RijndaelManaged
            {
                Key = bKey,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };
            ICryptoTransform cTransform = rm.CreateDecryptor();

            try
            {
                // Needs the key used by RijndaelEncypt; a wrong key or damaged data that breaks
                // the padding throws here, is logged, and an empty string is returned.
                byte[] resultArray =
                    cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
                return
                    System.Text.Encoding.UTF8.GetString(resultArray);
            }
            catch (Exception ex)
            {
                UtilLog.LogExp("RijndaelDecypt exp", ex);
                return "";
            }
        }
    }
}
