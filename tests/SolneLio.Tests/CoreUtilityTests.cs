/*
 * Checks the INI writer against a temporary file, and the static helpers of CUtility. The helpers
 * covered are long-path forms, bit operations on 16-bit words, LSA string setup and the conversion
 * of directory times to dates. Each case calls a helper directly with fixed input and compares the
 * result.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;

using SolneLio.Common.CoreServices;
using SolneLio.Common.CoreServices.Utility;
using Xunit;

namespace SolneLio.Tests
{
    /// <summary>
    /// The INI writer and the helpers of CUtility.
    /// </summary>
    [Collection("CoreServices")]
    public class CoreUtilityTests
    {
        [Fact]
        public void IniEntriesAreWrittenAndDeleted()
        {
            string file = Path.GetTempFileName();
            try
            {
                var ini = new CINI(file);
                ini.SaveItem("Copy", "Source", @"C:\Data");
                ini.SaveItem("Copy", "Target", @"\\FS01\Backup");
                ini.SaveItem("Log", "Level", "3");
                ini.SaveItem("Copy", "Source", @"D:\Data");
                // Blank lines are skipped; saving Source a second time replaced its value in place
                // rather than adding another entry.
                Assert.Equal(new[] { "[Copy]", @"Source=D:\Data", @"Target=\\FS01\Backup", "[Log]", "Level=3" }, File.ReadAllLines(file).Where(l => l.Length != 0));

                ini.DeleteItem("Copy", "Source");
                ini.DeleteSection("Log");
                // Deleting the section drops its header and its keys together.
                Assert.Equal(new[] { "[Copy]", @"Target=\\FS01\Backup" }, File.ReadAllLines(file).Where(l => l.Length != 0));
            }
            finally
            {
                File.Delete(file);
            }

            // With the file deleted, the constructor fails with 2, ERROR_FILE_NOT_FOUND, so CINI
            // needs an existing file.
            Assert.Equal(2, Assert.Throws<Win32Exception>(() => new CINI(file)).NativeErrorCode);
        }

        [Fact]
        public void PathHelpersAddTheLongPathPrefixAndTheTrailingSlash()
        {
            Assert.Equal(@"\\?\C:\dir", CUtility.MakeGoodPath(@"C:\dir"));
            // A UNC path drops its leading backslashes and takes the \\?\UNC\ form.
            Assert.Equal(@"\\?\UNC\FS01\Public", CUtility.MakeGoodPath(@"\\FS01\Public"));
            // A path already in long form is not prefixed twice.
            Assert.Equal(@"\\?\C:\dir", CUtility.MakeGoodPath(@"\\?\C:\dir"));
            Assert.Equal(@"\\?\C:\dir\", CUtility.MakeGoodFolderPath(@"C:\dir"));
            // A file path loses its trailing backslash; the display form below adds one but no
            // prefix.
            Assert.Equal(@"\\?\C:\a.txt", CUtility.MakeGoodFilePath(@"C:\a.txt\"));
            Assert.Equal(@"C:\dir\", CUtility.MakeGoodFolderDisplayPath(@"C:\dir"));
            // Text is cut at the first NUL, dropping everything after it.
            Assert.Equal("abc", CUtility.TrimNulls("abc\0def"));
        }

        [Fact]
        public void BitHelpersTestSetAndClearOneBit()
        {
            // IsBitSetW returns the masked bit, not a flag: 0x000A is 1010 in binary, so bit 3
            // gives 8 and bit 2 gives 0.
            Assert.Equal(8, CUtility.IsBitSetW(0x000A, 3));
            Assert.Equal(0, CUtility.IsBitSetW(0x000A, 2));
            Assert.Equal((ushort)5, CUtility.SetBitW(1, 2));
            // Setting a bit that is already set, or clearing one that is already clear, leaves the
            // value as it is.
            Assert.Equal((ushort)5, CUtility.SetBitW(5, 2));
            Assert.Equal((ushort)4, CUtility.ClearBitW(5, 0));
            Assert.Equal((ushort)4, CUtility.ClearBitW(4, 0));
            // The high word times 2^32 plus the low word: 4294967296 + 5 = 4294967301.
            Assert.Equal(4294967301UL, CUtility.ConvertHILOToUInt64(1, 5));
        }

        [Fact]
        public unsafe void LsaStringCountsTheTextInBytes()
        {
            _LSA_UNICODE_STRING lsa;
            fixed (char* text = "abc")
            {
                Assert.True(CUtility.InitLsaString(&lsa, text));
                // Lengths are in bytes: three UTF-16 characters are 6, and MaximumLength adds 2
                // for the terminator. Buffer points at the same text rather than a copy.
                Assert.Equal(new[] { 6, 8 }, new int[] { lsa.Length, lsa.MaximumLength });
                Assert.True(lsa.Buffer == text);
            }

            // Null text gives an empty string with room for the terminator only; a null target
            // returns false.
            Assert.True(CUtility.InitLsaString(&lsa, null));
            Assert.Equal(new[] { 0, 2 }, new int[] { lsa.Length, lsa.MaximumLength });
            Assert.False(CUtility.InitLsaString(null, null));
        }

        // A directory time is a FILETIME, as a number or, where the directory gives strings, as
        // text; 0 and Int64.MaxValue mean never.
        [Fact]
        public void DirectoryTimesBecomeDatesAndNeverIsTheLastDate()
        {
            DateTime expires = new DateTime(2030, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Both the number and its decimal text give the same instant in local time.
            Assert.Equal(expires.ToLocalTime(), CUtility.TranslateValue(expires.ToFileTimeUtc()));
            Assert.Equal(expires.ToLocalTime(), CUtility.TranslateValue(expires.ToFileTimeUtc().ToString()));
            // 0 and long.MaxValue both mean never and become DateTime.MaxValue.
            Assert.Equal(DateTime.MaxValue, CUtility.TranslateValue("0"));
            Assert.Equal(DateTime.MaxValue, CUtility.TranslateValue(long.MaxValue));
        }
    }
}
