namespace SolneLio.Common.CoreServices;

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ServiceProcess;


/// <summary>
/// This class allows the developer to create connections to the service control manager and optain
/// specific information about the system's services.
/// </summary>
/// <remarks>
/// This class is primarily a wrapper class for the Windows API SCM functions and can also independently
/// connect to the SCM but the developer needs to know what they are doing.
/// </remarks>
public unsafe class CServiceControlManager : IDisposable {

	/// <summary>
	/// Invoked when a new object is found during fetching.
	/// </summary>
	public event FoundObjectHandler OnFoundObject;
	/// <summary>
	/// Invoked when an asynchronous operation is complete.  Consumer is not blocked by asynchronous operation.
	/// </summary>
	public event OperationCompleteHandler OnOperationComplete;

	/// <summary>
	/// This is the name of the domain that the instance is operating on.
	/// </summary>
	protected string	m_szDomainName;
	/// <summary>
	/// This is the name of the computer that the instance is operating on.
	/// </summary>
	protected string	m_szComputerName;
	/// <summary>
	/// A Win32 handle of the control manager.
	/// </summary>
	private SC_HANDLE__* m_hSCM; 
	/// <summary>
	/// This is the access rights that are currently in use by the object.
	/// </summary>
	protected ServiceControlManagerAccessEnum m_eCurrentRights; 
	/// <summary>
	/// This determines whether or not the object should opperate in asynchronous mode.
	/// </summary>
	protected bool m_bFetchAsync; 
	/// <summary>
	/// Indicates that the object has been disposed.
	/// </summary>
	protected bool m_bDisposed;

	/// <summary>
	/// Opens the service manager with the named database and specified access.
	/// </summary>
	/// <param name="RequestedAccess">[in]Enumeration controling the access wanted to the database.</param>
	/// <param name="databaseName">[in]Public name of the database.</param>
	/// <exception cref="System.Exception">Cannot access because SCM is already open.</exception>
	public void Open(ServiceControlManagerAccessEnum RequestedAccess, string DatabaseName)
	{
		if (this.m_hSCM != null)
		{ // The handle is already open
			// The requested rights must be a subset of the rights already granted; OR-ing them in
			// leaves the value unchanged only then. For example, holding A|B and asking for A
			// passes without reopening, while asking for A|C throws instead of reopening with
			// wider rights.
			if ((this.m_eCurrentRights | RequestedAccess) != this.m_eCurrentRights)
				throw new Exception("The service control manager is already opened but does not contain the requested access level");
		}
		else
		{
			// A null or empty computer name throws here, so this method never falls back to the
			// local machine; callers must always supply a name.
			if (this.m_szComputerName != null && this.m_szComputerName.Length != 0)
			{
				string szName = this.m_szComputerName;
				// Names are passed to the service manager in UNC form. "SRV01" becomes "\\SRV01",
				// and "\\SRV01" is kept as given.
				if (!szName.StartsWith("\\\\"))
				{
					szName = @"\\" + szName;
				}

				this.m_hSCM = NativeMethods.API_OpenSCManager(szName, DatabaseName, (uint)RequestedAccess);

				// A null handle means the open failed. The Win32 error is read at once so that no
				// later call can overwrite it.
				if (this.m_hSCM == null)
					throw new Win32Exception(Marshal.GetLastWin32Error());

				// Rights are recorded only after a successful open, so a failed open leaves the
				// previous rights in place.
				this.m_eCurrentRights = RequestedAccess;
				this.m_bDisposed = false;
			}
			else
			{
				throw new Exception("No computer name was specified");
			}
		}
	}

	/// <summary>
	/// Opens the specified database with the requested rights.
	/// </summary>
	/// <param name="RequestedAccess">[in]Enumeration controling the access wanted to the database.</param>
	public void Open(ServiceControlManagerAccessEnum RequestedAccess)
	{
		Open(RequestedAccess, "ServicesActive");
	}

	/// <summary>
	/// Opens the ServicesActive database with EnumerateService access rights.
	/// </summary>
	public void Open()
	{
		Open(ServiceControlManagerAccessEnum.EnumerateService, "ServicesActive");
	}

