/*
 * State bits reported for one DFS storage target; several may be set together.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]  
  public enum DfsStorageStateEnum : uint {
    Online = Win32API.DFS_STORAGE_STATE_ONLINE,
    Active = Win32API.DFS_STORAGE_STATE_ACTIVE,
    Offline = Win32API.DFS_STORAGE_STATE_OFFLINE,  
  }
}
