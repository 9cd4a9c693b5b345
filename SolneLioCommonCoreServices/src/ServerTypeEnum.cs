/*
 * Server role bits as announced on the network, combined with | into a filter for listing servers,
 * or tested with & on a listed server's type.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum ServerTypeEnum : uint {
    /// <summary>
    /// NotDefined, zero, is a type with no role bits set.
    /// </summary>
    NotDefined = 0,
     SQLServer = Win32API.SV_TYPE_SQLSERVER,
     /// <summary>
     /// DomainBackupController is the literal 0x00000010 rather than a value taken from Win32API.
     /// </summary>
     DomainBackupController = 0x00000010,
     TimeSource = Win32API.SV_TYPE_TIME_SOURCE,
     AFP = Win32API.SV_TYPE_AFP,
     Novell = Win32API.SV_TYPE_NOVELL,
     DomainMemeber = Win32API.SV_TYPE_DOMAIN_MEMBER,
     PrintQServer = Win32API.SV_TYPE_PRINTQ_SERVER,
     DialinServer = Win32API.SV_TYPE_DIALIN_SERVER,
     XenixServer = Win32API.SV_TYPE_XENIX_SERVER,
     UnixServer = Win32API.SV_TYPE_SERVER_UNIX,
     NT = Win32API.SV_TYPE_NT,
     WFW = Win32API.SV_TYPE_WFW,
     MFPN = Win32API.SV_TYPE_SERVER_MFPN,
     ServerNT = Win32API.SV_TYPE_SERVER_NT,
     PotentialBrowser = Win32API.SV_TYPE_POTENTIAL_BROWSER,
     BackupBrowser = Win32API.SV_TYPE_BACKUP_BROWSER,
     MasterBrowser = Win32API.SV_TYPE_MASTER_BROWSER,
     DomainMaster = Win32API.SV_TYPE_DOMAIN_MASTER,
     ServerOSF = Win32API.SV_TYPE_SERVER_OSF,
     ServerVMS = Win32API.SV_TYPE_SERVER_VMS,
     WIndows = Win32API.SV_TYPE_WINDOWS,
     DFS = Win32API.SV_TYPE_DFS,
     ClusterNT = Win32API.SV_TYPE_CLUSTER_NT,
     DCE = Win32API.SV_TYPE_DCE,
     AlternateXport = Win32API.SV_TYPE_ALTERNATE_XPORT,
     /// <summary>
     /// LocalListOnly and DoaminEnum change how servers are listed rather than naming a role.
     /// </summary>
     LocalListOnly = Win32API.SV_TYPE_LOCAL_LIST_ONLY,
     DoaminEnum = Win32API.SV_TYPE_DOMAIN_ENUM,
     /// <summary>
     /// All is the match-everything mask, so it overlaps every other member.
     /// </summary>
     All = Win32API.SV_TYPE_ALL,
     DomainController  = Win32API.SV_TYPE_DOMAIN_CTRL,
     Server = Win32API.SV_TYPE_SERVER,
     Workstation = Win32API.SV_TYPE_WORKSTATION
  }

}