	/// <summary>
	/// Opens a new SCM handle.
	/// </summary>
	/// <param name="pszComputerName">[in]The name of the computer to work on.</param>
	/// <param name="RequestedAccess">[in]The access rights that are requested to the database.</param>
	/// <param name="pszDatabaseName">[in]The name of the database to open.</param>
	/// <returns>A SC_HADNLE if the call succeeds.</returns>
	internal static SC_HANDLE__* Open(string ComputerName, ServiceControlManagerAccessEnum RequestedAccess, string DatabaseName)
	{
		if (ComputerName != null && ComputerName.Length != 0)
		{
			string szName = ComputerName;
			if (!ComputerName.StartsWith("\\\\"))
			{
				szName = @"\\" + ComputerName;
			}

			// The handle is returned to the caller, not stored, so the caller owns it and must
			// close it.
			SC_HANDLE__* ret = NativeMethods.API_OpenSCManager(szName, DatabaseName, (uint)RequestedAccess);

			if (ret == null)
				throw new Win32Exception(Marshal.GetLastWin32Error());

			return ret;
		}
		else
		{
			throw new Exception("No computer name was specified");
		}
	}

	/// <summary>
	/// Opens a new SCM handle.
	/// </summary>
	/// <param name="pszComputerName">[in]The name of the computer to work on.</param>
	/// <param name="RequestedAccess">[in]The access rights that are requested to the database.</param>
	/// <returns>A SC_HADNLE if the call succeeds.</returns>
	internal static SC_HANDLE__* Open(string ComputerName, ServiceControlManagerAccessEnum RequestedAccess)
	{
		return Open(ComputerName, RequestedAccess, "ServicesActive");
	}

	/// <summary>
	/// Creates and opens a service control manager instance.
	/// </summary>
	/// <param name="ComputerName">[in]The name of the computer to be opened.</param>
	/// <param name="RequestedAccess">[in]Access rights requested to the control manager.</param>
	public CServiceControlManager(string ComputerName, ServiceControlManagerAccessEnum RequestedAccess)
	{
		// The domain is resolved before opening, so a lookup failure or a failed Open makes the
		// constructor throw.
		this.m_szDomainName = CComputer.GetDomainNameForComputer(ComputerName);
		this.m_szComputerName = ComputerName;
		// The handle starts null so that Open takes the opening branch rather than the rights
		// check.
		this.m_hSCM = null;
		this.Open(RequestedAccess, "ServicesActive" );
	}
   
	/// <summary>
	/// Creates and opens a service control manager instance.
	/// </summary>
	/// <param name="DomainName">[in]The name of the domain member.</param>
	/// <param name="ComputerName">[in]The name of the computer.</param>
	/// <param name="RequestedAccess">[in]Access rights requested.</param>
	public CServiceControlManager(string DomainName, string ComputerName, ServiceControlManagerAccessEnum RequestedAccess)
	{
		this.m_szDomainName = DomainName;
		this.m_szComputerName = ComputerName;
		this.m_hSCM = null;
		this.Open(RequestedAccess, "ServicesActive" );        
	}

	/// <summary>
	/// Creates and opens a service control manager instance with EnumerateServices rights.
	/// </summary>
	/// <param name="ComputerName">[in]The name of the computer to connect to.</param>
	public CServiceControlManager(string ComputerName)
	{
		this.m_szDomainName = CComputer.GetDomainNameForComputer(ComputerName);
		this.m_szComputerName = ComputerName;
		this.m_hSCM = null;
		this.Open(ServiceControlManagerAccessEnum.EnumerateService, "ServicesActive");
	}

	/// <summary>
	/// Creates and opens a service control manager instance with EnumerateService rights.
	/// </summary>
	/// <param name="DomainName">[in]The name of the domain member.</param>
	/// <param name="ComputerName">[in]The name of the computer.</param>
	public CServiceControlManager(string DomainName, string ComputerName)
	{
		this.m_szDomainName = DomainName;
		this.m_szComputerName = ComputerName;
		this.m_hSCM = null;
		this.Open(ServiceControlManagerAccessEnum.EnumerateService, "ServicesActive");       
	}

	/// <summary>
	/// Creates an instance that is not attached to any computer.
	/// </summary>
	public CServiceControlManager()
	{
	}

