using System;
using System.Collections.Generic;
using System.Threading;
using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.authorization.permission.provider;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.evaluation {
	/// <summary>
	///		This class evaluates if a user has a permission to do something
	///		and if he has a role in the system delivered by an implementation
	///		of an <see cref="IAuthorizationService" />.
	///		
	///		This implementation only supports XML-files holding the permission-table
	///		and the roles. But you could pipe through every kind of permission
	///		definition to the <see cref="AuthorizationService" /> by writing an different
	///		<see cref="IPermissionProvider" /> and <see cref="IRoleProvider" />.
	/// </summary>
	public class AuthorizationService : IAuthorizationService {
		private static readonly ILog _Log = LogManager.GetLogger ();

		private IDictionary<string, PermissionCategory> _Permissions;

		private DateTime _PermissionTimestamp;
		private DateTime _RoleTimestamp;

		private TimeSpan _PermissionSpan = new TimeSpan (0, 0, 15, 0);
		/// <summary>
		/// The arguments are days, hours, minutes and seconds, so this is 15 hours, while the
		/// permission span above is 15 minutes.
		/// </summary>
		private TimeSpan _RoleTimeout = new TimeSpan (0, 15, 0, 0);

		/// <summary>
		/// Allows several concurrent readers of the cached permissions or a single writer.
		/// </summary>
		private readonly ReaderWriterLock _Lock = new ReaderWriterLock ();

		private IPermissionProvider _PermissionProvider;
		private IRoleProvider _RoleProvider;

		public IPermissionProvider PermissionProvider {
			get { return _PermissionProvider; }
			private set { _PermissionProvider = value; }
		}

		public IRoleProvider RoleProvider {
			get { return _RoleProvider; }
			private set { _RoleProvider = value; }
		}

		public bool PermissionHasTimedOut {
			// A missing provider counts as expired, so a service without a provider always reports
			// a timeout. With the default span of 15 minutes, a timestamp of 10:00 expires at
			// exactly 10:15, since the check uses >=.
			get { return PermissionProvider == null || DateTime.Now >= _PermissionTimestamp.Add (_PermissionSpan); }
		}

		public bool RoleHasTimedOut {
			// A missing role provider counts as expired, and expiry compares local time against
			// the last role timestamp plus the timeout.
			get { return RoleProvider == null || DateTime.Now >= _RoleTimestamp.Add (_RoleTimeout); }
		}
	}
}
