/*
 * Holds a list of access control entries and turns it into a native ACL buffer. The buffer is
 * sized by summing each entry's CalculateACESize and filled with the native entries those entries
 * allocate. It stays in m_pACL until FreeACL, which AllocateACL calls before each rebuild and
 * Dispose calls at the end.
 */
using System;
using System.Runtime.InteropServices;

namespace SolneLio.Common.CoreServices
{
	public class CAccessControlList : IDisposable
	{
		protected string m_szComputerName;

		protected ACLTypeEnum m_eACLType;

		protected byte m_byRevision = 2;

		protected bool m_bIsProtected;

		protected CAccessControlEntry.CAccessControlEntryList m_lstAces;

		protected byte[] m_abBinaryACL;

		private unsafe _ACL* m_pACL;

		#region Public Attributes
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

		public ACLTypeEnum ACLType
		{
			get
			{
				return m_eACLType;
			}
			set
			{
				m_eACLType = value;
			}
		}

		public byte Revision
		{
			get
			{
				return m_byRevision;
			}
			set
			{
				m_byRevision = value;
			}
		}

		public bool IsProtected
		{
			get
			{
				return m_bIsProtected;
			}
			set
			{
				m_bIsProtected = value;
			}
		}

		public CAccessControlEntry.CAccessControlEntryList Aces => m_lstAces;

		public byte[] BinaryACL => m_abBinaryACL;

		/// <summary>
		/// Native buffer from the last AllocateACL, or null before it or after FreeACL.
		/// </summary>
		internal unsafe _ACL* pACL => m_pACL;
		#endregion

		public CAccessControlList(ACLTypeEnum ACLType)
		{
			m_lstAces = new CAccessControlEntry.CAccessControlEntryList();
			m_eACLType = ACLType;
		}

		public CAccessControlList()
		{
			m_lstAces = new CAccessControlEntry.CAccessControlEntryList();
		}

		private void ReleaseACL()
		{
			FreeACL();
		}

		internal void InitializeObject()
		{
			m_lstAces = new CAccessControlEntry.CAccessControlEntryList();
		}

		/// <summary>
		/// Rebuilds the native ACL from Aces. The size is taken from all entries and any earlier
		/// buffer is freed first. The list is then initialised at revision 2, and its revision byte
		/// is overwritten with Revision (2 unless set) before validation.
		/// </summary>
		internal unsafe _ACL* AllocateACL()
		{
			uint aclSize = CalculateACLSize();
			FreeACL();
			void* buffer = NativeMethods.API_LocalAlloc(64u, aclSize);
			m_pACL = (_ACL*)buffer;
			if (!NativeMethods.API_InitializeAcl((_ACL*)buffer, aclSize, 2u))
			{
				NativeMethods.API_LocalFree(m_pACL);
				m_pACL = null;
				throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
			}
			*(byte*)m_pACL = m_byRevision;
			if (NativeMethods.API_IsValidAcl(m_pACL) == 0)
			{
				throw new Exception("ACL Structure is not valid.");
			}
			// Explicit entries go first: denied ones are inserted at index 0 and others appended.
			// Denied entries therefore precede allowed ones, with later denied entries ahead of
			// earlier ones.
			int index = 0;
			if (0 < m_lstAces.Count)
			{
				do
				{
					CAccessControlEntry explicitEntry = m_lstAces[index];
					if (!explicitEntry.IsInherited)
					{
						void* ace = explicitEntry.AllocateACE();
						uint aceSize = explicitEntry.CalculateACESize();
						uint startIndex = (explicitEntry.ACEType != ACETypeEnum.AccessDeniedAce) ? uint.MaxValue : 0u;
						if (!NativeMethods.API_AddAce(m_pACL, 2u, startIndex, ace, aceSize))
						{
							throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
						}
					}
					index++;
				}
				while (index < m_lstAces.Count);
			}
			// A second pass appends inherited entries after all explicit ones, keeping their list
			// order.
			index = 0;
			if (0 < m_lstAces.Count)
			{
				do
				{
					CAccessControlEntry inheritedEntry = m_lstAces[index];
					if (inheritedEntry.IsInherited)
					{
						void* ace = inheritedEntry.AllocateACE();
						uint aceSize = inheritedEntry.CalculateACESize();
						if (!NativeMethods.API_AddAce(m_pACL, 2u, uint.MaxValue, ace, aceSize))
						{
							throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
						}
					}
					index++;
				}
				while (index < m_lstAces.Count);
			}
			return m_pACL;
		}

		internal unsafe void FreeACL()
		{
			// Each entry's native buffer is released before the ACL buffer; an empty list goes
			// straight to the ACL buffer.
			int index = 0;
			if (0 < m_lstAces.Count)
			{
				do
				{
					m_lstAces[index].FreeACE();
					index++;
				}
				while (index < m_lstAces.Count);
			}
			if (m_pACL != null)
			{
				NativeMethods.API_LocalFree(m_pACL);
				m_pACL = null;
			}
		}

		internal uint CalculateACLSize()
		{
			int index = 0;
			// Starts at 8 for the ACL header and adds every entry, inherited or not. Example: two
			// allowed entries with 12-byte SIDs give 8 + 20 + 20 = 48.
			uint size = 8u;
			if (0 < m_lstAces.Count)
			{
				do
				{
					size = m_lstAces[index].CalculateACESize() + size;
					index++;
				}
				while (index < m_lstAces.Count);
			}
			return size;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				FreeACL();
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
