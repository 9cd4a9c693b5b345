/*
 * Holds one Windows user account's settings, filled either from a directory SearchResult through
 * the internal constructor or from a native account record that Refresh fetches and Fill decodes.
 * The public constructor that takes a computer, user name and type calls Refresh at once, so the
 * lookup happens during construction. Fill reads the record at fixed offsets in which every field
 * is four bytes wide, and strings are copied out before the native buffer is freed. The four flag
 * properties are all computed from the single flags field. SID is resolved on first read through
 * CSecurityIdentifier and then cached.
 */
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
	public partial class CUser : System.IDisposable
	{
		private void ReleaseResources()
		{
		}

		/// <summary>
		/// A plain list of users in insertion order, with duplicates allowed.
		/// </summary>
		[Serializable]
		public class CUserList : List<CUser>
		{
		}

		/// <summary>
		/// Keys stay sorted and must be unique; SortedList.Add throws ArgumentException on a
		/// duplicate key.
		/// </summary>
		[Serializable]
		public class CUserSortedList : SortedList<string, CUser>
		{
		}

		/// <summary>
		/// The samaccountname value is read with no Contains check, whereas description and name
		/// are only read when present. The type is always set to Domain.
		/// </summary>
		internal CUser(SearchResult searchResult, string computerName)
		{
			m_szComputerName = computerName;
			m_eUserType = UserTypeEnum.Domain;
			m_szUserName = searchResult.Properties["samaccountname"][0].ToString();
			if (searchResult.Properties.Contains("description"))
			{
				m_szComment = searchResult.Properties["description"][0].ToString();
			}
			if (searchResult.Properties.Contains("name"))
			{
				m_szFullName = searchResult.Properties["name"][0].ToString();
			}
			// Every value of every returned property is visited. For a property with several
			// values, the switch runs once per value and the last value overwrites the earlier
			// ones.
			foreach (string szPropName in searchResult.Properties.PropertyNames)
			{
				foreach (object objValue in searchResult.Properties[szPropName])
				{
					// Lower-casing makes the match independent of how the directory cased the
					// property names. Names not listed in the switch are ignored.
					switch (szPropName.ToLower())
					{
						case "accountexpires":
						{
							// CUtility.TranslateValue must return a boxed DateTime for this cast
							// to succeed; any other type throws InvalidCastException. lastlogon
							// below has the same requirement.
							m_dtAccountExpirationDate = ((DateTime)SolneLio.Common.CoreServices.CUtility.TranslateValue(objValue));
							break;
						}
						case "homedirectory":
						{
							m_szHomeDirectory = ((string)objValue);
							break;
						}
						case "homedrive":
						{
							m_szHomeDriveLetter = ((string)objValue);
							break;
						}
						case "lastlogon":
						{
							m_dtLastLogon = ((DateTime)SolneLio.Common.CoreServices.CUtility.TranslateValue(objValue));
							break;
						}
						case "logoncount":
						{
							// The cast needs a boxed int; any other boxed type throws
							// InvalidCastException.
							m_iNumLogons = ((int)objValue);
							break;
						}
						case "profilepath":
						{
							m_szProfilePath = ((string)objValue);
							break;
						}
						case "scriptpath":
						{
							m_szScriptPath = ((string)objValue);
							break;
						}
						case "userworkstations":
						{
							m_szWorkstations = ((string)objValue);
							break;
						}
						case "useraccountcontrol":
						{
							// The value arrives as a boxed int and is reinterpreted as uint so
							// that all 32 bits are kept. For example, 514 becomes flags 514, with
							// bits 2 and 512 set, so AccountDisabled reports true.
							m_iFlags = ((uint)((int)objValue));
							break;
						}
						case "objectsid":
						{
							// Building the SID here fills the cache, so the SID property never
							// performs a name lookup for users created this way.
							m_pSid = new CSecurityIdentifier((byte[])objValue, m_szComputerName);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// If Refresh throws, the exception leaves the constructor and the caller gets no instance.
		/// </summary>
		public CUser(string computerName, string userName, UserTypeEnum userType)
		{
			m_szComputerName = computerName;
			m_szUserName = userName;
			m_eUserType = userType;
			Refresh();
		}

		/// <summary>
		/// All fields keep their defaults until they are assigned through the properties or filled
		/// by Fill.
		/// </summary>
		public CUser()
		{
		}

		protected string m_szComputerName;

		protected string m_szDomainName;

		protected string m_szUserName;

		protected string m_szFullName;

		protected string m_szComment;

		protected string m_szUserComment;

		protected UserTypeEnum m_eUserType;

		protected bool m_bPasswordExpired;

		protected string m_szHomeDirectory;

		protected string m_szHomeDriveLetter;

		protected string m_szScriptPath;

		protected string m_szProfilePath;

		/// <summary>
		/// Keeps DateTime.MinValue unless the directory path or a level 2 or 3 record supplies it.
		/// </summary>
		protected DateTime m_dtAccountExpirationDate;

		protected DateTime m_dtLastLogon;

		protected int m_iNumLogons;

		protected int m_iBadPasswordCount;

		protected string m_szLogonServer;

		protected uint m_iUnitsPerWeek;

		/// <summary>
		/// Null until a level 2 or 3 record is decoded, and 21 bytes long after that.
		/// </summary>
		protected byte[] m_byLogonHours;

		protected string m_szWorkstations;

		/// <summary>
		/// A bit set read by AccountDisabled, PasswordNoExpire, PasswordNoChange and AccountLocked.
		/// It is replaced wholesale by Flags, by Fill at levels 1 to 3, or by useraccountcontrol.
		/// </summary>
		protected uint m_iFlags;

		protected uint m_iPasswordAge;

		protected uint m_iMaxStorage;

		protected uint m_iCountryCode;

		protected uint m_iCodePage;

		protected uint m_iUserId;

		protected uint m_iPrimaryGroupId;

		/// <summary>
		/// Stays null until the SID getter's lookup or a constructor supplies a value.
		/// </summary>
		protected CSecurityIdentifier m_pSid;

		/// <summary>
		/// The native account records count their times in seconds from this moment.
		/// </summary>
		private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Reads the account from its computer (USER_INFO_3). Throws a Win32Exception when the
		/// account or the computer is not found.
		/// </summary>
		public unsafe void Refresh()
		{
			byte* pBuffer = null;
			// Level 3 is requested, and on success NetUserGetInfo allocates the buffer whose
			// address is written into pBuffer.
			uint uiResult = NativeMethods.API_NetUserGetInfo(m_szComputerName, m_szUserName, 3, &pBuffer);
			if (uiResult != 0)
			{
				throw new Win32Exception((int)uiResult);
			}
			// Fill copies every string and byte array out of the buffer, so the buffer can be
			// released on the next line without leaving the fields pointing into freed memory.
			Fill(pBuffer, 3);
			NativeMethods.API_NetApiBufferFree(pBuffer);
		}

		/// <summary>
		/// dwLevel selects the record layout. Levels 4 to 9 and any level not listed leave every
		/// field unchanged. Levels 0 to 3 share a prefix, each level reading more of it, while
		/// level 10 has its own layout.
		/// </summary>
		internal unsafe void Fill(void* pData, uint dwLevel)
		{
			switch (dwLevel)
			{
				case 0:
				{
					m_szUserName = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 0)));
					break;
				}
				case 1:
				{
					// Offsets 4 and 12 are skipped and never read into any field.
					m_szUserName = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 0)));
					// The signed read is reinterpreted as uint, so all 32 bits pass through
					// unchanged.
					m_iPasswordAge = (uint)(*(int*)((byte*)pData + 8));
					m_szHomeDirectory = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 16)));
					m_szComment = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 20)));
					m_iFlags = (uint)(*(int*)((byte*)pData + 24));
					m_szScriptPath = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 28)));
					break;
				}
				case 2:
				{
					m_szUserName = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 0)));
					m_iPasswordAge = (uint)(*(int*)((byte*)pData + 8));
					m_szHomeDirectory = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 16)));
					m_szComment = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 20)));
					m_iFlags = (uint)(*(int*)((byte*)pData + 24));
					m_szScriptPath = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 28)));
					m_szFullName = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 36)));
					m_szUserComment = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 40)));
					m_szWorkstations = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 48)));
					// The raw 32-bit value is taken as unsigned seconds since 1970-01-01 UTC, so
					// 86,400 becomes 1970-01-02. The expiration date below follows the same rule.
					m_dtLastLogon = UnixEpoch.AddSeconds((uint)(*(int*)((byte*)pData + 52)));
					m_dtAccountExpirationDate = UnixEpoch.AddSeconds((uint)(*(int*)((byte*)pData + 60)));
					m_iMaxStorage = (uint)(*(int*)((byte*)pData + 64));
					m_iUnitsPerWeek = (uint)(*(int*)((byte*)pData + 68));
					// Offset 72 holds a pointer to the 21 logon-hour bytes, and the bytes are copied
					// from where it points. A new array is allocated on each call, so arrays handed
					// out earlier by LogonHours are not overwritten.
					m_byLogonHours = new byte[21];
					Marshal.Copy((IntPtr)(*(int*)((byte*)pData + 72)), m_byLogonHours, 0, 21);
					// These two counts are stored as signed ints, unlike the neighbouring numeric
					// fields.
					m_iBadPasswordCount = *(int*)((byte*)pData + 76);
					m_iNumLogons = *(int*)((byte*)pData + 80);
					m_szLogonServer = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 84)));
					m_iCountryCode = (uint)(*(int*)((byte*)pData + 88));
					m_iCodePage = (uint)(*(int*)((byte*)pData + 92));
					break;
				}
				// Level 3 uses the level 2 offsets. It adds offsets 96 to 112.
				case 3:
				{
					m_szUserName = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 0)));
					m_iPasswordAge = (uint)(*(int*)((byte*)pData + 8));
					m_szHomeDirectory = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 16)));
					m_szComment = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 20)));
					m_iFlags = (uint)(*(int*)((byte*)pData + 24));
					m_szScriptPath = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 28)));
					m_szFullName = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 36)));
					m_szUserComment = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 40)));
					m_szWorkstations = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 48)));
					m_dtLastLogon = UnixEpoch.AddSeconds((uint)(*(int*)((byte*)pData + 52)));
					m_dtAccountExpirationDate = UnixEpoch.AddSeconds((uint)(*(int*)((byte*)pData + 60)));
					m_iMaxStorage = (uint)(*(int*)((byte*)pData + 64));
					m_iUnitsPerWeek = (uint)(*(int*)((byte*)pData + 68));
					m_byLogonHours = new byte[21];
					Marshal.Copy((IntPtr)(*(int*)((byte*)pData + 72)), m_byLogonHours, 0, 21);
					m_iBadPasswordCount = *(int*)((byte*)pData + 76);
					m_iNumLogons = *(int*)((byte*)pData + 80);
					m_szLogonServer = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 84)));
					m_iCountryCode = (uint)(*(int*)((byte*)pData + 88));
					m_iCodePage = (uint)(*(int*)((byte*)pData + 92));
					// The user and primary group ids are the only numeric fields here that level 2
					// does not have.
					m_iUserId = (uint)(*(int*)((byte*)pData + 96));
					m_iPrimaryGroupId = (uint)(*(int*)((byte*)pData + 100));
					m_szProfilePath = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 104)));
					m_szHomeDriveLetter = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 108)));
					// Any nonzero value counts as expired; for example, both 1 and 0xFFFFFFFF give
					// true.
					m_bPasswordExpired = *(int*)((byte*)pData + 112) != 0;
					break;
				}
				case 4:
				{
					break;
				}
				case 5:
				{
					break;
				}
				case 6:
				{
					break;
				}
				case 7:
				{
					break;
				}
				case 8:
				{
					break;
				}
				case 9:
				{
					break;
				}
				case 10:
				{
					// At level 10, offsets 4, 8 and 12 hold the comment, the user comment and the
					// full name, which differs from the positions in levels 1 to 3.
					m_szUserName = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 0)));
					m_szComment = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 4)));
					m_szUserComment = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 8)));
					m_szFullName = Marshal.PtrToStringUni((IntPtr)(*(int*)((byte*)pData + 12)));
					break;
				}
			}
		}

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

		public string UserName
		{
			get
			{
				return m_szUserName;
			}
			set
			{
				m_szUserName = value;
			}
		}

		public string FullName
		{
			get
			{
				return m_szFullName;
			}
			set
			{
				m_szFullName = value;
			}
		}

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

		public string UserComment
		{
			get
			{
				return m_szUserComment;
			}
			set
			{
				m_szUserComment = value;
			}
		}

		public UserTypeEnum UserType
		{
			get
			{
				return m_eUserType;
			}
			set
			{
				m_eUserType = value;
			}
		}

		public bool AccountDisabled
		{
			[return: MarshalAs(UnmanagedType.I1)]
			get
			{
				uint iFlags = m_iFlags;
				// OR-ing a bit changes nothing exactly when that bit is already set, so this tests
				// bit 2. For example, 514 | 2 = 514 gives true, while 512 | 2 = 514, which is not
				// 512, gives false. The uint is widened to long for the comparison.
				return ((iFlags | 2L) == iFlags);
			}
		}

		public bool PasswordNoExpire
		{
			[return: MarshalAs(UnmanagedType.I1)]
			get
			{
				uint iFlags = m_iFlags;
				// The same bit test as in AccountDisabled, applied to the 65536 bit.
				return ((iFlags | 65536L) == iFlags);
			}
		}

		public bool PasswordNoChange
		{
			[return: MarshalAs(UnmanagedType.I1)]
			get
			{
				uint iFlags = m_iFlags;
				// The same bit test, applied to the 64 bit.
				return ((iFlags | 64L) == iFlags);
			}
		}

		public bool AccountLocked
		{
			[return: MarshalAs(UnmanagedType.I1)]
			get
			{
				uint iFlags = m_iFlags;
				// The same bit test, applied to the 16 bit.
				return ((iFlags | 16L) == iFlags);
			}
		}

		public bool PasswordExpired
		{
			[return: MarshalAs(UnmanagedType.I1)]
			get
			{
				// Only a level 3 record or the setter changes this value; it is not derived from
				// the flags.
				return m_bPasswordExpired;
			}
			[param: MarshalAs(UnmanagedType.I1)]
			set
			{
				m_bPasswordExpired = value;
			}
		}

		public string HomeDirectory
		{
			get
			{
				return m_szHomeDirectory;
			}
			set
			{
				m_szHomeDirectory = value;
			}
		}

		public string HomeDriveLetter
		{
			get
			{
				return m_szHomeDriveLetter;
			}
			set
			{
				m_szHomeDriveLetter = value;
			}
		}

		public string ScriptPath
		{
			get
			{
				return m_szScriptPath;
			}
			set
			{
				m_szScriptPath = value;
			}
		}

		public string ProfilePath
		{
			get
			{
				return m_szProfilePath;
			}
			set
			{
				m_szProfilePath = value;
			}
		}

		public DateTime AccountExpirationDate
		{
			get
			{
				return m_dtAccountExpirationDate;
			}
			set
			{
				m_dtAccountExpirationDate = value;
			}
		}

		public DateTime LastLogon
		{
			get
			{
				return m_dtLastLogon;
			}
			set
			{
				m_dtLastLogon = value;
			}
		}

		public int NumLogons
		{
			get
			{
				return m_iNumLogons;
			}
			set
			{
				m_iNumLogons = value;
			}
		}

		public int BadPasswordCount
		{
			get
			{
				return m_iBadPasswordCount;
			}
			set
			{
				m_iBadPasswordCount = value;
			}
		}

		public string LogonServer
		{
			get
			{
				return m_szLogonServer;
			}
			set
			{
				m_szLogonServer = value;
			}
		}

		public uint UnitsPerWeek
		{
			get
			{
				return m_iUnitsPerWeek;
			}
			set
			{
				m_iUnitsPerWeek = value;
			}
		}

		public byte[] LogonHours
		{
			get
			{
				return m_byLogonHours;
			}
			set
			{
				m_byLogonHours = value;
			}
		}

		public string Workstations
		{
			get
			{
				return m_szWorkstations;
			}
			set
			{
				m_szWorkstations = value;
			}
		}

		public uint Flags
		{
			get
			{
				return m_iFlags;
			}
			set
			{
				m_iFlags = value;
			}
		}

		public uint PasswordAge
		{
			get
			{
				return m_iPasswordAge;
			}
			set
			{
				m_iPasswordAge = value;
			}
		}

		public uint MaxStorage
		{
			get
			{
				return m_iMaxStorage;
			}
			set
			{
				m_iMaxStorage = value;
			}
		}

		public uint CountryCode
		{
			get
			{
				return m_iCountryCode;
			}
			set
			{
				m_iCountryCode = value;
			}
		}

		public uint CodePage
		{
			get
			{
				return m_iCodePage;
			}
			set
			{
				m_iCodePage = value;
			}
		}

		public uint UserId
		{
			get
			{
				return m_iUserId;
			}
			set
			{
				m_iUserId = value;
			}
		}

		public uint PrimaryGroupId
		{
			get
			{
				return m_iPrimaryGroupId;
			}
			set
			{
				m_iPrimaryGroupId = value;
			}
		}

		public string AccountDisplayName
		{
			get
			{
				switch (m_eUserType)
				{
				case UserTypeEnum.Local:
					// The computer name is always prefixed with two backslashes. For example,
					// computer "PC" and user "bob" give "\\PC\bob".
					return "\\\\" + m_szComputerName + "\\" + m_szUserName;
				case UserTypeEnum.Domain:
					// The domain part comes from m_szDomainName, which only the DomainName setter
					// assigns, so it is empty unless a caller set it first.
					return m_szDomainName + "\\" + m_szUserName;
				case UserTypeEnum.Unknown:
					return "(Account Unknown)";
				default:
					// Reached for any type value other than Local, Domain and Unknown, and returns
					// the bare user name.
					return m_szUserName;
				}
			}
		}

		public CSecurityIdentifier SID
		{
			get
			{
				// If the lookup returns null, m_pSid stays null, so the next read tries again. For
				// Unknown users the lookup is skipped, and the getter returns whatever a
				// constructor stored.
				if ((m_pSid == null) && (m_eUserType != UserTypeEnum.Unknown))
				{
					m_pSid = CSecurityIdentifier.GetSidFromAccountName(m_szUserName, m_szComputerName);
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
			// SuppressFinalize runs after the managed cleanup, so any finalizer is skipped once
			// the object has been disposed explicitly.
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
