/*
 * Share kinds (disk, print queue, device or IPC), with Special as a bit added for administrative
 * shares.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]  
  public enum ShareTypeEnum : uint {
    DiskDrive = Win32API.STYPE_DISKTREE,
    PrintQueue = Win32API.STYPE_PRINTQ,
    Device = Win32API.STYPE_DEVICE,
    IPC = Win32API.STYPE_IPC,
    Special = Win32API.STYPE_SPECIAL	
  }
}
