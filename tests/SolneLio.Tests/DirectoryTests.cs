/*
 * Reads the SOLNELIO domain's computers, users and groups through CDomain and checks the
 * dictionaries it returns, keyed by name, against the accounts the directory holds. Each test
 * builds its own CDomain. Key sets are compared after an ordinal sort, so the dictionary's own
 * order does not matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolneLio.Common.CoreServices;
using Xunit;

namespace SolneLio.Tests
{
    /// <summary>
    /// The domain SOLNELIO's computers, users and groups, found through its directory at
    /// LDAP://SOLNELIO: the stand-in slapd that stubs/directory/start.sh starts (the test command
    /// runs it first), with the controllers and accounts that stubs/win32/machine.txt describes.
    /// </summary>
    [Collection("CoreServices")]
    public class DirectoryTests
    {
        /// <summary>
        /// Ordinal order puts every uppercase letter before every lowercase one, so "Guest" sorts
        /// ahead of "alice"; the expected arrays below are written in that order.
        /// </summary>
        private static string[] Sorted(IEnumerable<string> names)
        {
            return names.OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void ComputersWithTheirControllersMarked()
        {
            var computers = new CDomain("SOLNELIO").GetComputersFromAD(false);

            Assert.Equal(new[] { "DC01", "DC02", "FS01", "SRV01", "WS01" }, Sorted(computers.Keys));
            // Only the two controllers carry IsDC, and a member server such as SRV01 must not.
            Assert.True(computers["DC01"].IsDC);
            Assert.True(computers["DC02"].IsDC);
            Assert.False(computers["SRV01"].IsDC);
            Assert.Equal("dc01.solnelio.test", computers["DC01"].DnsComputerName);
            Assert.Equal("SOLNELIO", computers["WS01"].DomainName);
        }

        [Fact]
        public void Users()
        {
            var users = new CDomain("SOLNELIO").GetUsersFromAD(false);

            Assert.Equal(new[] { "Administrator", "Guest", "alice", "bob", "krbtgt", "svc_sql" }, Sorted(users.Keys));
            CUser alice = users["alice"];
            Assert.Equal("Alice", alice.FullName);
            Assert.Equal("test user", alice.Comment);
            Assert.Equal(@"\\FS01\Home\alice", alice.HomeDirectory);
            Assert.Equal("H:", alice.HomeDriveLetter);
            Assert.Equal("SOLNELIO", alice.DomainName);
            // The value is converted to UTC before comparing, so the check does not depend on the
            // time zone the tests run in.
            Assert.Equal(new DateTime(2024, 6, 1, 11, 6, 40, DateTimeKind.Utc), alice.LastLogon.ToUniversalTime());
            Assert.Equal(DateTime.MaxValue, alice.AccountExpirationDate);
        }

        [Fact]
        public void Groups()
        {
            var groups = new CDomain("SOLNELIO").GetGroupsFromAD(false);

            Assert.Equal(new[] { "Administrators", "Domain Admins", "Domain Computers", "Domain Guests", "Domain Users", "FileAdmins", "Staff", "Users" }, Sorted(groups.Keys));
            CGroup staff = groups["Staff"];
            Assert.Equal("Office staff", staff.Comment);
            Assert.Equal(GroupTypeEnum.Domain, staff.GroupType);
            Assert.Equal("SOLNELIO", staff.DomainName);
        }
    }
}
