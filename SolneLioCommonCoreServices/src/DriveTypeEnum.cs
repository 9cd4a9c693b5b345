/*
 * Drive kinds from the Win32 drive-type codes: unknown, missing root, removable, fixed, remote,
 * CD-ROM and RAM disk.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum DriveTypeEnum : uint {
    Unknown = Win32API.DRIVE_UNKNOWN,
    NoRootDir = Win32API.DRIVE_NO_ROOT_DIR,
    Removable = Win32API.DRIVE_REMOVABLE,
    Fixed = Win32API.DRIVE_FIXED,
    Remote = Win32API.DRIVE_REMOTE,
    CDRom = Win32API.DRIVE_CDROM,
    RamDisk = Win32API.DRIVE_RAMDISK
  }

}
