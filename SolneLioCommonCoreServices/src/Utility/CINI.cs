using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using System.IO;

namespace SolneLio.Common.CoreServices.Utility {
  /// <summary>
  /// Writes and removes entries in one settings file through WritePrivateProfileString; every
  /// failed call surfaces as a Win32Exception.
  /// </summary>
  public class CINI {
  
    #region Utility Members
  
    protected string m_szFileName;

    /// <summary>
    /// The file must exist when the object is built, else ERROR_FILE_NOT_FOUND is thrown; later
    /// calls never check again. A relative name is kept as the full path of the file found.
    /// </summary>
    public CINI(String iniFileName) {
      if (File.Exists(iniFileName)) 
        m_szFileName = Path.GetFullPath(iniFileName);
      else 
        throw new Win32Exception(Win32API.ERROR_FILE_NOT_FOUND);
    }

    #endregion
  
    #region Public Methods
  
    public void SaveItem(String SectionName, String KeyName, String Value) {
      bool bSuccess = NativeMethods.API_WritePrivateProfileString(
        SectionName,
        KeyName,
        Value,
        m_szFileName);
        
     if (!bSuccess) 
      throw new Win32Exception(Marshal.GetLastWin32Error());            
    }
    
    /// <summary>
    /// A null value makes the API remove the key.
    /// </summary>
    public void DeleteItem(String SectionName, String KeyName) {
      bool bSuccess = NativeMethods.API_WritePrivateProfileString(
        SectionName,
        KeyName,
        null,
        m_szFileName);
        
     if (!bSuccess) 
      throw new Win32Exception(Marshal.GetLastWin32Error());          
    }        
    
    /// <summary>
    /// A null key and value remove the whole section.
    /// </summary>
    public void DeleteSection(String SectionName) {
      bool bSuccess = NativeMethods.API_WritePrivateProfileString(
        SectionName,
        null,
        null,
        m_szFileName);
        
     if (!bSuccess) 
      throw new Win32Exception(Marshal.GetLastWin32Error());              
    }    
    #endregion
  
  }
}
