using System;
using System.Runtime.InteropServices;


namespace SolneLio.Common.CoreServices
{
    /// <summary>
    /// Summary description for CUtility.
    /// </summary>
    public class CUtility
    {
        /// <summary>
        /// The caller owns the returned unmanaged copy and must release it with FreeAPIString,
        /// which uses the matching FreeHGlobal.
        /// </summary>
        public static unsafe char* AllocAPIString(String Value)
        {
            IntPtr UniValue = Marshal.StringToHGlobalUni(Value);

            return (char*)UniValue.ToPointer();
        }

        public static unsafe void FreeAPIString(char* pString)
        {
            // A null pointer is ignored, so nothing is freed for it.
            if (pString != null)
            {
                Marshal.FreeHGlobal((IntPtr)pString);
            }
        }

        /// <summary>
        /// The TrimNulls function returns that portion of the input string from the first
        /// position up to, but not including, the first null character (\0).
        /// </summary>
        /// <param name="szString">Input string</param>
        /// <returns>Output string</returns>
        public static String TrimNulls(String szString)
        {
            int iIndex = szString.IndexOf("\0");

            if (iIndex >= 0)
            {
                return szString.Substring(0, iIndex);
            }
            else
            {
                return szString;
            }
        }

        /// <summary>
        /// The MakeGoodFolderDisplayPath function puts a trailing \ after the path if it is missing
        /// it doesn't add a \\?\ prefix to the path
        /// </summary>
        /// <param name="Path">Path to the folder </param>
        /// <returns>a nice path</returns>
        public static String MakeGoodFolderDisplayPath(String Path)
        {
            String ReturnPath;
            ReturnPath = Path;
            // Empty input becomes a single backslash.
            if (!Path.EndsWith("\\"))
                ReturnPath = Path + "\\";

            return ReturnPath;
        }

        /// <summary>
        /// The MakeGoodPath function puts a \\?\ before the path if it is missing
        /// it also handles the \\?\UNC\
        /// </summary>
        /// <param name="Path">Path to the folder or file</param>
        /// <returns>a nice path</returns>
        public static String MakeGoodPath(String Path)
        {
            String ReturnPath;

            // Input that already contains \\?\ anywhere is returned unchanged.
            ReturnPath = Path;
            //make sure that he did not already gave us a magic path
            if (Path.IndexOf("\\\\?\\") == -1)
            {
                //check to see if it is an unc path
                if (Path.StartsWith("\\\\"))
                {
                    // \\server\share becomes \\?\UNC\server\share, because the UNC prefix takes
                    // the place of the two leading backslashes.
                    ReturnPath = Path.Substring(2);
                    ReturnPath = "\\\\?\\UNC\\" + ReturnPath;
                }
                else
                {
                    // C:\dir becomes \\?\C:\dir.
                    ReturnPath = "\\\\?\\" + Path;
                }
            }
            return ReturnPath;
        }

        /// <summary>
        /// The MakeGoodFolderPath function puts the son of a magic path prefix and a 
        /// trailing \ after the path if it they are missing 
        /// </summary>
        /// <param name="Path">Path to the folder</param>
        /// <returns>a nice path</returns>
        public static String MakeGoodFolderPath(String Path)
        {
            String ReturnPath;

            ReturnPath = Path;

            if (!Path.EndsWith("\\"))
                ReturnPath = Path + "\\";

            // C:\dir becomes \\?\C:\dir\.
            return MakeGoodPath(ReturnPath);
        }

        /// <summary>
        /// The MakeGoodFilePath function puts the son of a magic path prefix
        /// it also takes away any training slashes 
        /// </summary>
        /// <param name="Path">Path to the file</param>
        /// <returns>a nice path</returns>
        public static String MakeGoodFilePath(String Path)
        {
            String ReturnPath;

            ReturnPath = Path;

            // Only one trailing backslash is removed, so C:\a.txt\ becomes \\?\C:\a.txt.
            if (Path.EndsWith("\\"))
                ReturnPath = Path.Substring(0, Path.Length - 1);

            return MakeGoodPath(ReturnPath);
        }

        /// <summary>
        /// Convert 32-Bit High and Low Values to 64-Bit Data Types
        /// </summary>
        /// <param name="dwHighPart"></param>
        /// <param name="dwLowPart"></param>
        /// <returns></returns>
        public static UInt64 ConvertHILOToUInt64(UInt32 dwHighPart, UInt32 dwLowPart)
        {
            // Multiplying by 2^32 moves the high half into the top 32 bits. The largest result is
            // exactly UInt64.MaxValue, so this cannot overflow. For example, high 1 and low 5 give
            // 4294967301.
            return dwHighPart * ((UInt64)4294967296) + dwLowPart;
        }

