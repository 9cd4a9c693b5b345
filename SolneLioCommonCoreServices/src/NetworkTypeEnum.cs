/*
 * Network provider type codes, each a step of 0x00010000, so the provider number sits in the upper
 * 16 bits rather than in one bit per member.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum NetworkTypeEnum : uint {
    /// <summary>
    /// Most values share bits, so compare them with == rather than &amp;; for example, MsNet
    /// 0x00010000 | LanMan 0x00020000 gives 0x00030000, which is NetWare.
    /// </summary>
    MsNet = 0x00010000,
    LanMan = 0x00020000,
    NetWare = 0x00030000,
    Vines = 0x00040000,
    TenNet = 0x00050000,
    Locus = 0x00060000,
    SunPcNfs = 0x00070000,
    LanStep = 0x00080000,
    NineTiles = 0x00090000,
    Lantastic = 0x000A0000,
    AS400 = 0x000B0000,
    FtpNfs = 0x000C0000,
    Pathworks = 0x000D0000,
    Lifenet = 0x000E0000,
    Powerlan = 0x000F0000,
    Bwnfs = 0x00100000,
    Cogent = 0x00110000,
    Farallon = 0x00120000,
    Appletalk = 0x00130000,
    Intergraph = 0x00140000,
    Symfonet = 0x00150000,
    Clearcase = 0x00160000,
    Frontier = 0x00170000,
    Bmc = 0x00180000,
    Dce = 0x00190000,
    Avid = 0x001A0000,
    DocuSpace = 0x001B0000,
    ManGoSoft = 0x001C0000,
    Sernet = 0x001D0000,
    RiverFront1 = 0x001E0000,
    RiverFront2 = 0x001F0000,
    Debcorb = 0x00200000,
    Protstor = 0x00210000,
    FjRedir = 0x00220000,
    Distinct = 0x00230000,
    Twins = 0x00240000,
    Rdr2Sample = 0x00250000,
    Csc = 0x00260000,
    ThreeInOne = 0x00270000,
    /// <summary>
    /// No member has the value 0x00280000, so that code would print as a number.
    /// </summary>
    ExtendNet = 0x00290000,
    Stac = 0x002A0000,
    Foxbat = 0x002B0000,
    Yahoo = 0x002C0000,
    Exifs = 0x002D0000,
    Dav = 0x002E0000,
    Knoware = 0x002F0000,
    ObjectDire = 0x00300000,
    MasFax = 0x00310000,
    HobNfs = 0x00320000,
    Shiva = 0x00330000,
    Ibmal = 0x00340000,
    Lock = 0x00350000,
    TermSrv = 0x00360000,
    Srt = 0x00370000
  }
}
