// Example: the core services library used as a caller would, on the stand-ins (stubs/win32 for the
// Windows API, stubs/directory for the domain's directory). It prints what it finds.
using System;
using System.IO;
using SolneLio.Common.CoreServices;
using SolneLio.Common.CoreServices.Utility;

namespace SolneLio.Examples
{
	internal static class Program
	{
		private static void Main()
		{
			const string ComputerName = "SRV01", ServiceName = "BackupAgent", UserName = "backup", DomainName = "SOLNELIO";

			// The using statement covers only the WriteLine that follows, so the manager is
			// disposed right after its state is printed.
			using (CServiceControlManager scm = new CServiceControlManager(ComputerName, ServiceControlManagerAccessEnum.AllAccess))
				Console.WriteLine("Service control manager of {0} (domain {1}): open {2}, all access {3}", scm.ComputerName, scm.DomainName, scm.IsOpen, scm.HasAccessRight(ServiceControlManagerAccessEnum.AllAccess));

			CService service = new CService(ComputerName, ServiceName);
			Console.WriteLine("Service {0} ({1}): {2}, start type {3}, depends on \"{4}\"", service.ServiceName, service.DisplayName, service.CurrentState, service.StartType, service.Dependencies);
			service.SetStartupType(ServiceStartTypeEnum.AutoStart);
			service.Refresh();
			Console.WriteLine("Service {0}: start type now {1}", service.ServiceName, service.StartType);

			CUser.CUserSortedList localUsers = new CComputer(ComputerName).GetLocalUsers();
			// localUsers stays in scope so that the backup account can be picked out of it by key
			// below.
			foreach (CUser user in localUsers.Values)
				Console.WriteLine("Local user {0}: {1} ({2})", user.AccountDisplayName, user.FullName, user.Comment);

			// The SID is rebuilt from the local account's binary SID and resolved on ComputerName.
			// It becomes the trustee of the second access entry below.
			CSecurityIdentifier sid = new CSecurityIdentifier(localUsers[UserName].SID.BinarySid, ComputerName);
			Console.WriteLine("SID {0} is {1}\\{2} ({3})", sid.SidText, sid.AccountDomain, sid.AccountName, sid.SidType);

			foreach (CUser user in new CDomain(DomainName).GetUsersFromAD(false).Values)
				Console.WriteLine("Domain user {0}: {1} ({2})", user.AccountDisplayName, user.FullName, user.Comment);

			CAccessControlList acl = new CAccessControlList(ACLTypeEnum.DACL);
			// This entry carries no inheritance flags. The next entry's ContainerInheritAce and
			// ObjectInheritAce flags pass it on to subfolders and files.
			acl.Aces.Add(new CAccessControlEntry(SecurityDescriptorTypeEnum.Folder, ComputerName) { ACEType = ACETypeEnum.AccessAllowedAce, AccessMask = (uint)FolderAccessEnum.FullControl, SID = CSecurityIdentifier.GetSidFromAccountName("Administrators", ComputerName) });
			acl.Aces.Add(new CAccessControlEntry(SecurityDescriptorTypeEnum.Folder, ComputerName) { ACEType = ACETypeEnum.AccessAllowedAce, ACEFlags = ACEFlagsEnum.ContainerInheritAce | ACEFlagsEnum.ObjectInheritAce, AccessMask = 0x1200A9, SID = sid });
			foreach (CAccessControlEntry ace in acl.Aces)
				Console.WriteLine("ACE {0} {1}: {2}, {3}", ace.ACEType, ace.SID.AccountDisplayName, ace.SimplifiedPermissionsString, ace.InheritanceString);

			string iniFile = Path.Combine(Path.GetTempPath(), "CoreServicesExample.ini");
			// The file is created or emptied first, so each run starts from an empty file rather
			// than one left by an earlier run.
			File.WriteAllText(iniFile, "");
			new CINI(iniFile).SaveItem("Services", ServiceName, service.StartType.ToString());
			// The path is printed on its own line, followed by the file's text as SaveItem left
			// it.
			Console.Write("{0}:{1}{2}", iniFile, Environment.NewLine, File.ReadAllText(iniFile));
		}
	}
}
