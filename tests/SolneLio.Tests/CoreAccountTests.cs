/*
 * Checks the computer, domain, user and group classes of the core services library against a fixed
 * machine description. Each test creates objects by name, reads their properties or lists, and
 * compares them with the values that description holds. Name lists pass through Sorted first, so
 * the checks hold whatever order the library returns them in. Failures are checked by exception
 * type plus native error code or message. The class sits in the "CoreServices" xUnit collection,
 * so it does not run in parallel with other classes of that collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SolneLio.Common.CoreServices;
using SolneLio.Common.CoreServices.ActiveDirectory;
using Xunit;

namespace SolneLio.Tests
{
    /// <summary>
    /// Computers, domains, users and groups, read through the Windows stand-in (stubs/win32) from
    /// its machine description stubs/win32/machine.txt: this process runs on the member server
    /// SRV01 of the domain SOLNELIO, whose controllers are DC01 (the PDC) and DC02.
    /// </summary>
    [Collection("CoreServices")]
    public class CoreAccountTests
    {
        private static string[] Sorted(IEnumerable<string> names)
        {
            // Ordinal order puts capitals before lower case. That is why the expected arrays read
            // "Administrator", "Guest", "backup" rather than in case-insensitive alphabetical
            // order.
            return names.OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void ComputerDetailsDomainAndRole()
        {
            // The leading backslashes are accepted and dropped: ComputerName comes back as plain
            // "SRV01".
            var srv = new CComputer(@"\\SRV01");

            Assert.Equal("SRV01", srv.ComputerName);
            Assert.Equal("Application server", srv.Comment);
            Assert.Equal(500, srv.PlatformID);
            Assert.Equal(10, srv.VersionMajor);
            // Only these two bits are compared, so any further type bits the server reports do not
            // break the check.
            Assert.Equal(ServerTypeEnum.Server | ServerTypeEnum.ServerNT, srv.ServerType & (ServerTypeEnum.Server | ServerTypeEnum.ServerNT));
            Assert.False(srv.Hidden);
            Assert.False(srv.IsDC);
            Assert.Equal("SOLNELIO", srv.DomainName);
            Assert.Equal("solnelio.test", srv.DnsDomainName);
            Assert.Equal("SOLNELIO", CDomain.GetDomainFromComputerName("SRV01").DomainName);
            Assert.True(new CComputer("DC02").IsDC);
            // A controller is reported as one both with and without the second constructor
            // argument.
            Assert.True(new CComputer("DC02", true).IsDC);
        }

        // NAS01 refuses level 102 to a caller that is not its administrator: Refresh falls back to
        // level 101, which still holds the comment and version.
        [Fact]
        public void ComputerThatRefusesLevel102IsReadAtLevel101()
        {
            var nas = new CComputer("NAS01");

            Assert.Equal("NetApp filer", nas.Comment);
            Assert.Equal(5, nas.VersionMajor);
            Assert.False(nas.Hidden);
        }

        [Fact]
        public void NetAppProbe()
        {
            // Both probes pass true as the second argument, and SRV01 reads as not a filer.
            Assert.True(new CComputer("NAS01", true).IsNetAppFiler);
            Assert.False(new CComputer("SRV01", true).IsNetAppFiler);
        }

        [Fact]
        public void LocalUsersOfAMemberServerButNotOfAController()
        {
            CUser.CUserSortedList users = new CComputer("SRV01").GetLocalUsers();

            Assert.Equal(new[] { "Administrator", "Guest", "backup" }, Sorted(users.Keys));
            Assert.Equal(UserTypeEnum.Local, users["backup"].UserType);
            Assert.Equal(@"\\SRV01\backup", users["backup"].AccountDisplayName);
            Assert.Equal("Backup Operator", users["backup"].FullName);
            // A domain controller gives null here rather than an empty list, so callers must check
            // before enumerating.
            Assert.Null(new CComputer("DC01").GetLocalUsers());
        }

        [Fact]
        public void ShareOfAComputer()
        {
            // The share is asked for as "data" but comes back named "Data", so the lookup matches
            // regardless of case.
            CShare share = new CComputer("SRV01", true).GetShare("data");

            Assert.Equal("Data", share.ShareName);
            Assert.Equal(@"D:\Data", share.Path);
            Assert.Equal("Application data", share.Comment);
            Assert.Equal(ShareTypeEnum.DiskDrive, share.ShareType);
        }

        [Fact]
        public void DomainControllers()
        {
            var domain = new CDomain("solnelio");
            List<CADDomainControllerInfo> controllers = new CADDomain("SOLNELIO").GetDomainControllers();

            Assert.Equal("SOLNELIO", domain.DomainName);
            Assert.Equal("DC01", domain.GetPDC().ComputerName);
            // SRV01 keeps its secure channel with DC02
            Assert.Equal("DC02", domain.GetAnyDC().ComputerName);
            Assert.Equal(new[] { "DC01", "DC02" }, Sorted(controllers.Select(c => c.NetBiosName)));
            // Single also proves that exactly one controller carries the PDC mark.
            Assert.Equal("DC01", controllers.Single(c => c.IsPDC).NetBiosName);
        }

        [Fact]
        public void DomainUsersAndGroupsThroughAController()
        {
            var domain = new CDomain("SOLNELIO");
            CUser.CUserSortedList users = domain.GetUsers();
            // Filtering through the PDC for workstation trust accounts gives only machine
            // accounts. Their names end in $, and none of them appear in the GetUsers list above.
            CUser.CUserSortedList machines = domain.GetFilteredUserAccounts(domain.GetPDC(), AccountFilterEnum.WorkstationTrustAccount, ServerTypeEnum.All, false);
            CGroup.CGroupSortedList groups = domain.GetGroups();

            Assert.Equal(new[] { "Administrator", "Guest", "alice", "bob", "krbtgt", "svc_sql" }, Sorted(users.Keys));
            Assert.Equal(@"SOLNELIO\alice", users["alice"].AccountDisplayName);
            Assert.Equal(new[] { "FS01$", "SRV01$", "WS01$" }, Sorted(machines.Keys));
            // Only the count is checked for the full list. Staff and FileAdmins are then checked
            // by name, and their types differ: Domain versus DomainLocal.
            Assert.Equal(8, groups.Count);
            Assert.Equal(GroupTypeEnum.Domain, groups["Staff"].GroupType);
            Assert.Equal("Office staff", groups["Staff"].Comment);
            Assert.Equal(@"SOLNELIO\Staff", groups["Staff"].AccountDisplayName);
            Assert.Equal(GroupTypeEnum.DomainLocal, groups["FileAdmins"].GroupType);
        }

        [Fact]
        public void DomainComputerNamesByType()
        {
            var domain = new CDomain("SOLNELIO");

            // Keys is compared directly without sorting, which works only because a single time
            // source is expected.
            Assert.Equal(new[] { "DC01" }, domain.GetComputerNames(ServerTypeEnum.TimeSource).Keys);
            Assert.Equal(6, domain.GetComputerNames().Count);
        }

        [Fact]
        public void ComputersWithDfsRoots()
        {
            // Assert.Single fails unless exactly one computer comes back, and it hands that
            // computer on to the checks below.
            CComputer fs = Assert.Single(CDfsRoot.GetComputersWithDfsRoots("SOLNELIO").Values);

            Assert.Equal("FS01", fs.ComputerName);
            Assert.Equal("File server with a DFS root", fs.Comment);
            Assert.Equal("SOLNELIO", fs.DomainName);
        }

        // With Async each computer goes to OnFoundObject, the list stays empty and
        // OnOperationComplete fires once.
        [Fact]
        public void ComputersFetchedAsyncGoToTheEvents()
        {
            var domain = new CDomain("SOLNELIO");
            var found = new List<string>();
            int completed = 0;
            // The handler leaves cancel untouched and only records each computer's name.
            domain.OnFoundObject += (object o, ref bool cancel) => found.Add(((CComputer)o).ComputerName);
            domain.OnOperationComplete += () => completed++;

            Assert.Empty(domain.GetComputers(ServerTypeEnum.DomainController, true));
            Assert.Equal(new[] { "DC01" }, found);
            Assert.Equal(1, completed);
        }

        [Fact]
        public void UserDetailsFlagsLogonHoursAndTimes()
        {
            // backup and Guest are read from SRV01's local accounts, and bob from the domain
            // through DC01.
            var backup = new CUser("SRV01", "backup", UserTypeEnum.Local);
            var bob = new CUser("DC01", "bob", UserTypeEnum.Domain);
            var guest = new CUser("SRV01", "Guest", UserTypeEnum.Local);

            Assert.Equal("Backup Operator", backup.FullName);
            Assert.Equal("Service account", backup.UserComment);
            Assert.Equal(@"D:\Home\backup", backup.HomeDirectory);
            Assert.Equal("H:", backup.HomeDriveLetter);
            Assert.Equal(1001u, backup.UserId);
            Assert.True(backup.PasswordExpired);
            // lastlogon=1717239600 and expires=1893456000, in seconds since 1970
            Assert.Equal(new DateTime(2024, 6, 1, 11, 0, 0, DateTimeKind.Utc), backup.LastLogon);
            Assert.Equal(new DateTime(2030, 1, 1, 0, 0, 0, DateTimeKind.Utc), backup.AccountExpirationDate);
            // LogonHours holds 21 bytes, one bit for each of the week's 168 hours. All bits set
            // means backup may log on at any hour.
            Assert.Equal(Enumerable.Repeat((byte)0xFF, 21), backup.LogonHours);
            Assert.Equal(new byte[] { 0, 0, 0, 0, 0xFF, 3, 0, 0xFF, 3, 0, 0xFF, 3, 0, 0xFF, 3, 0, 0xFF, 3, 0, 0, 0 }, bob.LogonHours);
            Assert.False(backup.AccountDisabled);
            Assert.True(bob.AccountLocked);
            Assert.False(bob.PasswordNoExpire);
            Assert.True(guest.AccountDisabled);
            Assert.True(guest.PasswordNoExpire);
        }

        [Fact]
        public void LocalAndGlobalGroupMembers()
        {
            var local = new CGroup { ComputerName = "SRV01", GroupName = "AppOperators", GroupType = GroupTypeEnum.Local };
            var global = new CGroup { ComputerName = "DC01", GroupName = "Staff", GroupType = GroupTypeEnum.Domain };

            CSecurityIdentifier.CSecurityIdentifierSortedList localMembers = local.GetMemberAccounts();
            CSecurityIdentifier.CSecurityIdentifierSortedList globalMembers = global.GetMemberAccounts();

            // Members are keyed by SID text and mix a well-known SID with accounts from two
            // different S-1-5-21 authorities. The values resolve those SIDs to account names.
            Assert.Equal(new[] { "S-1-1-0", "S-1-5-21-1004336348-1177238915-682003330-1105", "S-1-5-21-2360517417-3176530203-1592843560-1001" }, Sorted(localMembers.Keys));
            Assert.Equal(SecurityIdentifierTypeEnum.User, localMembers["S-1-5-21-2360517417-3176530203-1592843560-1001"].SidType);
            Assert.Equal(new[] { "Everyone", "backup", "bob" }, Sorted(localMembers.Values.Select(s => s.AccountName)));
            Assert.Equal(new[] { "alice", "bob" }, Sorted(globalMembers.Values.Select(s => s.AccountName)));
        }

        [Fact]
        public void UnknownComputersAccountsSharesAndDomainsFail()
        {
            // Failures from the Windows calls surface as Win32Exception, so these checks compare
            // the native error code rather than the message.
            Assert.Equal(53, Assert.Throws<Win32Exception>(() => new CComputer("NOSUCH")).NativeErrorCode);
            Assert.Equal(2221, Assert.Throws<Win32Exception>(() => new CUser("SRV01", "nobody", UserTypeEnum.Local)).NativeErrorCode);
            Assert.Equal(2310, Assert.Throws<Win32Exception>(() => new CComputer("SRV01", true).GetShare("NoShare")).NativeErrorCode);
            Assert.Equal(2220, Assert.Throws<Win32Exception>(() => new CGroup { ComputerName = "DC01", GroupName = "NoGroup", GroupType = GroupTypeEnum.Domain }.GetMemberAccounts()).NativeErrorCode);
            // Naming an unknown domain in the constructor throws a plain Exception at once.
            // Setting DomainName through an initializer instead defers the failure to GetPDC or
            // GetComputerNames.
            Assert.Equal("No DC for this Domain!!!", Assert.Throws<Exception>(() => new CDomain("NODOMAIN")).Message);
            Assert.Equal("No PDC for this Domain!!!", Assert.Throws<Exception>(() => new CDomain { DomainName = "NODOMAIN" }.GetPDC()).Message);
            Assert.Equal(6118, Assert.Throws<Win32Exception>(() => new CDomain { DomainName = "NODOMAIN" }.GetComputerNames()).NativeErrorCode);
        }
    }
}
