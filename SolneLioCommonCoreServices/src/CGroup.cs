using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.DirectoryServices;

using SolneLio.Common.CoreServices;


namespace SolneLio.Common.CoreServices
{
	[Serializable]
	public partial class CGroup : System.IDisposable
	{
		private void ReleaseResources()
		{
		}

		[Serializable]
		public class CGroupList : List<CGroup>
		{
		}

		[Serializable]
		public class CGroupSortedList : SortedList<string, CGroup>
		{
		}

		/// <summary>
		/// Builds a domain group from a directory search result. samaccountname must be present,
		/// because its first value is read unconditionally. description and objectsid are optional.
		/// Without objectsid, the SID property resolves the identifier later by name.
		/// </summary>
		internal CGroup(SearchResult searchResult, string computerName)
		{
			m_szComputerName = computerName;
			m_szGroupName = searchResult.Properties["samaccountname"][0].ToString();
			if (searchResult.Properties.Contains("description"))
			{
				m_szComment = searchResult.Properties["description"][0].ToString();
			}
			// This is always Domain here, so GetMemberAccounts takes the global path for groups
			// built this way.
			m_eGroupType = GroupTypeEnum.Domain;
			if (searchResult.Properties.Contains("objectsid"))
			{
				m_pSid = new CSecurityIdentifier((byte[])searchResult.Properties["objectsid"][0], m_szComputerName);
			}
		}

		public CGroup()
		{
		}

		protected string m_szComputerName;

		protected string m_szDomainName;

		protected string m_szGroupName;

		protected string m_szComment;

		protected int m_iGroupId;

		protected GroupTypeEnum m_eGroupType;

		protected WellKnownGroupTypeEnum m_eWellKnownGroupType;

		protected CSecurityIdentifier m_pSid;

		/// <summary>
		/// Un-escapes first so that slashes already written as "\/" are not escaped twice: "a/b\/c"
		/// becomes "a/b/c", then "a\/b\/c".
		/// </summary>
		private string CorrectGroupMemberString(string szMemberName)
		{
			return szMemberName.Replace("\\/", "/").Replace("/", "\\/");
		}

		/// <summary>
		/// Local and DomainLocal groups enumerate local members, and Domain groups use the global
		/// path. WellKnown, Unknown and any other type return null. suppressExceptions is passed
		/// only to the global path.
		/// </summary>
		public CSecurityIdentifier.CSecurityIdentifierSortedList GetMemberAccounts(bool suppressExceptions)
		{
			switch (m_eGroupType)
			{
			case GroupTypeEnum.Local:
			case GroupTypeEnum.DomainLocal:
				return GetLocalGroupMembers();
			case GroupTypeEnum.Domain:
				return GetGlobalGroupMembers(suppressExceptions);
			}
			return null;
		}

		/// <summary>
		/// Same dispatch as the overload above, with exceptions not suppressed on the global path.
		/// </summary>
		public CSecurityIdentifier.CSecurityIdentifierSortedList GetMemberAccounts()
		{
			switch (m_eGroupType)
			{
			case GroupTypeEnum.Local:
			case GroupTypeEnum.DomainLocal:
				return GetLocalGroupMembers();
			case GroupTypeEnum.Domain:
				return GetGlobalGroupMembers(false);
			}
			return null;
		}

		/// <summary>
		/// Reads the members of a local group from the group's computer, with the SID and account
		/// type of each (LOCALGROUP_MEMBERS_INFO_2), keyed by SID text. Throws a Win32Exception
		/// when the group or the computer is not found.
		/// </summary>
		private unsafe CSecurityIdentifier.CSecurityIdentifierSortedList GetLocalGroupMembers()
		{
			CSecurityIdentifier.CSecurityIdentifierSortedList lstMembers = new CSecurityIdentifier.CSecurityIdentifierSortedList();
			uint uiResume = 0;
			uint uiResult;

			do
			{
				byte* pBuffer = null;
				uint uiRead = 0;
				uint uiTotal = 0;
				uiResult = NativeMethods.API_NetLocalGroupGetMembers(m_szComputerName, m_szGroupName, 2, &pBuffer, 0xFFFFFFFF, &uiRead, &uiTotal, &uiResume);
				// 234 (ERROR_MORE_DATA) means more pages follow
				if ((uiResult != 0) && (uiResult != 234))
				{
					throw new Win32Exception((int)uiResult);
				}
				for (uint i = 0; i < uiRead; i++)
				{
					// 12-byte records: SID pointer at 0, SID use at 4, domain\name at 8
					byte* pMember = pBuffer + i * 12;
					CSecurityIdentifier pSid = new CSecurityIdentifier((IntPtr)(*(int*)pMember), (SecurityIdentifierTypeEnum)(*(int*)(pMember + 4)), m_szComputerName);
					if (!lstMembers.ContainsKey(pSid.SidText))
					{
						lstMembers.Add(pSid.SidText, pSid);
					}
				}
				if (pBuffer != null)
				{
					NativeMethods.API_NetApiBufferFree(pBuffer);
				}
			} while (uiResult == 234);

			return lstMembers;
		}

