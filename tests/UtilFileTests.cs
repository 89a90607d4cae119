/*
 * xUnit makes a new instance for each test, so the constructor builds a fresh temp tree with
 * src/a.txt holding "abc" (3 bytes) and src/sub/b.txt holding "hello" (5 bytes), and Dispose
 * deletes it afterwards. The tests cover the forward-slash path helpers, copying, moving and
 * deleting, file and folder sizes, file hashes and a Rijndael round trip with a string key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Eldeto.Util;
using Xunit;

namespace Eldeto.Tests
{
    public class UtilFileTests : IDisposable
    {
        /// <summary>
        /// The GUID-named root keeps tests and runs from sharing files.
        /// </summary>
        readonly string mRoot = Path.Combine(Path.GetTempPath(), "eldeto-" + Guid.NewGuid().ToString("N"));
        readonly string mSource;

        public UtilFileTests()
        {
            mSource = Path.Combine(mRoot, "src");
            Directory.CreateDirectory(Path.Combine(mSource, "sub"));
            File.WriteAllText(Path.Combine(mSource, "a.txt"), "abc");
            File.WriteAllText(Path.Combine(mSource, "sub", "b.txt"), "hello");
        }

        public void Dispose()
        {
            Directory.Delete(mRoot, true);
        }

        [Fact]
        public void PathsUseForwardSlashes()
        {
            // Surrounding spaces are trimmed and backslashes become '/'. Combine leaves a single
            // '/' at each join.
            Assert.Equal("a/b/c", UtilFile.Normalize(" a\\b\\c "));
            Assert.Equal("a_b", UtilFile.Replace(" a.b ", '.', '_'));
            Assert.Equal("a/b", UtilFile.Combine("a/", "/b"));
            Assert.Equal("a/b", UtilFile.Combine("a", "b"));
            Assert.Equal("a/b/c/d", UtilFile.Combine("a", "b", "c/", "/d"));
            Assert.Equal("a/b/", UtilFile.Format("a\\b\\"));
            Assert.True(UtilFile.IsSeparator('/'));
            // Only '/' counts as a separator.
            Assert.False(UtilFile.IsSeparator('\\'));
        }

        [Fact]
        public void FoldersAndFiles()
        {
            var files = new List<string>();
            // The listing descends into sub, so both files are found.
            UtilFile.GetAllFiles(files, mSource);
            Assert.Equal(2, files.Count);

            string copy = Path.Combine(mRoot, "copy");
            UtilFile.CopyDirectory(mSource, copy);
            Assert.Equal("hello", File.ReadAllText(Path.Combine(copy, "sub", "b.txt")));
            // Copying a folder into its own subtree throws a plain Exception.
            Assert.Throws<Exception>(() => UtilFile.CopyDirectory(mSource, Path.Combine(mSource, "sub", "x")));

            string c = Path.Combine(mRoot, "new", "c.txt");
            string d = Path.Combine(mRoot, "new", "d.txt");
            // The missing "new" folder is created for the copy.
            UtilFile.CopyFile(Path.Combine(mSource, "a.txt"), c);
            Assert.Equal("abc", File.ReadAllText(c));
            // With false the source stays, so this call copies; the default removes the source.
            UtilFile.MoveFile(c, d, false);
            Assert.True(File.Exists(c) && File.Exists(d));
            UtilFile.MoveFile(c, d);
            Assert.False(File.Exists(c));
            UtilFile.DeleteFile(d);
            Assert.False(File.Exists(d));
            UtilFile.DeleteDirectory(Path.Combine(mRoot, "new"));
            Assert.False(Directory.Exists(Path.Combine(mRoot, "new")));

            UtilFile.DeleteAllFilesOfDirectory(copy);
            Assert.Empty(Directory.GetFileSystemEntries(copy));
            // Both calls empty the folder, sub folder included, but leave the folder itself.
            UtilFile.CleanDirectory(mSource);
            Assert.Empty(Directory.GetFileSystemEntries(mSource));
        }

        [Fact]
        public void SizesOfFilesAndFolders()
        {
            Assert.Equal(3, UtilFile.GetFileSize(Path.Combine(mSource, "a.txt")));
            // A folder path gives 0 unless Deep is asked for, which adds both files, 3 + 5 = 8.
            // Single counts only the top-level file, and a missing folder gives 0.
            Assert.Equal(0, UtilFile.GetFileSize(mSource));
            Assert.Equal(8, UtilFile.GetFileSize(mSource, UtilFile.FileOfDirectory.Deep));
            Assert.Equal(3, UtilFile.GetDirectorySize(mSource, UtilFile.FileOfDirectory.Single));
            Assert.Equal(8, UtilFile.GetDirectorySize(mSource, UtilFile.FileOfDirectory.Deep));
            Assert.Equal(0, UtilFile.GetDirectorySize(Path.Combine(mRoot, "none"), UtilFile.FileOfDirectory.Deep));
        }

        [Fact]
        public void HashFileGivesMd5AndSha1()
        {
            string file = Path.Combine(mSource, "a.txt");
            // The hex is upper case, and a missing file gives "" instead of throwing.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", UtilFile.HashFile(file, UtilFile.HashAlgorithm.Md5));
            Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", UtilFile.HashFile(file, UtilFile.HashAlgorithm.Sha1));
            Assert.Equal("", UtilFile.HashFile(Path.Combine(mRoot, "none"), UtilFile.HashAlgorithm.Md5));
        }

        [Fact]
        public void RijndaelEncryptsAndDecryptsBack()
        {
            var host = TestAdapter.Init();
            string encrypted = UtilFile.RijndaelEncypt("hello", "0123456789abcdef");
            // "hello" fits in one 16-byte block, so the Base64 text decodes to 16 bytes.
            Assert.Equal(16, Convert.FromBase64String(encrypted).Length);
            Assert.Equal("hello", UtilFile.RijndaelDecypt(encrypted, "0123456789abcdef"));
            Assert.Empty(host.Errors);

            // A wrong key gives "" and one logged error instead of an exception.
            Assert.Equal("", UtilFile.RijndaelDecypt(encrypted, "fedcba9876543210"));
            Assert.Single(host.Errors);
        }
    }
}
