/*
 * Opens the service control manager and services of SRV01 and checks what they read and change.
 * The checks cover the manager's access rights and a service's configuration, status, recovery
 * actions, dependencies and DACL. They also cover changes to start type and account, start and
 * removal, and the Windows error codes that failures carry. State checks use service objects built
 * with only CurrentState set, with no computer or service name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using SolneLio.Common.CoreServices;
using Xunit;

namespace SolneLio.Tests
{
    /// <summary>
    /// The services of the stand-in machine SRV01 (stubs/win32/machine.txt), read and changed
    /// through the service control manager classes.
    /// </summary>
    [Collection("CoreServices")]
    public class CoreServiceTests
    {
        [Fact]
        public void ServiceControlManagerHoldsTheRightsItWasOpenedWith()
        {
            // Opened with Connect and EnumerateService only, so HasAccessRight reports those
            // rights and denies Lock.
            using (var scm = new CServiceControlManager("SOLNELIO", "SRV01", ServiceControlManagerAccessEnum.Connect | ServiceControlManagerAccessEnum.EnumerateService))
            {
                Assert.True(scm.IsOpen);
                Assert.True(scm.HasAccessRight(ServiceControlManagerAccessEnum.EnumerateService));
                Assert.False(scm.HasAccessRight(ServiceControlManagerAccessEnum.Lock));
                // Asking an open manager for more rights throws instead of widening them.
                Assert.Throws<Exception>(() => scm.Open(ServiceControlManagerAccessEnum.AllAccess));
                // Close ends the handle before the using block disposes the object, so Dispose
                // runs on a manager that is already closed.
                scm.Close();
                Assert.False(scm.IsOpen);
            }

            // NAS01 refuses full rights to a caller that is no administrator there.
            Assert.Equal(5, Assert.Throws<Win32Exception>(() => new CServiceControlManager("SOLNELIO", "NAS01", ServiceControlManagerAccessEnum.AllAccess)).NativeErrorCode);
        }

        [Fact]
        public void ServiceReadsItsConfigurationStatusRecoveryDependenciesAndDacl()
        {
            var service = new CService("SOLNELIO", "SRV01", "BackupAgent");

            Assert.Equal("Backup Agent", service.DisplayName);
            Assert.Equal(ServiceStartTypeEnum.DemandStart, service.StartType);
            Assert.Equal(@"C:\Program Files\Backup Agent\agent.exe", service.BinaryPathName);
            Assert.Equal("LocalSystem", service.ServiceStartName);
            Assert.Equal("Copies the configured folders to the backup share.", service.Description);
            Assert.True(service.OwnProcess);
            Assert.True(service.Stopped);
            // 1077 is ERROR_SERVICE_NEVER_STARTED, the exit code reported for a service that has
            // not run since the last boot.
            Assert.Equal(1077u, service.Win32ExitCode);
            // The reset period is in seconds, 86400 being one day, while the action delays are in
            // milliseconds: one minute, two minutes, then no action.
            Assert.Equal(86400u, service.RecoveryResetPeriod);
            Assert.Equal(new[] { "Restart/60000", "Restart/120000", "None/0" }, service.RecoveryActions.Select(a => a.Action + "/" + a.DelayMilliseconds));

            Assert.Equal("RpcSs EventLog", service.Dependencies);
            CService.CServiceSortedList dependencies = service.GetMyDependentServices();
            // Dependencies lists RpcSs before EventLog, but the sorted list orders its keys
            // alphabetically.
            Assert.Equal(new[] { "EventLog", "RpcSs" }, dependencies.Keys);
            Assert.True(dependencies["RpcSs"].Running);

            CAccessControlList dacl = service.SecurityDescriptor.DACL;
            // The second ACE matches no named level, so its simplified form reads Special.
            Assert.Equal(new[] { @"BUILTIN\Administrators Full Control QcCcQsEdSaSoPcInUd", @"NT AUTHORITY\Authenticated Users Special QcQsEdIn" },
                dacl.Aces.Select(a => a.SID.AccountDisplayName + " " + a.SimplifiedPermissionsString + " " + a.ExtendedPermissionsString));
            Assert.All(dacl.Aces, a => Assert.Equal(ACETypeEnum.AccessAllowedAce, a.ACEType));
        }

        [Fact]
        public void ServiceTakesANewStartTypeAndAccountStartsAndIsRemoved()
        {
            var service = new CService("SOLNELIO", "SRV01", "OldAgent");

            service.SetStartupType(ServiceStartTypeEnum.AutoStart);
            service.SetStartupAccount(@"NT AUTHORITY\LocalService", "");
            // Refresh rereads the configuration, so the next checks see what the service control
            // manager now holds.
            service.Refresh();
            Assert.Equal(ServiceStartTypeEnum.AutoStart, service.StartType);
            Assert.Equal(@"NT AUTHORITY\LocalService", service.ServiceStartName);

            service.Start();
            Assert.True(service.Running);
            // A new CService reads the state from the machine, showing that the start took effect
            // beyond this object.
            Assert.Equal(ServiceStateEnum.Running, new CService("SOLNELIO", "SRV01", "OldAgent").CurrentState);

            service.Remove();
            // 1060 is ERROR_SERVICE_DOES_NOT_EXIST; once removed, the service can't be opened.
            Assert.Equal(1060, Assert.Throws<Win32Exception>(() => new CService("SOLNELIO", "SRV01", "OldAgent")).NativeErrorCode);
        }

        // The state codes run 1 to 7 and are no bits: each reads as its own state alone.
        [Theory]
        [InlineData(1u)]
        [InlineData(2u)]
        [InlineData(3u)]
        [InlineData(4u)]
        [InlineData(5u)]
        [InlineData(6u)]
        [InlineData(7u)]
        public void EachStateCodeReadsAsThatStateOnly(uint code)
        {
            var service = new CService { CurrentState = (ServiceStateEnum)code };
            var states = new Dictionary<ServiceStateEnum, bool>
            {
                { ServiceStateEnum.Stopped, service.Stopped },
                { ServiceStateEnum.StartPending, service.StartPending },
                { ServiceStateEnum.StopPending, service.StopPending },
                { ServiceStateEnum.Running, service.Running },
                { ServiceStateEnum.ContinuePending, service.ContinuePending },
                { ServiceStateEnum.PausePending, service.PausePending },
                { ServiceStateEnum.Paused, service.Paused },
            };

            // Exactly one flag may be true, the one for code. If the flags were bit tests, code 3
            // would also set Stopped (1) and StartPending (2), and 7 would set every lower state.
            Assert.Equal(new[] { code }, states.Where(s => s.Value).Select(s => (uint)s.Key));
        }

        [Fact]
        public void ServiceCallsFailWithTheWindowsErrorOfTheCause()
        {
            Assert.Equal(1060, Assert.Throws<Win32Exception>(() => new CService("SOLNELIO", "SRV01", "NoSuchService")).NativeErrorCode);

            // A service that OpenService cannot find stops each change at once, with its error.
            var missing = new CService { ComputerName = "SRV01", ServiceName = "NoSuchService" };
            // Each change opens the service itself, so the missing service fails with 1060 before
            // any setting is tried.
            Assert.Equal(1060, Assert.Throws<Win32Exception>(() => missing.SetStartupType(ServiceStartTypeEnum.AutoStart)).NativeErrorCode);
            Assert.Equal(1060, Assert.Throws<Win32Exception>(() => missing.SetStartupAccount("LocalSystem", null)).NativeErrorCode);
            Assert.Equal(1060, Assert.Throws<Win32Exception>(() => missing.Remove()).NativeErrorCode);

            var telnet = new CService("SOLNELIO", "SRV01", "Telnet");
            // 1057 is ERROR_INVALID_SERVICE_ACCOUNT for an account SOLNELIO doesn't have; 1058
            // below is ERROR_SERVICE_DISABLED, since Telnet is disabled on SRV01.
            Assert.Equal(1057, Assert.Throws<Win32Exception>(() => telnet.SetStartupAccount(@"SOLNELIO\nobody", "")).NativeErrorCode);
            Assert.Equal(1058, Assert.Throws<Win32Exception>(() => telnet.Start()).NativeErrorCode);
        }
    }
}