		/// <summary>
		/// Reads the member names of a global group from the group's computer (a domain
		/// controller), then resolves each name to its SID there; the result is keyed by SID text.
		/// A member that cannot be resolved throws, unless suppressExceptions is set, in which case
		/// it is left out. A group or computer that is not found always throws a Win32Exception.
		/// </summary>
		private unsafe CSecurityIdentifier.CSecurityIdentifierSortedList GetGlobalGroupMembers(bool suppressExceptions)
		{
			CSecurityIdentifier.CSecurityIdentifierSortedList lstMembers = new CSecurityIdentifier.CSecurityIdentifierSortedList();
			List<string> lstNames = new List<string>();
			uint uiResume = 0;
			uint uiResult;

			do
			{
				byte* pBuffer = null;
				uint uiRead = 0;
				uint uiTotal = 0;
				uiResult = NativeMethods.API_NetGroupGetUsers(m_szComputerName, m_szGroupName, 0, &pBuffer, 0xFFFFFFFF, &uiRead, &uiTotal, &uiResume);
				if ((uiResult != 0) && (uiResult != 234))
				{
					throw new Win32Exception((int)uiResult);
				}
				for (uint i = 0; i < uiRead; i++)
				{
					// 4-byte records: the name pointer
					lstNames.Add(Marshal.PtrToStringUni((IntPtr)(*(int*)(pBuffer + i * 4))));
				}
				if (pBuffer != null)
				{
					NativeMethods.API_NetApiBufferFree(pBuffer);
				}
			} while (uiResult == 234);

			foreach (string szMemberName in lstNames)
			{
				CSecurityIdentifier pSid = CSecurityIdentifier.GetSidFromAccountName(szMemberName, m_szComputerName);
				if (pSid == null)
				{
					if (suppressExceptions)
					{
						continue;
					}
					throw new Exception("Unable to resolve the group member " + szMemberName);
				}
				if (!lstMembers.ContainsKey(pSid.SidText))
				{
					lstMembers.Add(pSid.SidText, pSid);
				}
			}

			return lstMembers;
		}

