using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace SolneLio.Common.CoreServices {
  
  // Represents a windows service
  public partial class CService {
    
    public class RecoveryAction
    {
       public ServiceRecoveryActionEnum Action;
       public uint DelayMilliseconds;

       public RecoveryAction(ServiceRecoveryActionEnum Action, uint DelayMilliseconds)
       {
          this.Action = Action;
          this.DelayMilliseconds = DelayMilliseconds;
       }


       public RecoveryAction()
       {

       }
    }
    
    
    #region private members
    protected string m_szDomainName;
    protected string m_szComputerName;
    protected string m_szServiceName;
    protected string m_szDisplayName;
    protected ServiceTypeEnum m_eServiceType;
    protected ServiceStateEnum m_eCurrentState;
    protected ServiceAcceptEnum m_eControlsAccepted;
    protected uint m_iWin32ExitCode;
    protected uint m_iServiceSpecificExitCode;
    protected uint m_iCheckpoint;
    protected uint m_iWaitHint;
    protected ServiceErrorControlEnum m_eErrorControl;
    protected ServiceStartTypeEnum m_eStartType;
    protected uint m_iTagId;
    protected string m_szBinaryPathName;
    protected string m_szLoadOrderGroup;
    protected string m_szServiceStartName;
    protected string m_szPassword;
    protected string m_szDependencies;
    protected string m_szDescription;
    protected CSecurityDescriptor m_pSecurityDescriptor;

    protected uint m_uiRecoveryResetPeriod = 0;
    protected string m_szRecoveryRebootMessage;
    protected string m_szRecoveryCommand;
    protected RecoveryActionList m_lstRecoveryActions;
    #endregion

    #region private members
    private bool m_bExtendedPresent;
    private bool m_bDisplayNameChanged;
    private bool m_bErrorControlChanged;
    private bool m_bStartTypeChanged;
    private bool m_bTagIdChanged;
    private bool m_bBinaryPathNameChanged;
    private bool m_bLoadOrderGroupChanged;
    private bool m_bDependenciesChanged;
    private bool m_bDescriptionChanged;
    private bool m_bServiceTypeChanged;
    private bool m_bFetchAsync;
    #endregion


    #region construction

    /// <summary>
    /// Queries the service immediately, so the constructor fails if the service cannot be read.
    /// </summary>
    public CService(string DomainName, string ComputerName, string ServiceName) {
      m_szDomainName = DomainName;
      m_szComputerName = ComputerName;
      m_szServiceName = ServiceName;
      
      Refresh();  //  populate internal with current information
    }

    /// <summary>
    /// The domain is resolved here, before Refresh runs.
    /// </summary>
    public CService(string ComputerName, string ServiceName) {
      // get DomainName from ComputerName:
      m_szDomainName = CComputer.GetDomainNameForComputer(ComputerName);
      m_szComputerName = ComputerName;
      m_szServiceName = ServiceName;

      Refresh();  //  populate internal with current information
    }

    /// <summary>
    /// Leaves every field unset. Fill or the setters must populate the object before use.
    /// </summary>
    public CService() {
    }

    #endregion


    #region properties

    /// <summary>
    /// An empty domain is looked up from ComputerName on first read and cached. It stays empty when
    /// no computer name is set.
    /// </summary>
    public string DomainName {
      get {
        if (null == m_szDomainName || 0 == m_szDomainName.Length) {
          if (null != m_szComputerName && "" != m_szComputerName) {
            m_szDomainName = new CComputer(m_szComputerName).DomainName;
          }
        }
        return m_szDomainName;
      }
      set {
        m_szDomainName = value;
      }
    }

    public string ComputerName {
      get {
        return m_szComputerName;
      }
      set {
        m_szComputerName = value;
      }
    }

    public string ServiceName {
      get {
        return m_szServiceName;
      }
      set {
        m_szServiceName = value;
      }
    }

    public string DisplayName {
      get {
        return m_szDisplayName;
      }
      set {
        // The change flag is raised only when the new name differs, compared with case
        // sensitivity.
        if (0 != String.Compare(m_szDisplayName, value)) {
          m_szDisplayName = value;
          m_bDisplayNameChanged = true;
        }
      }
    }

    public ServiceTypeEnum ServiceType {
      get {
        return m_eServiceType;
      }
      set {
        if (m_eServiceType != value) {
          m_eServiceType = value;
          m_bServiceTypeChanged = true;
        }
      }
    }


    public ServiceStateEnum CurrentState {
      get {
        return m_eCurrentState;
      }
      set {
        m_eCurrentState = value;
      }
    }


    public ServiceAcceptEnum ControlsAccepted {
      get {
        return m_eControlsAccepted;
      }
      set {
        m_eControlsAccepted = value;
      }
    }

    public uint Win32ExitCode {
      get {
        return m_iWin32ExitCode;
      }
      set {
        m_iWin32ExitCode = value;
      }
    }

    public uint ServiceSpecificExitCode {
      get {
        return m_iServiceSpecificExitCode;
      }
      set {
        m_iServiceSpecificExitCode = value;
      }
    }

    public uint Checkpoint {
      get {
        return m_iCheckpoint;
      }
      set {
        m_iCheckpoint = value;
      }
    }

    public uint WaitHint {
      get {
        return m_iWaitHint;
      }
      set {
        m_iWaitHint = value;
      }
    }

    /// <summary>
    /// This getter and the ones after it call Refresh on first use. That query also clears every
    /// pending change flag.
    /// </summary>
    public ServiceErrorControlEnum ErrorControl {
      get {
        if (!m_bExtendedPresent) {
          Refresh();

        }
        return m_eErrorControl;
      }
      set {
        m_eErrorControl = value;
        m_bErrorControlChanged = true;
      }
    }

    public ServiceStartTypeEnum StartType {
      get {
        if (!m_bExtendedPresent) {
          Refresh();
        }
        return m_eStartType;
      }
      set {
        m_eStartType = value;
        m_bStartTypeChanged = true;
      }
    }

    public uint TagId {
      get {
        if (!m_bExtendedPresent) {
          Refresh();
        }
        return m_iTagId;
      }
      set {
        m_iTagId = value;
      }
    }

    public string BinaryPathName {
      get {
        if (!m_bExtendedPresent) {
          Refresh();
        }
        return m_szBinaryPathName;
      }
      set {
        m_szBinaryPathName = value;
        m_bBinaryPathNameChanged = true;
      }
    }

    public string LoadOrderGroup {
      get {
        if (!m_bExtendedPresent) {
          Refresh();
        }
        return m_szLoadOrderGroup;
      }
      set {
        m_szLoadOrderGroup = value;
        m_bLoadOrderGroupChanged = true;
      }
    }

    // Readonly
    public string ServiceStartName {
      get {
        if (!m_bExtendedPresent) {
          Refresh();
        }
        return m_szServiceStartName;
      }
    }

    public string Dependencies {
      get {
        if (!m_bExtendedPresent) {
          Refresh();
        }
        return m_szDependencies;
      }
      set {
        m_szDependencies = value;
        m_bDependenciesChanged = true;
      }
    }

    public string Description {
      get {
        if (!m_bExtendedPresent) {
          Refresh();
        }
        return m_szDescription;
      }
      set {
        m_szDescription = value;
        m_bDescriptionChanged = true;
      }
    }

    /// <summary>
    /// The descriptor is fetched once and cached. On failure the cache is reset to null so the next
    /// read tries again.
    /// </summary>
    public CSecurityDescriptor SecurityDescriptor
    {
      get {
        try {
          if (null == m_pSecurityDescriptor) {
            GetSecurityDescriptor();
          }
        }
        catch (Exception ex) {
          m_pSecurityDescriptor = null;
          throw ex;
        }
        return m_pSecurityDescriptor;
      }
      set {
        m_pSecurityDescriptor = value;
      }
    }


    public bool OwnProcess {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        // True when every bit of the tested flag is present in the service type. Other bits may
        // also be set.
        return ((m_eServiceType | ServiceTypeEnum.Win32OwnProcess) == m_eServiceType);
      }
    }

    public bool ShareProcess {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return ((m_eServiceType | ServiceTypeEnum.Win32ShareProcess) == m_eServiceType);
      }
    }

    public bool DeviceDriver {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return ((m_eServiceType | ServiceTypeEnum.KernelDriver) == m_eServiceType);
      }
    }

    public bool FileSystemDriver {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return ((m_eServiceType | ServiceTypeEnum.FileSystemDriver) == m_eServiceType);
      }
    }

    public bool InteractsWithDesktop {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return ((m_eServiceType | ServiceTypeEnum.InteractiveProcess) == m_eServiceType);
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set {
        // 256 is the InteractiveProcess bit. The flag is set only when it was clear, so repeated
        // sets mark no change.
        if (value) {
          uint iFlag = Win32API.SERVICE_INTERACTIVE_PROCESS;
          if (0 == (m_eServiceType & (ServiceTypeEnum)iFlag)) {
            m_eServiceType = (ServiceTypeEnum)((uint)m_eServiceType | iFlag);
            m_bServiceTypeChanged = true;
          }
        }
        else {
          if ((m_eServiceType | ServiceTypeEnum.InteractiveProcess) == m_eServiceType) {
            // Subtracting 256 clears only that bit, because the check above guarantees the bit is
            // set.
            m_eServiceType = (ServiceTypeEnum)((uint)m_eServiceType - Win32API.SERVICE_INTERACTIVE_PROCESS);
            m_bServiceTypeChanged = true;
          }
        }
      }
    }

    public bool Stopped {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return (m_eCurrentState == ServiceStateEnum.Stopped);
      }
    }

    public bool StartPending {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return (m_eCurrentState == ServiceStateEnum.StartPending);
      }
    }

    public bool StopPending {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return (m_eCurrentState == ServiceStateEnum.StopPending);
      }
    }

    public bool Running {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return (m_eCurrentState == ServiceStateEnum.Running);
      }
    }

    public bool ContinuePending {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return (m_eCurrentState == ServiceStateEnum.ContinuePending);
      }
    }

    public bool PausePending {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return (m_eCurrentState == ServiceStateEnum.PausePending);
      }
    }

    public bool Paused {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return (m_eCurrentState == ServiceStateEnum.Paused);
      }
    }

    /// <summary>
    /// True when all bits of the named control are set in the accepted-controls mask.
    /// </summary>
    public bool AcceptStop {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return ((m_eControlsAccepted | ServiceAcceptEnum.Stop) == m_eControlsAccepted);
      }
    }

    public bool AcceptPauseContinue {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return ((m_eControlsAccepted | ServiceAcceptEnum.PauseContinue) == m_eControlsAccepted);
      }
    }

    public bool AcceptShutdown {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return ((m_eControlsAccepted | ServiceAcceptEnum.Shutdown) == m_eControlsAccepted);
      }
    }

    public bool AcceptParamChange {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return ((m_eControlsAccepted | ServiceAcceptEnum.ParamChange) == m_eControlsAccepted);
      }
    }

    public bool AcceptNetBindChange {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return ((m_eControlsAccepted | ServiceAcceptEnum.NetBindChange) == m_eControlsAccepted);
      }
    }

    public bool FetchAsync {
      [return: MarshalAs(UnmanagedType.U1)]
      get {
        return m_bFetchAsync;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set {
        m_bFetchAsync = value;
      }
    }

    public uint RecoveryResetPeriod
    {
       get
       {
          return m_uiRecoveryResetPeriod;
       }
       set
       {
          m_uiRecoveryResetPeriod = value;
       }
    }

    public string RecoveryRebootMessage
    {
       get
       {
          return m_szRecoveryRebootMessage;
       }
       set
       {
          m_szRecoveryRebootMessage = value;
       }
    }

    public string RecoveryCommand
    {
       get
       {
          return m_szRecoveryCommand;
       }
       set
       {
          m_szRecoveryCommand = value;
       }
    }

    public RecoveryActionList RecoveryActions
    {
       get
       {
          return m_lstRecoveryActions;
       }
    }

    #endregion


    #region Methods

    /// <summary>
    /// Replaces every cached value with current data and clears all change flags, so any edits not
    /// yet written are discarded. Recovery actions start as a new empty list before GetServiceInfo
    /// runs.
    /// </summary>
    public void Refresh() {
      m_lstRecoveryActions = new RecoveryActionList();

      GetServiceInfo();

      // Once set, the lazy getters below stop calling Refresh. They re-query only after this flag
      // is cleared again.
      m_bExtendedPresent = true;
      m_bDisplayNameChanged = false;
      m_bErrorControlChanged = false;
      m_bStartTypeChanged = false;
      m_bTagIdChanged = false;
      m_bBinaryPathNameChanged = false;
      m_bLoadOrderGroupChanged = false;
      m_bDependenciesChanged = false;
      m_bDescriptionChanged = false;
      m_bServiceTypeChanged = false;

      //  Password is write-only, so it should be empty
      m_szPassword = "";
    }

    /// <summary>
    /// Dependencies hold service names separated by spaces. Empty tokens from repeated spaces are
    /// skipped, and a name that appears twice is added once. An empty string gives an empty list.
    /// </summary>
    public CServiceSortedList GetMyDependentServices() {
      CServiceSortedList pServiceList = new CServiceSortedList();

      //  Only process dependencies if there are some
      if (0 != m_szDependencies.Length) {
        //  Split the dependencies list by ' '
        string[] pDependencies = m_szDependencies.Split(' ');

        //  Cycle thru the list of dependencies
        for (int iCount = 0; iCount < pDependencies.Length; iCount++) {
          //  We might end up with empty string since an extra space might be added
          if (0 != pDependencies[iCount].Length) {
            //  Get a CService instance for the requested service
            CService pMyService = new CService(m_szDomainName, m_szComputerName, pDependencies[iCount]);

            //  Make sure this service is not already on the list, can't add the same item twice			
            if (true != pServiceList.ContainsKey(pMyService.m_szServiceName)) {
              //  Add the service to the list
              pServiceList.Add(pMyService.ServiceName, pMyService);
            }
          }
        }
      }

      return pServiceList;
    }

    public void Start() {
      Start(null);
    }

    /// <summary>
    /// Starts the service with the given arguments (null for none), waits until it runs and then
    /// reads its status. A service that does not reach Running in 30 seconds, the time the
    /// service manager itself allows, gives error 1053.
    /// </summary>
    public unsafe void Start(string[] Arguments) {
      //  Open the service control manager
      SC_HANDLE__* sc_objSCM = CServiceControlManager.Open(this.m_szComputerName, ServiceControlManagerAccessEnum.Connect);

      //  Get a handle on the service, we need the rights to start it and to follow its state
      SC_HANDLE__* lpHandle = NativeMethods.API_OpenService(sc_objSCM, m_szServiceName, (uint)(ServiceAccessEnum.Start | ServiceAccessEnum.QueryStatus | ServiceAccessEnum.Interrogate));
      if (null == lpHandle) {
        Win32Exception e = new Win32Exception(Marshal.GetLastWin32Error());
        NativeMethods.API_CloseServiceHandle(sc_objSCM);
        throw e;
      }

      //  The arguments go to the service as an array of wide strings
      int iArgs = (null == Arguments) ? 0 : Arguments.Length;
      char** pArgs = stackalloc char*[iArgs];
      for (int iCount = 0; iCount < iArgs; iCount++) {
        pArgs[iCount] = CUtility.AllocAPIString(Arguments[iCount]);
      }

      try {
        if (!NativeMethods.API_StartService(lpHandle, (uint)iArgs, (0 == iArgs) ? null : pArgs)) {
          throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        _SERVICE_STATUS serviceStatus;
        WaitForServiceToReachState(lpHandle, ServiceStateEnum.Running, &serviceStatus, 30000);
        LoadServiceStatus(&serviceStatus);
      }
      finally {
        for (int iCount = 0; iCount < iArgs; iCount++) {
          CUtility.FreeAPIString(pArgs[iCount]);
        }

        //  Close all the open service handles
        NativeMethods.API_CloseServiceHandle(lpHandle);
        NativeMethods.API_CloseServiceHandle(sc_objSCM);
      }
    }

    public unsafe void SetStartupAccount(string UserName, string Password) {
      //  Open the service control manager
      SC_HANDLE__* sc_objSCM = null;
      
      try {
        sc_objSCM = CServiceControlManager.Open(this.m_szComputerName, ServiceControlManagerAccessEnum.AllAccess);
      }
      catch (Exception ex) {
        throw ex;
      }

      //  Get a handle on the service, we need SERVICE_CHANGE_CONFIG rights to change the account
      SC_HANDLE__* lpHandle = NativeMethods.API_OpenService(sc_objSCM, m_szServiceName, (uint)ServiceAccessEnum.ChangeConfig);
      if (null == lpHandle) {
        Win32Exception e = new Win32Exception(Marshal.GetLastWin32Error());
        NativeMethods.API_CloseServiceHandle(sc_objSCM);
        throw e;
      }

      //  Lock the database, we don't want to allow any changes to the service control manager while we
      //  are making our updates.
      void* pLock = NativeMethods.API_LockServiceDatabase(sc_objSCM);
      if (null == pLock) {
        Win32Exception e = new Win32Exception(Marshal.GetLastWin32Error());
        NativeMethods.API_CloseServiceHandle(lpHandle);
        NativeMethods.API_CloseServiceHandle(sc_objSCM);
        throw e;
      }

      //  Configure the service to our liking.  Some things will say NULL (meaning retain current value)
      //  fields that are only interested in userName and password
      uint serviceType = m_bServiceTypeChanged ? (uint)m_eServiceType : 0xFFFFFFFF;

      // Every uint.MaxValue or null argument keeps the stored value. Only the service type (when
      // changed), the account name and the password are written.
      if (!NativeMethods.API_ChangeServiceConfig(lpHandle, serviceType, uint.MaxValue, uint.MaxValue, null, null, null, null, UserName, Password, null)) {
        Win32Exception e = new Win32Exception(Marshal.GetLastWin32Error());
        // Cleanup runs in reverse order of acquisition: unlock the database, then close the
        // service handle, then close the manager handle.
        NativeMethods.API_UnlockServiceDatabase(pLock);
        NativeMethods.API_CloseServiceHandle(lpHandle);
        NativeMethods.API_CloseServiceHandle(sc_objSCM);
        throw e;
      }

      //  We are done with the database so unlock it so other services can access it
      NativeMethods.API_UnlockServiceDatabase(pLock);

      //  Close all the open service handles
      NativeMethods.API_CloseServiceHandle(lpHandle);
      NativeMethods.API_CloseServiceHandle(sc_objSCM);
    }

    public unsafe void SetStartupType(ServiceStartTypeEnum startupType) {
      //  Open the service control manager
      SC_HANDLE__* sc_objSCM = null;

      try {
        sc_objSCM = CServiceControlManager.Open(this.m_szComputerName, ServiceControlManagerAccessEnum.AllAccess);
      }
      catch (Exception objException) {
        throw objException;
      }

      //  Get a handle on the service, we need SERVICE_CHANGE_CONFIG rights
      //  to be able to set the start type
      SC_HANDLE__* lpHandle = NativeMethods.API_OpenService(sc_objSCM, m_szServiceName, (uint)ServiceAccessEnum.ChangeConfig);
      if (null == lpHandle) {
        Win32Exception e = new Win32Exception(Marshal.GetLastWin32Error());
        NativeMethods.API_CloseServiceHandle(sc_objSCM);
        throw e;
      }

      //  Lock the database, we don't want to allow any changes to the service control manager while we
      //  are making our updates.
      void* pLock = NativeMethods.API_LockServiceDatabase(sc_objSCM);
      if (null == pLock) {
        Win32Exception e = new Win32Exception(Marshal.GetLastWin32Error());
        NativeMethods.API_CloseServiceHandle(lpHandle);
        NativeMethods.API_CloseServiceHandle(sc_objSCM);
        throw e;
      }

      //  Configure the service to our liking.  Some things will say NULL (meaning retain current value)
      //  only the start type is changed
      if (!NativeMethods.API_ChangeServiceConfig(lpHandle, uint.MaxValue, (uint)startupType, uint.MaxValue, null, null, null, null, null, null, null)) {
        Win32Exception e = new Win32Exception(Marshal.GetLastWin32Error());
        NativeMethods.API_UnlockServiceDatabase(pLock);
        NativeMethods.API_CloseServiceHandle(lpHandle);
        NativeMethods.API_CloseServiceHandle(sc_objSCM);
        throw e;
      }

      //  We are done with the database so unlock it so other services can access it
      NativeMethods.API_UnlockServiceDatabase(pLock);

      //  Close all the open service handles
      NativeMethods.API_CloseServiceHandle(lpHandle);
      NativeMethods.API_CloseServiceHandle(sc_objSCM);
    }


    public unsafe void Remove() {
      SC_HANDLE__* sc_objSCM = null;

      //  The ComputerName must have a prefix of "\\"
      string szComputerName = m_szComputerName;
      // A name that already starts with two backslashes is kept as it is, so "\\HOST" and "HOST"
      // both open the same manager.
      if (false == szComputerName.StartsWith("\\\\")) {
        szComputerName = String.Concat("\\\\", szComputerName);
      }

      // Open the service control manager
      try {
        sc_objSCM = CServiceControlManager.Open(szComputerName, ServiceControlManagerAccessEnum.AllAccess);
      }
      catch (Exception objException) {
        throw objException;
      }

      //  Get a handle on the service
      SC_HANDLE__* lpHandle = NativeMethods.API_OpenService(sc_objSCM, m_szServiceName, Win32API.DELETE);
      if (null == lpHandle) {
        Win32Exception e = new Win32Exception(Marshal.GetLastWin32Error());
        NativeMethods.API_CloseServiceHandle(sc_objSCM);
        throw e;
      }

      //  Lock the database, we don't want to allow any changes to the service control manager while we
      //  are removing an entry.
      void* pLock = NativeMethods.API_LockServiceDatabase(sc_objSCM);
      if (null == pLock) {
        Win32Exception e = new Win32Exception(Marshal.GetLastWin32Error());
        NativeMethods.API_CloseServiceHandle(lpHandle);
        NativeMethods.API_CloseServiceHandle(sc_objSCM);
        throw e;
      }

      //  Delete the service
      if (0 == NativeMethods.API_DeleteService(lpHandle)) {
        Win32Exception e = new Win32Exception(Marshal.GetLastWin32Error());
        NativeMethods.API_UnlockServiceDatabase(pLock);
        NativeMethods.API_CloseServiceHandle(lpHandle);
        NativeMethods.API_CloseServiceHandle(sc_objSCM);
        throw e;
      }

      //  We are done with the database so unlock it so other services can access it
      NativeMethods.API_UnlockServiceDatabase(pLock);

      //  Close all the open service handles
      NativeMethods.API_CloseServiceHandle(lpHandle);
      NativeMethods.API_CloseServiceHandle(sc_objSCM);

    }

    #endregion


    #region internal methods

    /// <summary>
    /// Reads the configuration, the status, the description and the recovery actions of the
    /// service. The dependencies arrive as names each ending in a null and are kept separated by
    /// spaces, the form GetMyDependentServices splits. Records are read at their 32-bit offsets.
    /// </summary>
    internal unsafe void GetServiceInfo() {
      //  Open the service control manager
      SC_HANDLE__* sc_objSCM = CServiceControlManager.Open(this.m_szComputerName, ServiceControlManagerAccessEnum.Connect);

      //  Get a handle on the service, reading needs only the query rights
      SC_HANDLE__* lpHandle = NativeMethods.API_OpenService(sc_objSCM, m_szServiceName, (uint)(ServiceAccessEnum.QueryConfig | ServiceAccessEnum.QueryStatus));
      if (null == lpHandle) {
        Win32Exception e = new Win32Exception(Marshal.GetLastWin32Error());
        NativeMethods.API_CloseServiceHandle(sc_objSCM);
        throw e;
      }

      byte* pBuffer = null;
      try {
        //  QUERY_SERVICE_CONFIG: ask for the size first, its strings follow it in the same buffer
        uint cbNeeded = 0;
        NativeMethods.API_QueryServiceConfig(lpHandle, null, 0, &cbNeeded);
        pBuffer = (byte*)NativeMethods.API_LocalAlloc(0x40u, cbNeeded);
        if (!NativeMethods.API_QueryServiceConfig(lpHandle, (_QUERY_SERVICE_CONFIGW*)pBuffer, cbNeeded, &cbNeeded)) {
          throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        this.m_eServiceType = (ServiceTypeEnum)(*(uint*)(pBuffer + 0));
        this.m_eStartType = (ServiceStartTypeEnum)(*(uint*)(pBuffer + 4));
        this.m_eErrorControl = (ServiceErrorControlEnum)(*(uint*)(pBuffer + 8));
        this.m_szBinaryPathName = Marshal.PtrToStringUni((IntPtr)(*(int*)(pBuffer + 12)));
        this.m_szLoadOrderGroup = Marshal.PtrToStringUni((IntPtr)(*(int*)(pBuffer + 16)));
        this.m_iTagId = *(uint*)(pBuffer + 20);
        this.m_szServiceStartName = Marshal.PtrToStringUni((IntPtr)(*(int*)(pBuffer + 28)));
        this.m_szDisplayName = Marshal.PtrToStringUni((IntPtr)(*(int*)(pBuffer + 32)));

        //  "a\0b\0\0" becomes "a b"
        this.m_szDependencies = "";
        char* pDependency = (char*)(*(int*)(pBuffer + 24));
        while (null != pDependency && 0 != *pDependency) {
          string szDependency = new string(pDependency);
          this.m_szDependencies = (0 == this.m_szDependencies.Length) ? szDependency : String.Concat(this.m_szDependencies, " ", szDependency);
          pDependency += szDependency.Length + 1;
        }
        NativeMethods.API_LocalFree(pBuffer);
        pBuffer = null;

        //  The current status
        _SERVICE_STATUS serviceStatus;
        if (!NativeMethods.API_QueryServiceStatus(lpHandle, &serviceStatus)) {
          throw new Win32Exception(Marshal.GetLastWin32Error());
        }
        LoadServiceStatus(&serviceStatus);

        //  SERVICE_DESCRIPTION: one string pointer
        pBuffer = QueryServiceConfig2(lpHandle, 1);
        this.m_szDescription = Marshal.PtrToStringUni((IntPtr)(*(int*)pBuffer));
        NativeMethods.API_LocalFree(pBuffer);
        pBuffer = null;

        //  SERVICE_FAILURE_ACTIONS: reset period 0, reboot message 4, command 8, action count 12
        //  and a pointer at 16 to the actions, 8 bytes each (type, delay)
        pBuffer = QueryServiceConfig2(lpHandle, 2);
        this.m_uiRecoveryResetPeriod = *(uint*)(pBuffer + 0);
        this.m_szRecoveryRebootMessage = Marshal.PtrToStringUni((IntPtr)(*(int*)(pBuffer + 4)));
        this.m_szRecoveryCommand = Marshal.PtrToStringUni((IntPtr)(*(int*)(pBuffer + 8)));
        uint iActions = *(uint*)(pBuffer + 12);
        byte* pActions = (byte*)(*(int*)(pBuffer + 16));
        for (uint iCount = 0; iCount < iActions; iCount++) {
          this.m_lstRecoveryActions.Add(new RecoveryAction((ServiceRecoveryActionEnum)(*(uint*)(pActions + 8 * iCount)), *(uint*)(pActions + 8 * iCount + 4)));
        }
      }
      finally {
        if (null != pBuffer) {
          NativeMethods.API_LocalFree(pBuffer);
        }

        //  Close all the open service handles
        NativeMethods.API_CloseServiceHandle(lpHandle);
        NativeMethods.API_CloseServiceHandle(sc_objSCM);
      }
    }

    /// <summary>
    /// Returns the QueryServiceConfig2 record of the given level in a LocalAlloc block that the
    /// caller frees.
    /// </summary>
    private static unsafe byte* QueryServiceConfig2(SC_HANDLE__* hService, uint InfoLevel) {
      uint cbNeeded = 0;
      NativeMethods.API_QueryServiceConfig2(hService, InfoLevel, null, 0, &cbNeeded);
      byte* pBuffer = (byte*)NativeMethods.API_LocalAlloc(0x40u, cbNeeded);
      if (!NativeMethods.API_QueryServiceConfig2(hService, InfoLevel, pBuffer, cbNeeded, &cbNeeded)) {
        Win32Exception e = new Win32Exception(Marshal.GetLastWin32Error());
        NativeMethods.API_LocalFree(pBuffer);
        throw e;
      }
      return pBuffer;
    }

    /// <summary>
    /// Reads one entry of an array of 36-byte records. Each record is a service-name pointer at
    /// offset 0, a display-name pointer at 4, and a 28-byte SERVICE_STATUS starting at 8, so entry
    /// 2 starts at byte 72. The service type at record offset 8 is not copied. Pointers are read as
    /// 32-bit values, so the offsets only fit a 32-bit process.
    /// </summary>
    internal unsafe void Fill(void* pData, int index) {
      IntPtr pEntries = (IntPtr)pData;

      this.m_szServiceName = Marshal.PtrToStringUni((IntPtr)Marshal.ReadInt32(pEntries, 36 * index + 0));

      this.m_szDisplayName = Marshal.PtrToStringUni((IntPtr)Marshal.ReadInt32(pEntries, 36 * index + 4));

      //  Convert the results from an unsigned long to our type
      this.m_eCurrentState = (ServiceStateEnum)Marshal.ReadInt32(pEntries, 36 * index + 12);

      //  Convert the results from an unsigned long to our type
      this.m_eControlsAccepted = (ServiceAcceptEnum)Marshal.ReadInt32(pEntries, 36 * index + 16);

      this.m_iWin32ExitCode = (uint)Marshal.ReadInt32(pEntries, 36 * index + 20);
      this.m_iServiceSpecificExitCode = (uint)Marshal.ReadInt32(pEntries, 36 * index + 24);
      this.m_iCheckpoint = (uint)Marshal.ReadInt32(pEntries, 36 * index + 28);
      this.m_iWaitHint = (uint)Marshal.ReadInt32(pEntries, 36 * index + 32);
    }

    /// <summary>
    /// Offsets follow the SERVICE_STATUS layout: type 0 (not copied), current state 4, controls
    /// accepted 8, Win32 exit code 12, service-specific exit code 16, checkpoint 20, wait hint 24.
    /// </summary>
    internal unsafe void LoadServiceStatus(_SERVICE_STATUS* lpServiceStatus) {
      //  Copy the status values into our members
      this.m_iCheckpoint = *(uint*)((byte*)lpServiceStatus + 20);
      this.m_eControlsAccepted = (ServiceAcceptEnum)(*(uint*)((byte*)lpServiceStatus + 8));
      this.m_eCurrentState = (ServiceStateEnum)(*(uint*)((byte*)lpServiceStatus + 4));
      this.m_iServiceSpecificExitCode = *(uint*)((byte*)lpServiceStatus + 16);
      this.m_iWaitHint = *(uint*)((byte*)lpServiceStatus + 24);
      this.m_iWin32ExitCode = *(uint*)((byte*)lpServiceStatus + 12);
    }

    /// <summary>
    /// Polls until the current state equals DesiredState and returns true. It throws when a query
    /// or control call fails, and throws error 1053 once the deadline passes. Passing uint.MaxValue
    /// for Milliseconds waits with no deadline. ServiceStatus is overwritten on every pass and
    /// holds the last status seen.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe bool WaitForServiceToReachState(SC_HANDLE__* hService, ServiceStateEnum DesiredState, _SERVICE_STATUS* ServiceStatus, uint Milliseconds) {
      //  Work out when we have to give up
      uint uiDeadline = NativeMethods.API_GetTickCount() + Milliseconds;

      bool bSuccess = NativeMethods.API_QueryServiceStatus(hService, ServiceStatus);
      while (bSuccess) {
        //  Stopped and stop pending services are left alone, all others are interrogated
        switch (*(uint*)((byte*)ServiceStatus + 4)) {
          case Win32API.SERVICE_STOPPED: break;     // Service is stopped
          case Win32API.SERVICE_STOP_PENDING: break;     // Service is stopping
          default: bSuccess = NativeMethods.API_ControlService(hService, Win32API.SERVICE_CONTROL_INTERROGATE, ServiceStatus); break;
        }

        if (!bSuccess) {
          throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        //  See if we are done
        if (*(uint*)((byte*)ServiceStatus + 4) == (uint)DesiredState) {
          return true;
        }

        //  Make sure we haven't waited too long.  We can wait indefinitely by passing -1 for milliseconds
        if (Milliseconds != uint.MaxValue && NativeMethods.API_GetTickCount() >= uiDeadline) {
          throw new Exception(CUtility.GetErrorText(1053));  // "Timed out waiting for the service"
        }

        // A wait hint of 0 gives Sleep(0), which only yields, so the loop polls quickly. The
        // 1-second cap keeps a large hint, e.g. 30000, from overshooting the deadline by more than
        // about a second.
        uint uiWaitHint = *(uint*)((byte*)ServiceStatus + 24);

        //  Sleep for the wait hint, but never longer than 1 second
        if (uiWaitHint > 1000) {
          NativeMethods.API_Sleep(1000);
        }
        else {
          NativeMethods.API_Sleep(uiWaitHint);
        }

        bSuccess = NativeMethods.API_QueryServiceStatus(hService, ServiceStatus);
      }
      
      // The loop exits only when API_QueryServiceStatus fails, so the last Win32 error comes from
      // that query.
      throw new Win32Exception(Marshal.GetLastWin32Error());  // "Error getting Service Status"
    }

    /// <summary>
    /// Only the DACL is requested. The path has the form \\computer\service.
    /// </summary>
    internal void GetSecurityDescriptor() {
      m_pSecurityDescriptor = new CSecurityDescriptor();
      m_pSecurityDescriptor.SecurityDescriptorType = SecurityDescriptorTypeEnum.Service;
      m_pSecurityDescriptor.Path = String.Concat("\\\\", this.m_szComputerName, "\\", this.m_szServiceName);
      m_pSecurityDescriptor.Refresh(SecurityInformationEnum.DACL_Information, this.m_szComputerName);
    }
    #endregion


    #region Events
    public event FoundObjectHandler OnFoundObject;
    public event OperationCompleteHandler OnOperationComplete;
    #endregion


    #region Type Definitions
    [DefaultMember("Item")]
    public class CServiceList : System.Collections.Generic.List<CService> {
    }

    [DefaultMember("Item")]
    public class CServiceSortedList : System.Collections.Generic.SortedList<string, CService> {
    }

    [DefaultMember("Item")]
    public class RecoveryActionList : System.Collections.Generic.List<RecoveryAction>
    {
       
    }
    #endregion
  }
}
