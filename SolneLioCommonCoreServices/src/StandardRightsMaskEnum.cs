/*
 * Standard-rights masks built from AccessMaskEnum bits.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum StandardRightsMaskEnum : uint {
    /// <summary>
    /// Required is Delete, ReadControl, WriteDAC and WriteOwner together; All then adds
    /// Synchronize.
    /// </summary>
    StandardRightsRequired = (uint)(AccessMaskEnum.Delete | AccessMaskEnum.ReadControl | AccessMaskEnum.WriteDAC | AccessMaskEnum.WriteOwner),
    StandardRightsRead = (uint)AccessMaskEnum.ReadControl,
    /// <summary>
    /// Read, Write and Execute all equal ReadControl, so ToString may show any of those names.
    /// </summary>
    StandardRightsWrite = (uint)AccessMaskEnum.ReadControl,
    StandardRightsAll = StandardRightsRequired | (uint)AccessMaskEnum.Synchronize,
    SpecificRightsAll = 0xFFFF, //winnt
    StandardRightsExecute = (uint)AccessMaskEnum.ReadControl,  
  }

}