		/// <summary>
		/// Reads one entry of a native group buffer. Level 0 holds a name pointer at offset 0, and
		/// level 1 adds a comment pointer at offset 4. Each pointer is read as a 32-bit value, so
		/// the offsets match a layout with 4-byte pointers. Any other level leaves the instance
		/// unchanged.
		/// </summary>
		internal unsafe void Fill(void* pData, uint dwLevel, bool bLocal, bool bDomain)
		{
			switch (dwLevel)
			{
				case 0:
				{
					// bLocal selects DomainLocal when bDomain is set and Local otherwise. Without
					// bLocal the group is Domain and bDomain is ignored.
					if (bLocal)
					{
						m_szGroupName = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 0)));
						// Level 0 carries no comment, so any earlier comment is cleared.
						m_szComment = null;
						if (bDomain)
						{
							m_eGroupType = GroupTypeEnum.DomainLocal;
						}
						else
						{
							m_eGroupType = GroupTypeEnum.Local;
						}
					}
					else
					{
						m_szGroupName = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 0)));
						m_szComment = null;
						m_eGroupType = GroupTypeEnum.Domain;
					}
					break;
				}
				case 1:
				{
					if (bLocal)
					{
						m_szGroupName = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 0)));
						m_szComment = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 4)));
						if (bDomain)
						{
							m_eGroupType = GroupTypeEnum.DomainLocal;
						}
						else
						{
							m_eGroupType = GroupTypeEnum.Local;
						}
					}
					else
					{
						m_szGroupName = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 0)));
						m_szComment = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 4)));
						m_eGroupType = GroupTypeEnum.Domain;
					}
					break;
				}
			}
		}

		/// <summary>
		/// gets or sets the computer name that is referenced for 
		/// querying group information
		/// </summary>
		public string ComputerName
		{
			get
			{
				return m_szComputerName;
			}
			set
			{
				m_szComputerName = value;
			}
		}

		/// <summary>
		/// gets or sets the domain name of the server that the referenced computer is a part of
		/// </summary>
		public string DomainName
		{
			get
			{
				return m_szDomainName;
			}
			set
			{
				m_szDomainName = value;
			}
		}

		/// <summary>
		/// gets or sets the common name of the group
		/// </summary>
		public string GroupName
		{
			get
			{
				return m_szGroupName;
			}
			set
			{
				m_szGroupName = value;
			}
		}

		/// <summary>
		/// gets or sets the group's description
		/// </summary>
		public string Comment
		{
			get
			{
				return m_szComment;
			}
			set
			{
				m_szComment = value;
			}
		}

		/// <summary>
		/// gets or sets a unique identifier for the group
		/// </summary>
		public int GroupId
		{
			get
			{
				return m_iGroupId;
			}
			set
			{
				m_iGroupId = value;
			}
		}

		/// <summary>
		/// gets or sets the type of group this instance refers to
		/// </summary>
		public GroupTypeEnum GroupType
		{
			get
			{
				return m_eGroupType;
			}
			set
			{
				m_eGroupType = value;
			}
		}

		/// <summary>
		/// gets or sets the well known group type
		/// </summary>
		public WellKnownGroupTypeEnum WellKnownGroupType
		{
			get
			{
				return m_eWellKnownGroupType;
			}
			set
			{
				m_eWellKnownGroupType = value;
			}
		}

		/// <summary>
		/// gets the group name, in "domain\account" format
		/// </summary>
		public string AccountDisplayName
		{
			get
			{
				switch (m_eGroupType)
				{
				case GroupTypeEnum.Local:
					// The "\\" prefix is added only when missing, so "PC1" with group "Users"
					// gives "\\PC1\Users". The computer name must not be null here.
					if (m_szComputerName.StartsWith("\\\\"))
					{
						return m_szComputerName + "\\" + m_szGroupName;
					}
					return "\\\\" + m_szComputerName + "\\" + m_szGroupName;
				case GroupTypeEnum.Domain:
				case GroupTypeEnum.DomainLocal:
					return m_szDomainName + "\\" + m_szGroupName;
				case GroupTypeEnum.WellKnown:
					// Concatenating with "" turns a null name into an empty string.
					return "" + m_szGroupName;
				case GroupTypeEnum.Unknown:
					return "(Account Unknown)";
				default:
					return m_szGroupName;
				}
			}
		}

		/// <summary>
		/// gets the Sid for this group
		/// </summary>
		public CSecurityIdentifier SID
		{
			get
			{
				// Looks the SID up by name and computer on first use and caches it. Unknown and
				// WellKnown groups are never looked up, so they return null unless the search
				// result supplied a SID. A null lookup result is retried on the next access.
				if ((m_pSid == null) && (m_eGroupType != GroupTypeEnum.Unknown) && (m_eGroupType != GroupTypeEnum.WellKnown))
				{
					m_pSid = CSecurityIdentifier.GetSidFromAccountName(m_szGroupName, m_szComputerName);
				}
				return m_pSid;
			}
		}

		/// <summary>
		/// Releases all the resources used by the component
		/// </summary>
		/// <param name="bDisposing">true if called from Dispose, false from the destructor</param>
		protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool bDisposing)
		{
			// Managed cleanup runs only from Dispose(true).
			if (bDisposing)
			{
				// This is a call to Dispose, user initiated, so we dispose resources

				// Release managed resources here
				ReleaseResources();
			}
		}

		/// <summary>
		/// Dispose method help implment the IDispodable interface
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
