namespace SolneLio.Common.CoreServices
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.DirectoryServices;
	using System.Net;
	using System.Runtime.InteropServices;

	[Serializable()]
	/// <summary>Represents and manages a domain resource</summary>
	/// <remarks>
	/// Class Member of CoreServices
	/// Contains the following information about a single domain resource.
	/// 1) Name
	/// 2) Description
	/// 3) Hardware/OS version/type
	/// Note: This information is limited to a single computer.
	/// </remarks>
	public partial class CComputer
	{

//  Local Variables used as Properties
		protected string m_szComputerName;
		protected string m_szDnsComputerName;
		protected string m_szDomainName;
		protected string m_szDnsDomainName;
		protected string m_szComment;

		protected int m_iPlatformID;
		protected int m_iVersionMajor;
		protected int m_iVersionMinor;
		protected ServerTypeEnum m_eServerType;

		protected bool m_bHidden;
		protected bool m_bStateUnknown;
		protected bool m_bFetchAsync;

		private uint m_uiFillLevel;


		#region The Constructors

		/// <summary>Constructor</summary>
		/// <param name="ComputerName">UNC name of machine. Must be exact or object methods will fail</param>
		/// <param name="SuppressRefresh">If true, no API calls will be made during initialization</param>
		public CComputer(string ComputerName, bool SuppressRefresh)
		{
			// A fill level of 0 means nothing is loaded yet, so the first read of a refreshing
			// property calls Refresh.
			this.m_uiFillLevel = 0;

			// Be sure that whoever sends the UNC, we'll make it uniform - allows simple compares later on
			if (ComputerName.StartsWith(@"\\"))
				ComputerName = ComputerName.Replace(@"\\", "");

			// Replace removes every "\\" in the name, not just the prefix, so "\\\\srv" becomes
			// "srv". A null name throws at StartsWith.
			this.m_szComputerName = ComputerName;

			if (SuppressRefresh == false)
				this.Refresh();
		}

		/// <summary>Constructor</summary>
		/// <param name="ComputerName">UNC name of machine. Must be exact or object methods will fail</param>
		public CComputer(string ComputerName)
		{
			this.m_uiFillLevel = 0;

			// Be sure that whoever sends the UNC, we'll make it uniform - allows simple compares later on
			if (ComputerName.StartsWith(@"\\"))
				ComputerName = ComputerName.Replace(@"\\", "");

			this.m_szComputerName = ComputerName;
			this.Refresh();
		}

		/// <summary>Constructor - will probably be used most often</summary>
		public CComputer()
		{
			this.m_uiFillLevel = 0;
		}

		/// <summary>Constructor from a directory search result</summary>
		/// <param name="searchResult">A computer object found in the directory; it must carry cn</param>
		/// <param name="ServerType">The role the caller found for the computer</param>
		/// <remarks>
		/// No API calls are made, so the fill level stays 0 and the first read of a refreshing
		/// property calls Refresh. Values are read with ToString, since some directory clients hand
		/// every attribute back as a string.
		/// </remarks>
		public CComputer(SearchResult searchResult, ServerTypeEnum ServerType)
		{
			this.m_uiFillLevel = 0;
			this.m_szComputerName = searchResult.Properties["cn"][0].ToString();
			this.m_eServerType = ServerType;

			if (searchResult.Properties.Contains("dnshostname"))
				this.m_szDnsComputerName = searchResult.Properties["dnshostname"][0].ToString();
			if (searchResult.Properties.Contains("description"))
				this.m_szComment = searchResult.Properties["description"][0].ToString();
		}
		#endregion


		#region The Public Properties

		/// <summary>UNC name of the server</summary>
		public string ComputerName
		{
			get { return this.m_szComputerName; }
			set	{this.m_szComputerName = value;}
		}
		/// <summary>If W2K, the DNS name of the machine</summary>
		public string DnsComputerName
		{get{return this.m_szDnsComputerName;}}
		
		/// <summary>Returns the NetBIOS name of the server's primary domain</summary>
		public string DomainName
		{
			get
			{
				if(string.IsNullOrEmpty(this.m_szDomainName))
				{
					// Fetched lazily, and only once a computer name is set. An empty result is
					// fetched again on the next read.
					if(!string.IsNullOrEmpty(this.m_szComputerName))
						this.m_szDomainName = GetDomainName();
				}
				return m_szDomainName;
			}
			set{this.m_szDomainName = value;}
		}

		/// <summary>Returns the DNS name of the server's primary domain</summary>
		public string DnsDomainName
		{
			get
			{
				if(string.IsNullOrEmpty(this.m_szDnsDomainName))
				{
					// Resolves DomainName through DNS and keeps the host name of the entry.
					// Dns.GetHostEntry throws if the lookup fails.
					if(!string.IsNullOrEmpty(this.m_szComputerName))
						this.m_szDnsDomainName = System.Net.Dns.GetHostEntry(this.DomainName).HostName;
				}
				return m_szDnsDomainName;
			}
		}

		/// <summary>The comments on the computer object</summary>
		public string Comment
		{
			// Each getter below calls Refresh only while m_uiFillLevel is under its own threshold:
			// 100 for Comment, 101 for the version and server-type fields, 102 for Hidden. While
			// the level stays under a threshold, every read of that property calls Refresh again.
			get {if(this.m_uiFillLevel < 100) this.Refresh();return this.m_szComment;}
			set {this.m_szComment = value;}
		}

		/// <summary>See docs - probably 300 (NT) if NT</summary>
		public int PlatformID
		{
			get {if(this.m_uiFillLevel < 101) this.Refresh();return this.m_iPlatformID;}
			set {this.m_iPlatformID = value;}
		}

		/// <summary>See docs - probably 5 (NT 5 [win2k])</summary>
		public int VersionMajor
		{
			get {if(this.m_uiFillLevel < 101) this.Refresh();return this.m_iVersionMajor;}
			set {this.m_iVersionMajor = value;}
		}

		/// <summary>See docs - probably 0 (NT 4 [win4]) </summary>
		public int VersionMinor
		{
			get{	if(this.m_uiFillLevel < 101)
					this.Refresh();
				return this.m_iVersionMinor;
			}
			set {this.m_iVersionMinor = value;}
		}

		/// <summary>See docs</summary>
		public ServerTypeEnum ServerType
		{
			get {if(this.m_uiFillLevel < 101) this.Refresh();return this.m_eServerType;}
			set {this.m_eServerType = value;}
		}

		/// <summary>If true, the computer is not visible in any browse lists</summary>
		public bool Hidden
		{
			// Hidden has the highest threshold, so a Refresh that is enough for Comment and the
			// version fields can still leave it unfilled.
			get {if(this.m_uiFillLevel < 102) this.Refresh();return this.m_bHidden;}
			set {this.m_bHidden = value;}
		}

		/// <summary>Not Used</summary>
		public bool StateUnknown
		{
			get {return this.m_bStateUnknown;}
			set {this.m_bStateUnknown = value;}
		}


		/// <summary>True if the computer exposes the NETAPPSVC named pipe</summary>
		public unsafe bool IsNetAppFiler
		{get
		{
			void* hFile = NativeMethods.API_CreateFileA("\\\\" + this.m_szComputerName + @"\PIPE\NETAPPSVC", Win32API.GENERIC_READ | Win32API.GENERIC_WRITE, Win32API.FILE_SHARE_WRITE | Win32API.FILE_SHARE_READ, null, Win32API.OPEN_EXISTING, 0, null);
			// CreateFileA returns INVALID_HANDLE_VALUE (-1) on failure, so any other value means
			// the pipe was opened on the remote machine. Every read makes a new network call and
			// the result is not cached.
			if(hFile != (void*)(-1))
			{
				// The handle is only a probe, so it is closed at once.
				NativeMethods.API_CloseHandle(hFile);
				return true;
			}
			else
				return false;
		}}

		/// <summary>property was used to determine if async method calls should be made - no longer maintained</summary>
		public bool FetchAsync
		{
			get {return this.m_bFetchAsync;}
			set {this.m_bFetchAsync = value;}
		}

		/// <summary>Tells if the object is a registered domain controller (maintains a domain record)</summary>
		public bool IsDC
		{ get {if(this.m_uiFillLevel < 101) this.Refresh();return((this.m_eServerType & ServerTypeEnum.DomainController) == ServerTypeEnum.DomainController || (this.m_eServerType & ServerTypeEnum.DomainBackupController) == ServerTypeEnum.DomainBackupController);}}

		#endregion

		#region Event Handling & Raisers
		public event FoundObjectHandler OnFoundObject;

		/// <summary>Thread-safe mechanism to raise the OnFoundObject event</summary>
		/// <param name="NodeObject">Object which is being returned</param>
		/// <param name="Cancel">A boolean indicating if enumeration should stop</param>
		/// <remarks>
		/// Since this event can be raised more than once, it is important to realize
		/// that the object sent back is not the 'same' object found in these procedures.
		/// For Servers, it returns an object of type CShare
		/// For Shares, it returns an object of type CFile
		/// For Files, it returns an object of type CFile (but it's not the same 'TheNode' as in the methods)
		/// </remarks>
		protected void raise_OnFoundObject(System.Object NodeObject, ref bool Cancel)
		{
			// The delegate is copied first so that a handler removed on another thread between the
			// check and the call cannot cause a null call. Handlers set Cancel to ask for
			// enumeration to stop.
			FoundObjectHandler handler = this.OnFoundObject;
			if (handler != null)
				handler(NodeObject, ref Cancel);

		}


		public event OperationCompleteHandler OnOperationComplete;


		/// <summary>Raise the generic completion event</summary>
		protected void raise_OnOperationComplete()
		{
			OperationCompleteHandler handler = this.OnOperationComplete;
			if (handler != null)
				handler();


		}

		#endregion


		#region The Public Methods
		
		/// <summary>Returns an instance of a representative CShare item</summary>
		/// <param name="ShareName">The NetBIOS name of the target share</param>
		/// <returns>A CShare object filled if enough data is availible</returns>
		public CShare GetShare(string ShareName)
		{
			CShare retVal = new CShare();

            retVal.ComputerName = this.ComputerName;
            retVal.ShareName = ShareName;
            // Refresh runs only after both names are set, because the share is looked up by
            // computer and share name.
            retVal.Refresh();

			return retVal;
		}
		
		/// <summary>Returns information about all users local to this computer</summary>
		/// <returns></returns>
		public CUser.CUserSortedList GetLocalUsers()
		{
			if(this.m_uiFillLevel < 101)
				this.Refresh();

			// This reads ServerType through the property, so unlike IsDC it sees refreshed data.
			// Domain and backup controllers get null instead of a list.
			if(	(this.ServerType & ServerTypeEnum.DomainController) == ServerTypeEnum.DomainController ||
				(this.ServerType & ServerTypeEnum.DomainBackupController) == ServerTypeEnum.DomainBackupController )
				return null;

			return this.GetUsers(2);
		}

		/// <summary>Reads the computer's details from the computer itself</summary>
		/// <remarks>
		/// Asks for level 102, then 101, then 100, and keeps the first level the computer answers
		/// as the fill level. Throws a Win32Exception when no level is answered.
		/// </remarks>
		public unsafe void Refresh()
		{
			byte* pBuffer = null;
			uint uiLevel = 102;
			uint uiResult = NativeMethods.API_NetServerGetInfo(this.m_szComputerName, uiLevel, &pBuffer);

			while (uiResult != 0 && uiLevel > 100)
			{
				uiLevel--;
				uiResult = NativeMethods.API_NetServerGetInfo(this.m_szComputerName, uiLevel, &pBuffer);
			}
			if (uiResult != 0)
				throw new Win32Exception((int)uiResult);

			this.Fill(pBuffer, uiLevel);
			NativeMethods.API_NetApiBufferFree(pBuffer);
		}

		/// <summary>Returns the NetBIOS name of this computer's primary domain</summary>
		public string GetDomainName()
		{
			return GetDomainNameForComputer(this.m_szComputerName);
		}

		/// <summary>Returns the NetBIOS name of a computer's primary domain (or workgroup)</summary>
		/// <param name="ComputerName">The computer to ask</param>
		/// <remarks>Throws a Win32Exception when the computer does not answer.</remarks>
		public static unsafe string GetDomainNameForComputer(string ComputerName)
		{
			byte* pBuffer = null;
			uint uiResult = NativeMethods.API_NetWkstaGetInfo(ComputerName, 100, &pBuffer);
			if (uiResult != 0)
				throw new Win32Exception((int)uiResult);

			// WKSTA_INFO_100: the langroup pointer sits at offset 8 (32-bit layout)
			string szDomainName = Marshal.PtrToStringUni((IntPtr)(*(int*)(pBuffer + 8)));
			NativeMethods.API_NetApiBufferFree(pBuffer);
			return szDomainName;
		}

		/// <summary>Returns the user accounts kept on this computer</summary>
		/// <param name="filter">NetUserEnum account filter (see AccountFilterEnum)</param>
		/// <returns>The accounts keyed by user name</returns>
		/// <remarks>
		/// The accounts of a domain controller are the domain's, so they are typed Domain; all
		/// others are Local. Throws a Win32Exception when the computer cannot be enumerated.
		/// </remarks>
		public unsafe CUser.CUserSortedList GetUsers(uint filter)
		{
			if(this.m_uiFillLevel < 101)
				this.Refresh();

			CUser.CUserSortedList lstUsers = new CUser.CUserSortedList();
			UserTypeEnum eUserType = this.IsDC ? UserTypeEnum.Domain : UserTypeEnum.Local;
			string szDomainName = this.DomainName;
			uint uiResume = 0;
			uint uiResult;

			do
			{
				byte* pBuffer = null;
				uint uiRead = 0;
				uint uiTotal = 0;

				// Level 3 records (USER_INFO_3) are 116 bytes long in the 32-bit layout
				uiResult = NativeMethods.API_NetUserEnum(this.m_szComputerName, 3, filter, &pBuffer, 0xFFFFFFFF, &uiRead, &uiTotal, &uiResume);
				if (uiResult != 0 && uiResult != 234)	// 234 = ERROR_MORE_DATA, more pages follow
					throw new Win32Exception((int)uiResult);

				for (uint i = 0; i < uiRead; i++)
				{
					CUser oUser = new CUser();
					oUser.Fill(pBuffer + i * 116, 3);
					oUser.ComputerName = this.m_szComputerName;
					oUser.DomainName = szDomainName;
					oUser.UserType = eUserType;
					lstUsers.Add(oUser.UserName, oUser);
				}

				if (pBuffer != null)
					NativeMethods.API_NetApiBufferFree(pBuffer);
			} while (uiResult == 234);

			return lstUsers;
		}

		/// <summary>Reads one SERVER_INFO_100, 101 or 102 record and sets the fill level to dwLevel</summary>
		/// <remarks>
		/// Pointers are read as 32-bit values at the offsets of the 32-bit layout: platform 0,
		/// name 4; level 101 adds version 8 and 12, type 16 and comment 20; level 102 adds hidden
		/// at 32.
		/// </remarks>
		internal unsafe void Fill(void* pData, uint dwLevel)
		{
			byte* pRecord = (byte*)pData;

			this.m_iPlatformID = *(int*)(pRecord + 0);
			this.m_szComputerName = Marshal.PtrToStringUni((IntPtr)(*(int*)(pRecord + 4)));
			if (dwLevel >= 101)
			{
				// The high bits of the major version carry flags (MAJOR_VERSION_MASK is 0x0F)
				this.m_iVersionMajor = *(int*)(pRecord + 8) & 0x0F;
				this.m_iVersionMinor = *(int*)(pRecord + 12);
				this.m_eServerType = (ServerTypeEnum)(*(uint*)(pRecord + 16));
				this.m_szComment = Marshal.PtrToStringUni((IntPtr)(*(int*)(pRecord + 20)));
			}
			if (dwLevel >= 102)
				this.m_bHidden = *(int*)(pRecord + 32) != 0;

			this.m_uiFillLevel = dwLevel;
		}


		#endregion

		#region Arrow Style Class Collections

		[Serializable()]
		[System.Reflection.DefaultMember("Item")]
		public class CComputerList : List<CComputer>
		{
			public CComputerList()
			{
			}
		}


		[Serializable()]
		[System.Reflection.DefaultMember("Item")]
		public class CComputerSortedList : SortedList<string,CComputer>
		{
			public CComputerSortedList()
			{
			}
		}


		#endregion





	}
}
