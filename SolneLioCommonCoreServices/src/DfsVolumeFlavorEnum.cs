/*
 * Says whether a DFS root is standalone or Active Directory based; zero means neither.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]  
  public enum DfsVolumeFlavorEnum : uint {
    Standalone = Win32API.DFS_VOLUME_FLAVOR_STANDALONE,
    ADBlob = Win32API.DFS_VOLUME_FLAVOR_AD_BLOB,
    NotDefined = 0,
  }
}
