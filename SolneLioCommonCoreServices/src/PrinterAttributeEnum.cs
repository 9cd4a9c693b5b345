/*
 * Printer attribute bits describing how a printer queues, shares and prints jobs; a printer's
 * attributes are an | of several members.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]  
  public enum PrinterAttributeEnum : uint {
    /// <summary>
    /// Queued spools the whole job before printing, while Direct sends it straight to the printer.
    /// </summary>
    Queued = Win32API.PRINTER_ATTRIBUTE_QUEUED,
     Direct = Win32API.PRINTER_ATTRIBUTE_DIRECT,
     Default = Win32API.PRINTER_ATTRIBUTE_DEFAULT,
     Shared = Win32API.PRINTER_ATTRIBUTE_SHARED,
     Network = Win32API.PRINTER_ATTRIBUTE_NETWORK,
      Hidden = Win32API.PRINTER_ATTRIBUTE_HIDDEN,
      Local = Win32API.PRINTER_ATTRIBUTE_LOCAL,
      EnableDevQueryPrint = Win32API.PRINTER_ATTRIBUTE_ENABLE_DEVQ,
      /// <summary>
      /// KeepPrintedJobs leaves finished jobs in the queue.
      /// </summary>
      KeepPrintedJobs = Win32API.PRINTER_ATTRIBUTE_KEEPPRINTEDJOBS, 
      DoCompleteFirst = Win32API.PRINTER_ATTRIBUTE_DO_COMPLETE_FIRST, 
      WorkOffline = Win32API.PRINTER_ATTRIBUTE_WORK_OFFLINE, 
      EnableBiDirectional = Win32API.PRINTER_ATTRIBUTE_ENABLE_BIDI, 
      RawOnly = Win32API.PRINTER_ATTRIBUTE_RAW_ONLY, 
      Published = Win32API.PRINTER_ATTRIBUTE_PUBLISHED, 
      Fax = Win32API.PRINTER_ATTRIBUTE_FAX,
      TS = Win32API.PRINTER_ATTRIBUTE_TS,   
    }
}
