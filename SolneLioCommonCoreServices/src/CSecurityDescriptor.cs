using System;
using System.ComponentModel;

namespace SolneLio.Common.CoreServices {
  /// <summary>
  /// The security descriptor of one object: its owner, group, DACL and SACL.
  /// </summary>
  public class CSecurityDescriptor {

    protected SecurityDescriptorTypeEnum m_eSDType;
    protected string m_szPath;
    protected CSecurityIdentifier m_pOwner;
    protected CSecurityIdentifier m_pGroup;
    protected CAccessControlList m_pDACL;
    protected CAccessControlList m_pSACL;

    public CSecurityDescriptor() {
    }

    public SecurityDescriptorTypeEnum SecurityDescriptorType {
      get {
        return m_eSDType;
      }
      set {
        m_eSDType = value;
      }
    }

    /// <summary>
    /// The object's name as GetNamedSecurityInfo takes it, e.g. \\computer\service for a service.
    /// </summary>
    public string Path {
      get {
        return m_szPath;
      }
      set {
        m_szPath = value;
      }
    }

    /// <summary>
    /// Each part is null until a Refresh that asked for it.
    /// </summary>
    public CSecurityIdentifier Owner {
      get {
        return m_pOwner;
      }
    }

    public CSecurityIdentifier Group {
      get {
        return m_pGroup;
      }
    }

    public CAccessControlList DACL {
      get {
        return m_pDACL;
      }
    }

    public CAccessControlList SACL {
      get {
        return m_pSACL;
      }
    }

    /// <summary>
    /// Reads the parts named in Information from the object at Path. The SIDs and ACEs are copied
    /// out of the returned self-relative descriptor, which is then freed; names are resolved on
    /// ComputerName.
    /// </summary>
    public unsafe void Refresh(SecurityInformationEnum Information, string ComputerName) {
      _SE_OBJECT_TYPE eObjectType;
      switch (m_eSDType) {
        case SecurityDescriptorTypeEnum.Folder:
        case SecurityDescriptorTypeEnum.File:
          eObjectType = _SE_OBJECT_TYPE.SE_FILE_OBJECT;
          break;
        case SecurityDescriptorTypeEnum.Share:
          eObjectType = _SE_OBJECT_TYPE.SE_LMSHARE;
          break;
        case SecurityDescriptorTypeEnum.Printer:
          eObjectType = _SE_OBJECT_TYPE.SE_PRINTER;
          break;
        case SecurityDescriptorTypeEnum.Registry:
          eObjectType = _SE_OBJECT_TYPE.SE_REGISTRY_KEY;
          break;
        case SecurityDescriptorTypeEnum.Service:
          eObjectType = _SE_OBJECT_TYPE.SE_SERVICE;
          break;
        default:
          eObjectType = _SE_OBJECT_TYPE.SE_KERNEL_OBJECT;
          break;
      }

      void* pOwner = null;
      void* pGroup = null;
      _ACL* pDacl = null;
      _ACL* pSacl = null;
      void* pSD = null;
      uint iResult = NativeMethods.API_GetNamedSecurityInfo(m_szPath, eObjectType, (uint)Information, &pOwner, &pGroup, &pDacl, &pSacl, &pSD);
      if (0 != iResult) {
        throw new Win32Exception((int)iResult);
      }

      try {
        //  The control word sits at offset 2 of the descriptor
        SecurityDescriptorControlEnum eControl = (SecurityDescriptorControlEnum)(*(ushort*)((byte*)pSD + 2));

        m_pOwner = (null == pOwner) ? null : new CSecurityIdentifier((IntPtr)pOwner, ComputerName);
        m_pGroup = (null == pGroup) ? null : new CSecurityIdentifier((IntPtr)pGroup, ComputerName);
        m_pDACL = ReadACL(pDacl, ACLTypeEnum.DACL, (eControl & SecurityDescriptorControlEnum.DACL_Protected) != 0, ComputerName);
        m_pSACL = ReadACL(pSacl, ACLTypeEnum.SACL, (eControl & SecurityDescriptorControlEnum.SACL_Protected) != 0, ComputerName);
      }
      finally {
        NativeMethods.API_LocalFree(pSD);
      }
    }

    /// <summary>
    /// Copies a native ACL: AceCount entries follow the 8-byte header, each AceSize bytes long.
    /// </summary>
    private unsafe CAccessControlList ReadACL(_ACL* pAcl, ACLTypeEnum ACLType, bool IsProtected, string ComputerName) {
      if (null == pAcl) {
        return null;
      }

      CAccessControlList pList = new CAccessControlList(ACLType);
      pList.ComputerName = ComputerName;
      pList.Revision = pAcl->AclRevision;
      pList.IsProtected = IsProtected;

      byte* pAce = (byte*)pAcl + 8;
      for (int iCount = 0; iCount < pAcl->AceCount; iCount++) {
        ushort iAceSize = *(ushort*)(pAce + 2);
        pList.Aces.Add(new CAccessControlEntry(pAce, m_eSDType, ComputerName));
        pAce += iAceSize;
      }
      return pList;
    }
  }
}
