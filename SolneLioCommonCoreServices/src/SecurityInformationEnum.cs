/*
 * Selects which parts of a security descriptor to read or write; combine them with |, for example
 * Owner_Information | DACL_Information for both.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum SecurityInformationEnum : uint {
    Owner_Information = Win32API.OWNER_SECURITY_INFORMATION,
    Group_Information = Win32API.GROUP_SECURITY_INFORMATION,
    DACL_Information = Win32API.DACL_SECURITY_INFORMATION,
    SACL_Information = Win32API.SACL_SECURITY_INFORMATION 
  }

}
