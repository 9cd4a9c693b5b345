/*
 * Status bits of a printer as reported by the spooler; a value can hold several at once, such as
 * Printing and TonerLow, so test each with &.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum PrinterStatusEnum : uint {
    /// <summary>
    /// Paused, Error and PendingDeletion describe the queue itself; the members after them describe
    /// device conditions such as paper, toner, doors and power.
    /// </summary>
    Paused = Win32API.PRINTER_STATUS_PAUSED,
    Error = Win32API.PRINTER_STATUS_ERROR,
    PendingDeletion = Win32API.PRINTER_STATUS_PENDING_DELETION,
    PaperJam = Win32API.PRINTER_STATUS_PAPER_JAM,
    PaperOut = Win32API.PRINTER_STATUS_PAPER_OUT,
    ManualFeed = Win32API.PRINTER_STATUS_MANUAL_FEED,
    PaperProblem = Win32API.PRINTER_STATUS_PAPER_PROBLEM,
    Offline = Win32API.PRINTER_STATUS_OFFLINE,
    IOActive = Win32API.PRINTER_STATUS_IO_ACTIVE,
    Busy = Win32API.PRINTER_STATUS_BUSY,
    Printing = Win32API.PRINTER_STATUS_PRINTING,
    OutputBinFull = Win32API.PRINTER_STATUS_OUTPUT_BIN_FULL,
    NotAvailable = Win32API.PRINTER_STATUS_NOT_AVAILABLE,
    Waiting = Win32API.PRINTER_STATUS_WAITING,
    Processing = Win32API.PRINTER_STATUS_PROCESSING,
    Initializing = Win32API.PRINTER_STATUS_INITIALIZING,
    WarmingUp = Win32API.PRINTER_STATUS_WARMING_UP,
    TonerLow = Win32API.PRINTER_STATUS_TONER_LOW,
    NoToner = Win32API.PRINTER_STATUS_NO_TONER,
    PagePunt = Win32API.PRINTER_STATUS_PAGE_PUNT,
    UserIntervention = Win32API.PRINTER_STATUS_USER_INTERVENTION,
    OutOfMemory = Win32API.PRINTER_STATUS_OUT_OF_MEMORY,
    DoorOpen = Win32API.PRINTER_STATUS_DOOR_OPEN,
    /// <summary>
    /// ServerUnknown means the state of the printer's server could not be determined.
    /// </summary>
    ServerUnknown = Win32API.PRINTER_STATUS_SERVER_UNKNOWN,
    PowerSave = Win32API.PRINTER_STATUS_POWER_SAVE
  }
}
