/*
 * State values for a DFS volume, declared without Flags, so ToString shows a single name.
 */
namespace SolneLio.Common.CoreServices {
  public enum DfsVolumeStateEnum : uint {
    Ok = Win32API.DFS_VOLUME_STATE_OK,
    Inconsistent = Win32API.DFS_VOLUME_STATE_INCONSISTENT,
    Online = Win32API.DFS_VOLUME_STATE_ONLINE,
    Offline = Win32API.DFS_VOLUME_STATE_OFFLINE,    
  }
}