        /// <summary>
        /// 16-Bit Version of Bit Is Set Macro
        /// </summary>
        /// <param name="wBitString"></param>
        /// <param name="iBitNo"></param>
        /// <returns></returns>
        public static int IsBitSetW(UInt16 wBitString, int iBitNo)
        {
            int iBit = 1 << iBitNo;

            // This returns the masked value rather than 0 or 1, so bit 3 set gives 8. Any nonzero
            // result means set.
            return iBit & wBitString;
        }

        /// <summary>
        /// 16-Bit Version of Set Bit Macro
        /// </summary>
        /// <param name="wBitString"></param>
        /// <param name="iBitNo"></param>
        /// <returns></returns>
        public static UInt16 SetBitW(UInt16 wBitString, int iBitNo)
        {
            int iBit = 1 << iBitNo;

            // Adding happens only when the bit is clear, so no carry reaches other bits. For
            // example, 0x0001 with bit 2 gives 0x0005.
            if ((wBitString & iBit) != 0)
                return wBitString;
            else
                return (UInt16)(wBitString + iBit);
        }

        /// <summary>
        /// 16-Bit Version of Clear Bit Macro
        /// </summary>
        /// <param name="wBitString"></param>
        /// <param name="iBitNo"></param>
        /// <returns></returns>
        public static UInt16 ClearBitW(UInt16 wBitString, int iBitNo)
        {
            int iBit = 1 << iBitNo;

            // Subtracting happens only when the bit is set, so no borrow occurs. For example,
            // 0x0005 with bit 0 gives 0x0004.
            if ((wBitString & iBit) != 0)
                return (UInt16)(wBitString - iBit);
            else
                return wBitString;
        }

        /// <summary>
        /// Helper function for creating LSA_STRING structures
        /// </summary>
        /// <param name="pLsaString"></param>
        /// <param name="pwszString"></param>
        /// <returns></returns>
        public static unsafe bool InitLsaString(_LSA_UNICODE_STRING* pLsaString, char* pwszString)
        {
            char* pMem;
            uint dwLen = 0;

            // Nothing is written when the target is null.
            if (null == pLsaString)
                return false;

            // A null source leaves Buffer null, Length 0 and MaximumLength 2.
            if (null != pwszString)
            {
                pMem = pwszString;
                while (*pMem != 0)
                {
                    pMem++;
                }

                // The byte distance halved gives the character count without the terminator.
                dwLen = (uint)((int)pMem - (int)pwszString) >> 1;

                // 0x7FFE is the longest count for which MaximumLength, (0x7FFE+1)*2 = 0xFFFE,
                // still fits in a ushort.
                if (dwLen > 0x7FFE)
                    return false;
            }

            // Buffer points at the caller's memory, so that memory must outlive the structure.
            pLsaString->Buffer = pwszString;
            // Lengths are in bytes. "abc" gives Length 6, and MaximumLength 8 with the terminator
            // included.
            pLsaString->Length = (ushort)(dwLen << 1);
            pLsaString->MaximumLength = (ushort)((dwLen + 1) << 1);

            return true;
        }

        /// <summary>
        /// The system's message for a Win32 error code.
        /// </summary>
        public static String GetErrorText(int iErrorCode)
        {
            return new System.ComponentModel.Win32Exception(iErrorCode).Message;
        }

        /// <summary>
        /// Turns a directory time value, a FILETIME count of 100-nanosecond intervals since 1601,
        /// into a local DateTime. The value comes as an Int64, or as its decimal text where the
        /// directory hands every value over as a string. 0 and Int64.MaxValue mean never and give
        /// DateTime.MaxValue. Any other kind of value is returned unchanged.
        /// </summary>
        public static object TranslateValue(object Value)
        {
            long lFileTime;

            if (Value is long)
                lFileTime = (long)Value;
            else if (Value is string)
                lFileTime = Int64.Parse((string)Value);
            else
                return Value;

            if (lFileTime == 0 || lFileTime == Int64.MaxValue)
                return DateTime.MaxValue;

            return DateTime.FromFileTime(lFileTime);
        }

     }

}
