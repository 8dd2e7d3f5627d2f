/*
 * Builds an authorization service from an XML permission file (first argument), checked against
 * permissions.xsd, and an XML role file (second argument). It prints whether the user (third
 * argument) has the role (fourth argument), then makes that role current and prints six answers
 * for each remaining name. Fewer than four arguments throw IndexOutOfRangeException at the first
 * missing index.
 */
using System;
using System.IO;
using com.mivenia.framework.authorization.permission.evaluation;
using com.mivenia.framework.authorization.permission.provider;
using com.mivenia.framework.authorization.role;

namespace com.mivenia.framework.authorization.example
{
    /// <summary>
    /// Usage: Example permissions.xml roles.xml userId role name...
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            XmlPermissionProvider permissionProvider = new XmlPermissionProvider();
            permissionProvider.PermissionFilename = args[0];
            // The schema path is resolved against the program's base directory, not the working
            // directory, so permissions.xsd must be deployed beside the executable.
            permissionProvider.PermissionSchema = Path.Combine(AppContext.BaseDirectory, "permissions.xsd");
            AuthorizationService service = new AuthorizationService(permissionProvider, new XmlRoleProvider(args[1]));

            Console.WriteLine("{0} has role {1}: {2}", args[2], args[3], service.IsInRole(args[2], args[3]));
            // The handler is attached before the role is set below, so that switch gets printed.
            service.AuthorizationChanged += delegate { Console.WriteLine("Authorization changed"); };
            service.CurrentUserRole = args[3];
            Console.WriteLine("name: dialog visible, control visible, control enabled, menu visible, menu enabled, use case executable");
            // Names start at index 4; with exactly four arguments only the header line is printed.
            for (int i = 4; i < args.Length; i++)
            {
                Console.WriteLine("{0}: {1}, {2}, {3}, {4}, {5}, {6}", args[i],
                    service.IsDialogVisible(args[i]), service.IsControlVisible(args[i]), service.IsControlEnabled(args[i]),
                    service.IsMenuVisible(args[i]), service.IsMenuEnabled(args[i]), service.CanExecuteUsecase(args[i]));
            }
        }
    }
}
