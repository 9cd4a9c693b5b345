/*
 * Checks that enum members hold fixed numbers. Each InlineData row pairs a member, boxed as
 * object, with the unsigned value it must equal. The one theory method converts the member and
 * compares the two. The rows cover ACE types and flags, access masks and rights, service states,
 * start types and access rights, and server, share and security-information values.
 */
using System;
using SolneLio.Common.CoreServices;
using Xunit;

namespace SolneLio.Tests
{
    public class CoreEnumTests
    {
        // The members the library's rules compare or pass to Windows, against the Windows SDK values:
        // the ACE type switches, the inheritance flags, the permission masks, the generic rights, the
        // service states and start types, the access rights and the server-type filters.
        [Theory]
        [InlineData(ACETypeEnum.AccessAllowedAce, 0u)]
        [InlineData(ACETypeEnum.AccessDeniedAce, 1u)]
        [InlineData(ACETypeEnum.SystemAuditAce, 2u)]
        [InlineData(ACETypeEnum.SystemAlarmAce, 3u)]
        [InlineData(ACETypeEnum.AccessAllowedObjectAce, 5u)]
        [InlineData(ACETypeEnum.AccessDeniedObjectAce, 6u)]
        [InlineData(ACEFlagsEnum.ObjectInheritAce, 0x1u)]
        [InlineData(ACEFlagsEnum.ContainerInheritAce, 0x2u)]
        [InlineData(ACEFlagsEnum.InheritOnlyAce, 0x8u)]
        [InlineData(ACEFlagsEnum.InheritedAce, 0x10u)]
        [InlineData(AccessMaskEnum.ReadControl, 0x20000u)]
        [InlineData(AccessMaskEnum.WriteDAC, 0x40000u)]
        [InlineData(FileAccessEnum.ReadData, 0x1u)]
        [InlineData(FileAccessEnum.ReadAttributes, 0x80u)]
        [InlineData(FileAccessEnum.FullControl, 0x1F01FFu)]
        [InlineData(GenericRightsEnum.Read, 0x80000000u)]
        [InlineData(GenericRightsEnum.All, 0x10000000u)]
        [InlineData(ServiceStateEnum.Stopped, 1u)]
        [InlineData(ServiceStateEnum.StopPending, 3u)]
        [InlineData(ServiceStateEnum.Running, 4u)]
        [InlineData(ServiceStateEnum.Paused, 7u)]
        [InlineData(ServiceStartTypeEnum.AutoStart, 2u)]
        [InlineData(ServiceStartTypeEnum.Disabled, 4u)]
        [InlineData(ServiceAccessEnum.AllAccess, 0xF01FFu)]
        [InlineData(ServiceAccessEnum.Start, 0x10u)]
        [InlineData(ServiceControlManagerAccessEnum.EnumerateService, 0x4u)]
        [InlineData(ServerTypeEnum.DomainController, 0x8u)]
        [InlineData(ServerTypeEnum.All, 0xFFFFFFFFu)]
        [InlineData(SecurityInformationEnum.DACL_Information, 0x4u)]
        [InlineData(ShareTypeEnum.Special, 0x80000000u)]
        public void EnumMembersCarryTheWindowsValues(object member, uint expected)
        {
            // Convert.ToUInt32 reads the member's underlying number, so a row fails when that
            // number changes even if the member name stays the same. For rows with the top bit
            // set, such as 0x80000000, the conversion must give the unsigned value.
            Assert.Equal(expected, Convert.ToUInt32(member));
        }
    }
}
