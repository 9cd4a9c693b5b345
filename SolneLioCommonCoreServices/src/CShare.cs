using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SolneLio.Common.CoreServices {
  /// <summary>
  /// One share on a computer.
  /// </summary>
  public class CShare {
    protected string m_szComputerName;
    protected string m_szShareName;
    protected string m_szComment;
    protected string m_szPath;
    protected ShareTypeEnum m_eShareType;
    protected ShareAccessEnum m_eShareAccess;

    /// <summary>
    /// Name of the computer that holds the share, with or without a leading "\\".
    /// </summary>
    public string ComputerName {
      get { return m_szComputerName; }
      set { m_szComputerName = value; }
    }

    public string ShareName {
      get { return m_szShareName; }
      set { m_szShareName = value; }
    }

    public string Comment {
      get { return m_szComment; }
    }

    /// <summary>
    /// The local path the share exposes on its computer.
    /// </summary>
    public string Path {
      get { return m_szPath; }
    }

    public ShareTypeEnum ShareType {
      get { return m_eShareType; }
    }

    /// <summary>
    /// Share-level permissions; only shares on computers in share-level security mode carry them.
    /// </summary>
    public ShareAccessEnum Permissions {
      get { return m_eShareAccess; }
    }

    /// <summary>
    /// Reads the share by computer and share name (SHARE_INFO_2). Throws a Win32Exception when the
    /// share or the computer is not found.
    /// </summary>
    public unsafe void Refresh() {
      byte* pBuffer = null;
      uint uiResult = NativeMethods.API_NetShareGetInfo(m_szComputerName, m_szShareName, 2, &pBuffer);
      if (uiResult != 0)
        throw new Win32Exception((int)uiResult);

      // 32-bit layout: netname 0, type 4, remark 8, permissions 12, max uses 16, current uses 20,
      // path 24, password 28
      m_szShareName = Marshal.PtrToStringUni((IntPtr)(*(int*)(pBuffer + 0)));
      m_eShareType = (ShareTypeEnum)(*(uint*)(pBuffer + 4));
      m_szComment = Marshal.PtrToStringUni((IntPtr)(*(int*)(pBuffer + 8)));
      m_eShareAccess = (ShareAccessEnum)(*(uint*)(pBuffer + 12));
      m_szPath = Marshal.PtrToStringUni((IntPtr)(*(int*)(pBuffer + 24)));

      NativeMethods.API_NetApiBufferFree(pBuffer);
    }
  }
}
