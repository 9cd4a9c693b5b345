/*
 * Represents one access control entry in managed form and converts it to and from a native entry.
 * In the native entry, byte 0 is the type, byte 1 the flags, bytes 2-3 the size, and a 32-bit
 * access mask sits at offset 4. Fill parses a native entry and passes the mask of non-object types
 * through TranslateAccessMask. The flag and mask properties then turn the stored values into
 * display strings, chosen by the descriptor type. CalculateACESize and AllocateACE go the other
 * way, building a fresh native entry from the fields, and the access control list sums and adds
 * these when it rebuilds its buffer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SolneLio.Common.CoreServices
{
	public partial class CAccessControlEntry : IDisposable
	{
		/// <summary>
		/// Plain list of entries, used by the access control list as its entry collection.
		/// </summary>
		public class CAccessControlEntryList : List<CAccessControlEntry>
		{
		}

		protected string m_szComputerName;

		/// <summary>
		/// Chooses the branch every permission and inheritance string takes, and which rights
		/// TranslateAccessMask substitutes; it is assigned by Fill and the two-argument
		/// constructor.
		/// </summary>
		protected SecurityDescriptorTypeEnum m_eSDType;

		protected ACETypeEnum m_eACEType;

		protected ACEFlagsEnum m_eACEFlags;

		/// <summary>
		/// Holds rights after generic-bit translation when filled from a plain entry, but as read
		/// when filled from an object entry.
		/// </summary>
		protected uint m_AccessMask;

		protected Guid m_ObjectType;

		protected Guid m_InheritedObjectType;

		protected CSecurityIdentifier m_pSid;

		/// <summary>
		/// Native entry buffer released by FreeACE, ReleaseACE and Dispose, each of which sets it
		/// to null afterwards.
		/// </summary>
		private unsafe void* m_pACE;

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

		public ACETypeEnum ACEType
		{
			get
			{
				return m_eACEType;
			}
			set
			{
				m_eACEType = value;
			}
		}

		public ACEFlagsEnum ACEFlags
		{
			get
			{
				return m_eACEFlags;
			}
			set
			{
				m_eACEFlags = value;
			}
		}

		public uint AccessMask
		{
			get
			{
				return m_AccessMask;
			}
			set
			{
				m_AccessMask = value;
			}
		}

		public CSecurityIdentifier SID
		{
			get
			{
				return m_pSid;
			}
			set
			{
				m_pSid = value;
			}
		}

		public Guid ObjectType
		{
			get
			{
				return m_ObjectType;
			}
			set
			{
				m_ObjectType = value;
			}
		}

		public Guid InheritedObjectType
		{
			get
			{
				return m_InheritedObjectType;
			}
			set
			{
				m_InheritedObjectType = value;
			}
		}

		public bool IsInherited
		{
			get
			{
				ACEFlagsEnum aceFlags = m_eACEFlags;
				// The test (flags | X) == flags holds only when every bit of X is already set; the
				// same pattern is used for flags and masks throughout the class.
				if ((aceFlags | ACEFlagsEnum.InheritedAce) == aceFlags)
				{
					return true;
				}
				return false;
			}
		}

		public bool AppliesToThisObject
		{
			get
			{
				ACEFlagsEnum aceFlags = m_eACEFlags;
				int result;
				// An inherit-only entry affects only children, so this object is not covered when
				// that flag is set.
				if ((aceFlags | ACEFlagsEnum.InheritOnlyAce) == aceFlags)
				{
					result = 0;
				}
				else
				{
					result = 1;
				}
				return result != 0;
			}
		}

		public bool AppliesToSubContainers
		{
			get
			{
				ACEFlagsEnum aceFlags = m_eACEFlags;
				if ((aceFlags | ACEFlagsEnum.ContainerInheritAce) == aceFlags)
				{
					return true;
				}
				return false;
			}
		}

		public bool AppliesToSubObjects
		{
			get
			{
				ACEFlagsEnum aceFlags = m_eACEFlags;
				if ((aceFlags | ACEFlagsEnum.ObjectInheritAce) == aceFlags)
				{
					return true;
				}
				return false;
			}
		}

		public string SimplifiedPermissionsString
		{
			get
			{
				string result = "";
				uint granted = 0u;
				uint mask = m_AccessMask;
				switch (m_eSDType)
				{
				case SecurityDescriptorTypeEnum.Folder:
				case SecurityDescriptorTypeEnum.File:
				case SecurityDescriptorTypeEnum.Share:
					// Full Control is checked first because its mask contains all the others. Each
					// later test that matches adds its letter and records in granted the bits it
					// accounted for; these are the File, Folder and Share masks from
					// TranslateAccessMask.
					if ((mask | 0x1F01FFu) == mask)
					{
						return result + "Full Control";
					}
					if ((mask | 0x120089u) == mask)
					{
						result += "R";
						granted = 0x120089u;
					}
					if ((mask | 0x120116u) == mask)
					{
						result += "W";
						granted |= 0x120116u;
					}
					if ((mask | 0x1200A0u) == mask)
					{
						result += "X";
						granted |= 0x1200A0u;
					}
					if ((mask | 0x10000u) == mask)
					{
						result += "D";
						granted |= 0x10000u;
					}
					if ((mask | 0x60000u) == mask)
					{
						result += "P";
						granted |= 0x60000u;
					}
					if ((mask | 0x80000u) == mask)
					{
						result += "O";
						granted |= 0x80000u;
					}
					// Any bit not covered by a matched letter turns the whole result into Special.
					// Example: 0x1200A9 matches R (0x120089) and X (0x1200A0), granted becomes
					// 0x1200A9, equal to the mask, so RX. Adding bit 0x40 leaves granted short and
					// yields Special. A zero mask matches nothing and returns an empty string.
					if (granted != m_AccessMask)
					{
						result = "Special";
					}
					return result;
				case SecurityDescriptorTypeEnum.Printer:
				{
					ACEFlagsEnum aceFlags = m_eACEFlags;
					// Flag tests run from the widest combination down, since a set holding all
					// three inherit bits would also pass the narrower checks. 0xF000C is the
					// printer all mask and 0x20008 its read, write and execute mask in
					// TranslateAccessMask. A combination matching no inner test returns an empty
					// string.
					if ((aceFlags | (ACEFlagsEnum.ObjectInheritAce | ACEFlagsEnum.InheritOnlyAce | ACEFlagsEnum.ContainerInheritAce)) == aceFlags)
					{
						if ((mask | 0xF000Cu) == mask)
						{
							result = "Full Control";
						}
						else if ((mask | 0x20008u) == mask)
						{
							result = "Print";
						}
						else if ((mask | 0x20000u) == mask)
						{
							result = "Read";
						}
					}
					else if ((aceFlags | (ACEFlagsEnum.InheritOnlyAce | ACEFlagsEnum.ContainerInheritAce)) == aceFlags)
					{
						if ((mask | 0x20000u) == mask)
						{
							result = "Read Permission";
						}
						else
						{
							result = "Invalid";
						}
					}
					else if ((aceFlags | (ACEFlagsEnum.ObjectInheritAce | ACEFlagsEnum.InheritOnlyAce)) == aceFlags)
					{
						// Either the printer all mask or bit 0x10 makes this Manage Document;
						// Print and Read are considered only when both are absent.
						if ((mask | 0xF000Cu) != mask && (mask | 0x10u) != mask)
						{
							if ((mask | 0x20008u) == mask)
							{
								result = "Print";
							}
							else if ((mask | 0x20000u) == mask)
							{
								result = "Read";
							}
						}
						else
						{
							result = "Manage Document";
						}
					}
					else
					{
						if ((mask | 0xF000Cu) == mask)
						{
							result = "Manage Printer";
						}
						else if ((mask | 0x20008u) == mask)
						{
							result = "Print";
						}
						else if ((mask | 0x20000u) == mask)
						{
							result = "Read";
						}
					}
					return result;
				}
				case SecurityDescriptorTypeEnum.Registry:
					// Registry and service entries report only Full Control or Special, so a zero
					// mask also reads as Special; the masks are the all values TranslateAccessMask
					// uses for these types.
					result = (((mask | 0xF003Fu) != mask) ? "Special" : "Full Control");
					return result;
				case SecurityDescriptorTypeEnum.Service:
					result = (((mask | 0xF01FFu) != mask) ? "Special" : "Full Control");
					return result;
				// Other descriptor types get an empty string.
				default:
					return result;
				}
			}
		}

		public string ExtendedPermissionsString
		{
			get
			{
				// Builds a run of two-letter codes, one per right present, in a fixed order per
				// type. The standard-rights codes follow for every type except Service.
				string result = "";
				switch (m_eSDType)
				{
				case SecurityDescriptorTypeEnum.Folder:
				case SecurityDescriptorTypeEnum.Share:
					if ((m_AccessMask & Win32API.FILE_LIST_DIRECTORY) == Win32API.FILE_LIST_DIRECTORY)
					{
						result += "Lf";
					}
					if ((m_AccessMask & Win32API.FILE_READ_ATTRIBUTES) == Win32API.FILE_READ_ATTRIBUTES)
					{
						result += "Ra";
					}
					if ((m_AccessMask & Win32API.FILE_READ_EA) == Win32API.FILE_READ_EA)
					{
						result += "Rx";
					}
					if ((m_AccessMask & Win32API.FILE_ADD_SUBDIRECTORY) == Win32API.FILE_ADD_SUBDIRECTORY)
					{
						result += "Cs";
					}
					if ((m_AccessMask & Win32API.FILE_ADD_FILE) == Win32API.FILE_ADD_FILE)
					{
						result += "Cf";
					}
					if ((m_AccessMask & Win32API.FILE_WRITE_ATTRIBUTES) == Win32API.FILE_WRITE_ATTRIBUTES)
					{
						result += "Wa";
					}
					if ((m_AccessMask & Win32API.FILE_WRITE_EA) == Win32API.FILE_WRITE_EA)
					{
						result += "Wx";
					}
					if ((m_AccessMask & Win32API.FILE_TRAVERSE) == Win32API.FILE_TRAVERSE)
					{
						result += "Tf";
					}
					if ((m_AccessMask & Win32API.FILE_DELETE_CHILD) == Win32API.FILE_DELETE_CHILD)
					{
						result += "Ds";
					}
					break;
				case SecurityDescriptorTypeEnum.Printer:
					// Bit 4 reads as Md on an entry with the object-inherit flag and as Mp
					// otherwise. Bit 0x10 gives Md only when bit 4 is absent, so Md appears at
					// most once.
					if ((m_AccessMask & 8) == 8)
					{
						result += "Pr";
					}
					if ((m_AccessMask & 4) == 4)
					{
						ACEFlagsEnum aceFlags = m_eACEFlags;
						result = (((aceFlags | ACEFlagsEnum.ObjectInheritAce) == aceFlags) ? (result + "Md") : (result + "Mp"));
					}
					else
					{
						if ((m_AccessMask & 0x10) == 0x10)
						{
							result += "Md";
						}
					}
					break;
				case SecurityDescriptorTypeEnum.Registry:
					// Rd and Ex test the same mask, so they are always added together.
					if ((m_AccessMask & 0x20019) == 0x20019)
					{
						result += "Rd";
					}
					if ((m_AccessMask & 0x20006) == 0x20006)
					{
						result += "Wd";
					}
					if ((m_AccessMask & 0x20019) == 0x20019)
					{
						result += "Ex";
					}
					if ((m_AccessMask & 1) == 1)
					{
						result += "Qv";
					}
					if ((m_AccessMask & 2) == 2)
					{
						result += "Sv";
					}
					if ((m_AccessMask & 4) == 4)
					{
						result += "Cs";
					}
					if ((m_AccessMask & 8) == 8)
					{
						result += "Es";
					}
					if ((m_AccessMask & 0x10) == 0x10)
					{
						result += "No";
					}
					if ((m_AccessMask & 0x20) == 0x20)
					{
						result += "Cl";
					}
					break;
				case SecurityDescriptorTypeEnum.Service:
					if ((m_AccessMask & Win32API.SERVICE_QUERY_CONFIG) == Win32API.SERVICE_QUERY_CONFIG)
					{
						result += "Qc";
					}
					if ((m_AccessMask & Win32API.SERVICE_CHANGE_CONFIG) == Win32API.SERVICE_CHANGE_CONFIG)
					{
						result += "Cc";
					}
					if ((m_AccessMask & Win32API.SERVICE_QUERY_STATUS) == Win32API.SERVICE_QUERY_STATUS)
					{
						result += "Qs";
					}
					if ((m_AccessMask & Win32API.SERVICE_ENUMERATE_DEPENDENTS) == Win32API.SERVICE_ENUMERATE_DEPENDENTS)
					{
						result += "Ed";
					}
					if ((m_AccessMask & Win32API.SERVICE_START) == Win32API.SERVICE_START)
					{
						result += "Sa";
					}
					if ((m_AccessMask & Win32API.SERVICE_STOP) == Win32API.SERVICE_STOP)
					{
						result += "So";
					}
					if ((m_AccessMask & Win32API.SERVICE_PAUSE_CONTINUE) == Win32API.SERVICE_PAUSE_CONTINUE)
					{
						result += "Pc";
					}
					if ((m_AccessMask & Win32API.SERVICE_INTERROGATE) == Win32API.SERVICE_INTERROGATE)
					{
						result += "In";
					}
					if ((m_AccessMask & Win32API.SERVICE_USER_DEFINED_CONTROL) == Win32API.SERVICE_USER_DEFINED_CONTROL)
					{
						result += "Ud";
					}
					break;
				// File and any descriptor type without its own case land here.
				case SecurityDescriptorTypeEnum.File:
				default:
					if ((m_AccessMask & Win32API.FILE_READ_DATA) == Win32API.FILE_READ_DATA)
					{
						result += "Rd";
					}
					if ((m_AccessMask & Win32API.FILE_READ_ATTRIBUTES) == Win32API.FILE_READ_ATTRIBUTES)
					{
						result += "Ra";
					}
					if ((m_AccessMask & Win32API.FILE_READ_EA) == Win32API.FILE_READ_EA)
					{
						result += "Rx";
					}
					if ((m_AccessMask & Win32API.FILE_WRITE_DATA) == Win32API.FILE_WRITE_DATA)
					{
						result += "Wd";
					}
					if ((m_AccessMask & Win32API.FILE_APPEND_DATA) == Win32API.FILE_APPEND_DATA)
					{
						result += "Ad";
					}
					if ((m_AccessMask & Win32API.FILE_WRITE_ATTRIBUTES) == Win32API.FILE_WRITE_ATTRIBUTES)
					{
						result += "Wa";
					}
					if ((m_AccessMask & Win32API.FILE_WRITE_EA) == Win32API.FILE_WRITE_EA)
					{
						result += "Wx";
					}
					if ((m_AccessMask & Win32API.FILE_EXECUTE) == Win32API.FILE_EXECUTE)
					{
						result += "Ex";
					}
					break;
				}
				if (m_eSDType != SecurityDescriptorTypeEnum.Service)
				{
					if ((m_AccessMask & Win32API.READ_CONTROL) == Win32API.READ_CONTROL)
					{
						result += "Rp";
					}
					if ((m_AccessMask & Win32API.WRITE_DAC) == Win32API.WRITE_DAC)
					{
						result += "Wp";
					}
					if ((m_AccessMask & Win32API.DELETE) == Win32API.DELETE)
					{
						result += "De";
					}
					if ((m_AccessMask & Win32API.WRITE_OWNER) == Win32API.WRITE_OWNER)
					{
						result += "To";
					}
				}
				return result;
			}
		}

		public string InheritanceString
		{
			get
			{
				ACEFlagsEnum aceFlags = m_eACEFlags;
				if ((aceFlags | ACEFlagsEnum.InheritedAce) == aceFlags)
				{
					aceFlags &= ~ACEFlagsEnum.InheritedAce;
				}
				if ((aceFlags | ACEFlagsEnum.NoPropagateInheritAce) == aceFlags)
				{
					aceFlags &= ~ACEFlagsEnum.NoPropagateInheritAce;
				}
				if (m_eSDType == SecurityDescriptorTypeEnum.File || m_eSDType == SecurityDescriptorTypeEnum.Folder)
				{
					// Tests run from the most inherit bits to the fewest, so each flag set gets
					// its fullest description. Example: ObjectInherit plus ContainerInherit
					// without InheritOnly fails the first three tests and returns This folder,
					// subfolders and files. Flags with no inherit bits fall to This folder only.
					if ((aceFlags | (ACEFlagsEnum.ObjectInheritAce | ACEFlagsEnum.InheritOnlyAce | ACEFlagsEnum.ContainerInheritAce)) == aceFlags)
					{
						return "Subfolders and files only";
					}
					if ((aceFlags | (ACEFlagsEnum.InheritOnlyAce | ACEFlagsEnum.ContainerInheritAce)) == aceFlags)
					{
						return "Subfolders only";
					}
					if ((aceFlags | (ACEFlagsEnum.ObjectInheritAce | ACEFlagsEnum.InheritOnlyAce)) == aceFlags)
					{
						return "Files only";
					}
					if ((aceFlags | (ACEFlagsEnum.ObjectInheritAce | ACEFlagsEnum.ContainerInheritAce)) == aceFlags)
					{
						return "This folder, subfolders and files";
					}
					if ((aceFlags | ACEFlagsEnum.ContainerInheritAce) == aceFlags)
					{
						return "This folder and subfolders";
					}
					if ((aceFlags | ACEFlagsEnum.ObjectInheritAce) == aceFlags)
					{
						return "This folder and files";
					}
					return "This folder only";
				}
				if (m_eSDType == SecurityDescriptorTypeEnum.Registry)
				{
					if ((aceFlags | (ACEFlagsEnum.InheritOnlyAce | ACEFlagsEnum.ContainerInheritAce)) == aceFlags)
					{
						return "Subkeys only";
					}
					if ((aceFlags | ACEFlagsEnum.ContainerInheritAce) == aceFlags)
					{
						return "This key and subkeys";
					}
					return "This key only";
				}
				// Printer, service, share and any other type have no inheritance wording and throw
				// here, so callers must check the type first.
				throw new Exception("Inheritance string translation not supported for security descriptors of this type");
			}
		}
		#endregion

		/// <summary>
		/// Parses a native entry. pAce must point to a complete entry, and a type Fill rejects
		/// makes construction throw.
		/// </summary>
		public unsafe CAccessControlEntry(void* pAce, SecurityDescriptorTypeEnum SDType, string ComputerName)
		{
			Fill(pAce, SDType, ComputerName);
		}

		/// <summary>
		/// Starts an entry to be built field by field. SID must be set before CalculateACESize or
		/// AllocateACE, since both read its size.
		/// </summary>
		public CAccessControlEntry(SecurityDescriptorTypeEnum SDType, string ComputerName)
		{
			m_eSDType = SDType;
			m_szComputerName = ComputerName;
		}

		/// <summary>
		/// Leaves the descriptor type at its default value, which then decides every string
		/// property.
		/// </summary>
		public CAccessControlEntry()
		{
		}

		private unsafe void ReleaseACE()
		{
			NativeMethods.API_LocalFree(m_pACE);
			m_pACE = null;
		}

		internal unsafe void Fill(void* pAce, SecurityDescriptorTypeEnum SDType, string ComputerName)
		{
			m_szComputerName = ComputerName;
			m_eSDType = SDType;
			// Byte 0 is the entry type and byte 1 its flags; the size in bytes 2-3 is not read.
			m_eACEFlags = (ACEFlagsEnum)(*((byte*)pAce + 1));
			m_eACEType = (ACETypeEnum)(*(byte*)pAce);
			switch (*(byte*)pAce)
			{
			// These type codes throw. Code 4, and any code not listed, leaves the mask and SID
			// unset.
			case 3:
			case 8:
			case 14:
			case 16:
				throw new Exception("The specified ACE type has not been implemented");
			case 0:
			case 1:
			case 2:
			case 9:
			case 10:
			case 13:
				// Plain entries: the mask at offset 4 is translated so generic bits become the
				// type's concrete rights, then the SID is read from offset 8.
				m_AccessMask = TranslateAccessMask((uint)(*(int*)((byte*)pAce + 4)), SDType);
				m_pSid = new CSecurityIdentifier();
				m_pSid.Fill((void*)((byte*)pAce + 8), SecurityIdentifierTypeEnum.NotDefined, m_szComputerName, null);
				break;
			case 4:
				break;
			case 5:
			case 6:
			case 7:
			case 11:
			case 12:
			case 15:
				// Object layout: the mask is at 4 and the object flags at 8. From 12 come the object
				// type GUID (flag 1) and the inherited object type GUID (flag 2), each only when its
				// flag is set, then the SID.
				m_AccessMask = (uint)(*(int*)((byte*)pAce + 4));
				// The mask of an object entry is kept as read, without TranslateAccessMask; these
				// object flags decide which GUIDs follow.
				uint objectFlags = *(uint*)((byte*)pAce + 8);
				byte* pNext = (byte*)pAce + 12;
				byte[] objectType = new byte[16];
				if ((objectFlags & 1) != 0)
				{
					Marshal.Copy((IntPtr)pNext, objectType, 0, 16);
					pNext += 16;
				}
				// A GUID absent from the entry stays all zeros and so becomes Guid.Empty, which
				// CalculateACESize reads as a GUID to leave out.
				m_ObjectType = new Guid(objectType);
				byte[] inheritedObjectType = new byte[16];
				if ((objectFlags & 2) != 0)
				{
					Marshal.Copy((IntPtr)pNext, inheritedObjectType, 0, 16);
					pNext += 16;
				}
				m_InheritedObjectType = new Guid(inheritedObjectType);
				m_pSid = new CSecurityIdentifier();
				m_pSid.Fill((void*)pNext, SecurityIdentifierTypeEnum.NotDefined, m_szComputerName, null);
				break;
			}
		}

		/// <summary>
		/// Replaces the generic rights in AccessMask with the descriptor type's own read, write,
		/// execute and all-access rights, the masks SimplifiedPermissionsString tests. Other bits
		/// stay, and a Named descriptor keeps the mask as it is.
		/// </summary>
		internal static uint TranslateAccessMask(uint AccessMask, SecurityDescriptorTypeEnum SDType)
		{
			uint read, write, execute, all;
			switch (SDType)
			{
			case SecurityDescriptorTypeEnum.Folder:
			case SecurityDescriptorTypeEnum.File:
			case SecurityDescriptorTypeEnum.Share:
				read = 0x120089u;
				write = 0x120116u;
				execute = 0x1200A0u;
				all = 0x1F01FFu;
				break;
			case SecurityDescriptorTypeEnum.Registry:
				read = 0x20019u;
				write = 0x20006u;
				execute = 0x20019u;
				all = 0xF003Fu;
				break;
			case SecurityDescriptorTypeEnum.Service:
				read = 0x2008Du;
				write = 0x20002u;
				execute = 0x20170u;
				all = 0xF01FFu;
				break;
			case SecurityDescriptorTypeEnum.Printer:
				read = 0x20008u;
				write = 0x20008u;
				execute = 0x20008u;
				all = 0xF000Cu;
				break;
			default:
				return AccessMask;
			}
			// Generic bits are cleared, then each one present adds its concrete mask. Example: a
			// Registry mask of GenericRightsEnum.Read plus bit 0x1 becomes 0x20019, since that bit
			// already lies inside the read mask. For Printer, read, write and execute all map to
			// 0x20008.
			uint result = AccessMask & ~(uint)(GenericRightsEnum.Read | GenericRightsEnum.Write | GenericRightsEnum.Execute | GenericRightsEnum.All);
			if ((AccessMask & (uint)GenericRightsEnum.Read) != 0)
			{
				result |= read;
			}
			if ((AccessMask & (uint)GenericRightsEnum.Write) != 0)
			{
				result |= write;
			}
			if ((AccessMask & (uint)GenericRightsEnum.Execute) != 0)
			{
				result |= execute;
			}
			if ((AccessMask & (uint)GenericRightsEnum.All) != 0)
			{
				result |= all;
			}
			return result;
		}

		internal unsafe ushort CalculateACESize()
		{
			// Fixed header size per type plus the SID size. Example: an allowed entry with a
			// 12-byte SID gives 20. Types without a case add nothing for the header, and m_pSid
			// must not be null.
			ushort size = 0;
			switch (m_eACEType)
			{
			case ACETypeEnum.AccessAllowedAce:
				size = 8;
				break;
			case ACETypeEnum.AccessDeniedAce:
				size = 8;
				break;
			case ACETypeEnum.AccessAllowedObjectAce:
			case ACETypeEnum.AccessDeniedObjectAce:
			{
				// Object ACEs start at 44 and lose 16 bytes for each GUID they don't carry (an
				// empty one). With neither GUID the fixed part is 12.
				size = 44;
				if (m_ObjectType == Guid.Empty)
				{
					size = (ushort)(44 - sizeof(Guid));
				}
				if (m_InheritedObjectType == Guid.Empty)
				{
					size = (ushort)(size - sizeof(Guid));
				}
				break;
			}
			}
			return (ushort)(m_pSid.Size + size);
		}

		internal unsafe void* AllocateACE()
		{
			switch (m_eACEType)
			{
			case ACETypeEnum.AccessAllowedAce:
			{
				ushort size = CalculateACESize();
				// The buffer is sized by CalculateACESize and that size is written into bytes 2-3,
				// so the 8-byte header and the SID copied at offset 8 fill it exactly.
				_ACCESS_ALLOWED_ACE* ace = (_ACCESS_ALLOWED_ACE*)NativeMethods.API_LocalAlloc(64u, size);
				*((sbyte*)ace + 1) = (sbyte)m_eACEFlags;
				*(ushort*)((byte*)ace + 2) = size;
				*(sbyte*)ace = (sbyte)m_eACEType;
				*(uint*)((byte*)ace + 4) = m_AccessMask;
				CSecurityIdentifier pSid = m_pSid;
				NativeMethods.API_CopySid(pSid.Size, (void*)((byte*)ace + 8), pSid.pSid);
				return ace;
			}
			case ACETypeEnum.AccessDeniedAce:
			{
				ushort size = CalculateACESize();
				_ACCESS_DENIED_ACE* ace = (_ACCESS_DENIED_ACE*)NativeMethods.API_LocalAlloc(64u, size);
				*((sbyte*)ace + 1) = (sbyte)m_eACEFlags;
				*(ushort*)((byte*)ace + 2) = size;
				*(sbyte*)ace = (sbyte)m_eACEType;
				*(uint*)((byte*)ace + 4) = m_AccessMask;
				CSecurityIdentifier pSid = m_pSid;
				NativeMethods.API_CopySid(pSid.Size, (void*)((byte*)ace + 8), pSid.pSid);
				return ace;
			}
			// Object entries can be parsed and sized but not built. Audit and alarm types fall
			// through to the final throw, as does any value without a case.
			case ACETypeEnum.AccessAllowedObjectAce:
				throw new Exception("CAccessControlEntry::AllocateACE::AccessAllowedObjectAce Not Yet Implemented.");
			case ACETypeEnum.AccessDeniedObjectAce:
				throw new Exception("CAccessControlEntry::AllocateACE::AccessDeniedObjectAce Not Yet Implemented.");
			case ACETypeEnum.SystemAuditAce:
			case ACETypeEnum.SystemAlarmAce:
				break;
			}
			throw new Exception("CAccessControlEntry::AllocateACE: No Ace Type Specified.");
		}

		internal unsafe void FreeACE()
		{
			NativeMethods.API_LocalFree(m_pACE);
			m_pACE = null;
		}

		/// <summary>
		/// Frees the native entry buffer only on explicit disposal.
		/// </summary>
		protected virtual unsafe void Dispose(bool disposing)
		{
			if (disposing)
			{
				NativeMethods.API_LocalFree(m_pACE);
				m_pACE = null;
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