	/// <summary>
	/// Internal helper function to close the service manager.
	/// </summary>
	private void hClose()
	{
		//Close the SCM handle
		if (this.m_hSCM != null) 
		{
			NativeMethods.API_CloseServiceHandle(this.m_hSCM);
			// Clearing the handle makes repeated closes harmless and makes IsOpen report false.
			this.m_hSCM = null;
		}
	}
   
	/// <summary>
	/// This is the name of the domain that the instance is operating on.
	/// </summary>
	public string DomainName
	{
		get 
		{
			// The domain is looked up on first read and cached. It stays null or empty when no
			// computer name is set.
			if (this.m_szDomainName == null || this.m_szDomainName.Length == 0)
			{
				//Get the domain name
				if (this.m_szComputerName != null && this.m_szComputerName != "")
				{
					this.m_szDomainName = new CComputer(this.m_szComputerName).DomainName;
				}
			}

			return m_szDomainName;
		}

		set 
		{
			this.m_szDomainName = value;
		}
	}
   
	/// <summary>
	/// The name of the computer currently attached.
	/// </summary>
	/// <returns></returns>
	public string ComputerName
	{
		get  
		{
			return this.m_szComputerName;
		}

		set  
		{
			// Changing the name does not reconnect; it takes effect only on the next Open after
			// Close.
			this.m_szComputerName = value;
		}
	}

	/// <summary>
	/// Determines whether the instance is open or not.
	/// </summary>
	/// <returns>True if open.</returns>
	public bool IsOpen
	{
		get  {
			return (this.m_hSCM == null) ? false : true;
		}
	}

	/// <summary>
	/// Returns the currently opened access rights for this instance.
	/// </summary>
	public ServiceControlManagerAccessEnum CurrentAccessRights
	{
		get  {
			return this.m_eCurrentRights;
		}
	}

	/// <summary>
	/// Indicates whether the object is operating in asynchronous mode.
	/// </summary>
	public bool FetchAsync
	{
		get {
			return this.m_bFetchAsync;
		}

		set {
			this.m_bFetchAsync = value;
		}
	}

	/// <summary>
	/// Raises the <see cref="OnFoundObject"/> event.
	/// </summary>
	/// <param name="foundObject"><see cref="Object"/></param>
	/// <param name="cancel">[out]True if the callee wants to cancel further operation.</param>
	protected void raise_OnFoundObject(Object foundObject, ref bool cancel )
	{
		// The cancel flag is passed by reference so a handler can stop further fetching. With no
		// subscribers it is left unchanged.
		if (OnFoundObject != null)
			OnFoundObject(foundObject, ref cancel);
	}

	/// <summary>
	/// Raises the <see cref="OnOperationComplete"/> event.
	/// </summary>
	protected void raise_OnOperationComplete()
	{
		if (this.OnOperationComplete != null)
			OnOperationComplete();
	}

	/// <summary>
	/// Close the currently opened SCM handle.
	/// </summary>
	public void Close()
	{
		// Close the SCM handle
		if (this.m_hSCM != null)
		{
			NativeMethods.API_CloseServiceHandle(this.m_hSCM);
			m_hSCM=null ;
		}
	}

	/// <summary>
	/// Checks whether the specified rights are granted for the currently opened database.
	/// </summary>
	/// <param name="Right">[in]The specified access rights.</param>
	/// <returns>True if all the specified rights are granted and false if one or more fail.</returns>
	public bool HasAccessRight(ServiceControlManagerAccessEnum Right)
	{
		// The same subset test as Open. Passing no bits always returns true, and before any open
		// only an empty request succeeds.
		return ((this.m_eCurrentRights | Right) == this.m_eCurrentRights) ? true : false;
	}

	/// <summary>
	/// This is null while not open. The instance keeps ownership and releases the handle in Close
	/// or Dispose.
	/// </summary>
	internal SC_HANDLE__* hSCM
	{
		get { return m_hSCM; }
	}

	/// <summary>
	/// Detailed dispose to determine of the dispose or finalize method was invoked.
	/// </summary>
	/// <param name="disposing">[in]True if the invoker dispose.</param>
	protected virtual void Dispose(bool disposing)
	{
		// The handle is released only on the disposing path.
		if (disposing)
		{
			this.hClose();
		}
	}

	/// <summary>
	/// Releases all resources and closes the object.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
