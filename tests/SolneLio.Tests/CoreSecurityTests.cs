/*
 * Tests SID lookups and ACL building against the accounts of machine SRV01 and domain SOLNELIO.
 * SIDs are made from an identifier authority with sub-authority slots, from bytes built by the Sid
 * helper, or from account names. Each is then checked for its text form, names, type and the user
 * or group object it maps to. The SID cache is static, so one test clears it before and after use,
 * and the shared CoreServices collection keeps these tests from running alongside the other
 * classes in it. ACLs are built through the non-public AllocateACL and walked byte by byte to read
 * their entries back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using SolneLio.Common.CoreServices;
using Xunit;

namespace SolneLio.Tests
{
    /// <summary>
    /// SIDs and ACLs, resolved against the accounts of the stand-in machine SRV01 and its domain
    /// SOLNELIO (stubs/win32/machine.txt).
    /// </summary>
    [Collection("CoreServices")]
    public class CoreSecurityTests
    {
        /// <summary>
        /// The SOLNELIO domain's SID prefix; a domain account's SID is this plus its relative ID,
        /// as in -1104 for alice.
        /// </summary>
        private const string Solnelio = "S-1-5-21-1004336348-1177238915-682003330";

        /// <summary>A binary SID: revision 1, the authority, then each sub-authority little-endian.</summary>
        private static byte[] Sid(byte authority, params uint[] subAuthorities)
        {
            // The bytes are the revision, the sub-authority count, then the six-byte identifier
            // authority with only its last byte set. So Sid(5, 32, 544) gives 1, 2, 0, 0, 0, 0, 0,
            // 5, followed by 32 and 544 as four bytes each, 16 bytes in all.
            var bytes = new List<byte> { 1, (byte)subAuthorities.Length, 0, 0, 0, 0, 0, authority };
            // BitConverter.GetBytes writes in the machine's byte order; the SID layout expects
            // little-endian, which x86 and x64 give.
            foreach (uint subAuthority in subAuthorities)
                bytes.AddRange(BitConverter.GetBytes(subAuthority));
            return bytes.ToArray();
        }

        [Fact]
        public unsafe void SidsBuiltFromAnAuthorityOrBytesResolveToAccountDomainAndType()
        {
            // The identifier authority is six bytes with the value in the last one; setting
            // Value[5] to 5 gives the NT authority, as in S-1-5.
            var nt = new _SID_IDENTIFIER_AUTHORITY();
            nt.Value[5] = 5;
            // The argument after the authority says how many of the eight sub-authority values
            // that follow are used. Here 2 takes 32 and 544, and the six zeros fill the unused
            // slots.
            var administrators = new CSecurityIdentifier(&nt, 2, 32, 544, 0, 0, 0, 0, 0, 0, 1);
            Assert.Equal("S-1-5-32-544", administrators.SidText);
            Assert.Equal("Administrators", administrators.AccountName);
            Assert.Equal("BUILTIN", administrators.AccountDomain);
            Assert.Equal(SecurityIdentifierTypeEnum.Alias, administrators.SidType);

            // The byte-array form with a computer name resolves the names on SRV01; alice is
            // relative ID 1104 in the SOLNELIO domain.
            var alice = new CSecurityIdentifier(Sid(5, 21, 1004336348, 1177238915, 682003330, 1104), "SRV01");
            Assert.Equal(Solnelio + "-1104", alice.SidText);
            Assert.Equal(SecurityIdentifierTypeEnum.User, alice.SidType);
            Assert.Equal(@"SOLNELIO\alice", alice.AccountDisplayName);

            // Built again with no computer, the SID takes its names from the cache and keeps the
            // local machine as its computer.
            var aliceAgain = new CSecurityIdentifier(&nt, 5, 21, 1004336348, 1177238915, 682003330, 1104, 0, 0, 0, 1);
            Assert.Equal(Environment.MachineName, aliceAgain.ComputerName);
            Assert.Equal(@"SOLNELIO\alice", aliceAgain.AccountDisplayName);
        }

        [Fact]
        public void AccountNamesGiveTheirSidsAndAccountObjects()
        {
            // backup is a local account of SRV01, so its SID carries the machine's own domain part
            // rather than SOLNELIO's, and its account object is a CUser of type Local.
            CSecurityIdentifier backup = CSecurityIdentifier.GetSidFromAccountName("backup", "SRV01");
            Assert.Equal("S-1-5-21-2360517417-3176530203-1592843560-1001", backup.SidText);
            var user = Assert.IsType<CUser>(backup.GetAccountObject());
            // Comparing object arrays checks name, domain and type in one assertion, and a failure
            // shows all three.
            Assert.Equal(new object[] { "backup", "SRV01", UserTypeEnum.Local }, new object[] { user.UserName, user.DomainName, user.UserType });

            // A domain-qualified name is looked up as given, and the resulting group maps to a
            // domain CGroup.
            CSecurityIdentifier staff = CSecurityIdentifier.GetSidFromAccountName(@"SOLNELIO\Staff", "SRV01");
            Assert.Equal(SecurityIdentifierTypeEnum.Group, staff.SidType);
            var group = Assert.IsType<CGroup>(staff.GetAccountObject());
            Assert.Equal(new object[] { "Staff", "SOLNELIO", GroupTypeEnum.Domain }, new object[] { group.GroupName, group.DomainName, group.GroupType });

            // The direct cast fails the test with an InvalidCastException if the account object is
            // not a group; BUILTIN Administrators comes back as a local group.
            var administrators = (CGroup)CSecurityIdentifier.GetSidFromAccountName("Administrators", "SRV01").GetAccountObject();
            Assert.Equal(GroupTypeEnum.Local, administrators.GroupType);

            // Sid(1, 0) is S-1-1-0, the world authority, which maps to a well-known group rather
            // than a local or domain one.
            var everyone = (CGroup)new CSecurityIdentifier(Sid(1, 0), "SRV01").GetAccountObject();
            Assert.Equal(new object[] { "Everyone", GroupTypeEnum.WellKnown, WellKnownGroupTypeEnum.World }, new object[] { everyone.GroupName, everyone.GroupType, everyone.WellKnownGroupType });
        }

        [Fact]
        public void WellKnownSidsAreBuiltFromTextAndKeptInTheCache()
        {
            // Clearing first makes the count and the cached instance below depend only on this
            // call, not on SIDs that earlier tests left in the static cache.
            CSecurityIdentifier.ClearSidCache();
            CSecurityIdentifier.CSecurityIdentifierList wellKnown = CSecurityIdentifier.GetWellKnownSids();

            // 15 is the number of SIDs GetWellKnownSids builds; each Single below fails if its SID
            // text appears twice or not at all.
            Assert.Equal(15, wellKnown.Count);
            CSecurityIdentifier system = wellKnown.Single(s => s.SidText == "S-1-5-18");
            Assert.Equal(@"NT AUTHORITY\SYSTEM", system.AccountDisplayName);
            Assert.Equal("Everyone", wellKnown.Single(s => s.SidText == "S-1-1-0").AccountDisplayName);
            // Assert.Same checks identity, so the cache holds the very instance the well-known
            // list returned.
            Assert.Same(system, CSecurityIdentifier.FindSidInCache("S-1-5-18"));

            // A SID met again takes its names from the cache, with no lookup of its own.
            var again = new CSecurityIdentifier(Sid(5, 18), "SRV01");
            // LookupComplete is already true because S-1-5-18 is in the cache from the call above.
            Assert.True(again.LookupComplete);
            Assert.Equal("SYSTEM", again.AccountName);

            // Clearing again leaves the cache empty for later tests, and the null below shows the
            // entry is gone.
            CSecurityIdentifier.ClearSidCache();
            Assert.Null(CSecurityIdentifier.FindSidInCache("S-1-5-18"));
        }

        [Fact]
        public void UnknownAccountsAndSidsResolveToNothing()
        {
            // An unknown account name gives null, not an exception.
            Assert.Null(CSecurityIdentifier.GetSidFromAccountName("nobody", "SRV01"));

            // Relative ID 9999 in the SOLNELIO domain names no account, so the lookup fails.
            var unknown = new CSecurityIdentifier(Sid(5, 21, 1004336348, 1177238915, 682003330, 9999), "SRV01");
            Assert.Equal(SecurityIdentifierTypeEnum.Unknown, unknown.SidType);
            // With no account found, the display name falls back to the SID text and
            // LookupComplete stays false.
            Assert.Equal(Solnelio + "-9999", unknown.AccountDisplayName);
            Assert.False(unknown.LookupComplete);
            Assert.Null(unknown.GetAccountObject());
        }

        /// <summary>
        /// Builds the native ACL (AllocateACL, which no public member calls yet) and reads its
        /// entries back as GetNamedSecurityInfo's callers do.
        /// </summary>
        private static unsafe List<CAccessControlEntry> BuildAndReadBack(CAccessControlList acl, SecurityDescriptorTypeEnum type)
        {
            // AllocateACL is non-public and is reached by reflection. Invoke boxes a pointer
            // result as System.Reflection.Pointer and an IntPtr as IntPtr, and the next line turns
            // either into a byte pointer. An exception thrown inside comes back wrapped in
            // TargetInvocationException.
            object result = typeof(CAccessControlList).GetMethod("AllocateACL", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(acl, null);
            byte* pAcl = (byte*)(result is IntPtr ? ((IntPtr)result).ToPointer() : Pointer.Unbox(result));
            var aces = new List<CAccessControlEntry>();
            // A native ACL starts with an 8-byte header whose bytes 4 and 5 hold the ACE count;
            // the first ACE follows the header.
            byte* pAce = pAcl + 8;
            for (int i = 0; i < *(ushort*)(pAcl + 4); i++)
            {
                // Every ACE header is type, flags, then a two-byte size at offset 2, so stepping
                // by that size reaches the next ACE whatever its kind.
                ushort size = *(ushort*)(pAce + 2);
                aces.Add(new CAccessControlEntry(pAce, type, "SRV01"));
                pAce += size;
            }
            return aces;
        }

        [Fact]
        public unsafe void AclBuiltFromAcesPutsDenialsFirstAndDescribesEachAce()
        {
            var everyone = new CSecurityIdentifier(Sid(1, 0), "SRV01");
            var administrators = new CSecurityIdentifier(Sid(5, 32, 544), "SRV01");
            // The two allowed entries are added before the denial, so the expected order below
            // shows AllocateACL moving the denial to the front.
            var acl = new CAccessControlList(ACLTypeEnum.DACL);
            acl.Aces.Add(new CAccessControlEntry(SecurityDescriptorTypeEnum.Folder, "SRV01")
            {
                ACEType = ACETypeEnum.AccessAllowedAce,
                ACEFlags = ACEFlagsEnum.ObjectInheritAce | ACEFlagsEnum.ContainerInheritAce,
                AccessMask = (uint)(GenericRightsEnum.Read | GenericRightsEnum.Execute),
                SID = everyone,
            });
            acl.Aces.Add(new CAccessControlEntry(SecurityDescriptorTypeEnum.Folder, "SRV01")
            {
                ACEType = ACETypeEnum.AccessAllowedAce,
                ACEFlags = ACEFlagsEnum.ContainerInheritAce | ACEFlagsEnum.InheritOnlyAce,
                AccessMask = 0x1F01FF,
                SID = administrators,
            });
            acl.Aces.Add(new CAccessControlEntry(SecurityDescriptorTypeEnum.Folder, "SRV01")
            {
                ACEType = ACETypeEnum.AccessDeniedAce,
                AccessMask = (uint)AccessMaskEnum.Delete,
                SID = everyone,
            });

            List<CAccessControlEntry> aces = BuildAndReadBack(acl, SecurityDescriptorTypeEnum.Folder);

            // The generic read and execute rights come back as the folder's own rights.
            Assert.Equal(new[]
            {
                "Denied Everyone D De This folder only",
                "Allowed Everyone RX LfRaRxTfRp This folder, subfolders and files",
                @"Allowed BUILTIN\Administrators Full Control LfRaRxCsCfWaWxTfDsRpWpDeTo Subfolders only",
            }, aces.Select(a => string.Join(" ", a.ACEType == ACETypeEnum.AccessDeniedAce ? "Denied" : "Allowed", a.SID.AccountDisplayName, a.SimplifiedPermissionsString, a.ExtendedPermissionsString, a.InheritanceString)));
            // Only the third entry has InheritOnlyAce, so it alone does not apply to the folder
            // itself.
            Assert.Equal(new[] { true, true, false }, aces.Select(a => a.AppliesToThisObject));

            // Past 64 KB the ACL can't be initialised, and its buffer is released once only.
            for (int i = 0; i < 3300; i++)
                acl.Aces.Add(new CAccessControlEntry(SecurityDescriptorTypeEnum.Folder, "SRV01") { ACEType = ACETypeEnum.AccessAllowedAce, SID = everyone });
            // Each added entry is 20 bytes (4 header, 4 mask, 12 for S-1-1-0), so 3300 of them
            // take 66000 bytes. With the 8-byte header and the first three entries (20, 20 and
            // 24), the ACL needs 66072, beyond the 65535 its 16-bit size field holds. The
            // Win32Exception arrives inside a TargetInvocationException because of the reflection
            // call.
            Assert.IsType<System.ComponentModel.Win32Exception>(Assert.Throws<TargetInvocationException>(() => BuildAndReadBack(acl, SecurityDescriptorTypeEnum.Folder)).InnerException);
            // get_pACL is the getter of the non-public pACL property. The check below accepts an
            // IntPtr or a boxed pointer and expects it to be null after the failure.
            object pFreed = typeof(CAccessControlList).GetMethod("get_pACL", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(acl, null);
            Assert.True(pFreed is IntPtr ? (IntPtr)pFreed == IntPtr.Zero : Pointer.Unbox(pFreed) == null);
        }

        [Fact]
        public unsafe void ObjectAceReadsOnlyTheGuidsItsFlagsMark()
        {
            // Allowed object ACE: header, mask, object flags 2 (inherited object type only), that GUID, then Everyone.
            Guid inherited = Guid.NewGuid();
            // Type 5, flags 0, size 40: 4 header bytes, 4 mask, 4 object flags, one 16-byte GUID
            // and the 12-byte Everyone SID.
            var bytes = new List<byte> { 5, 0, 40, 0 };
            bytes.AddRange(BitConverter.GetBytes(0x10u));
            // Flag 2 marks only the inherited object type as present, so the reader must take the
            // GUID as InheritedObjectType and leave ObjectType empty. Reading two GUIDs would
            // shift the SID by 16 bytes.
            bytes.AddRange(BitConverter.GetBytes(2u));
            bytes.AddRange(inherited.ToByteArray());
            bytes.AddRange(Sid(1, 0));
            byte[] ace = bytes.ToArray();
            fixed (byte* pAce = ace)
            {
                var entry = new CAccessControlEntry(pAce, SecurityDescriptorTypeEnum.Folder, "SRV01");
                Assert.Equal(ACETypeEnum.AccessAllowedObjectAce, entry.ACEType);
                Assert.Equal(Guid.Empty, entry.ObjectType);
                Assert.Equal(inherited, entry.InheritedObjectType);
                Assert.Equal("S-1-1-0", entry.SID.SidText);
                // The source bytes still start with type 5, so reading the entry leaves the buffer
                // unchanged.
                Assert.Equal(5, ace[0]);
            }
        }
    }
}
