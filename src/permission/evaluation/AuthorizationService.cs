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

		// the categories and access modes that the questions look up
		private const string DIALOG = "Dialog";
		private const string CONTROL = "Control";
		private const string MENU = "Menu";
		private const string USECASE = "Usecase";
		private const string VISIBLE = "Visible";
		private const string ENABLED = "Enabled";
		private const string EXECUTE = "Execute";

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
		private string _CurrentUserRole;

		public event EventHandler AuthorizationChanged;

		public AuthorizationService (IPermissionProvider PermissionProvider, IRoleProvider RoleProvider) {
			this.PermissionProvider = PermissionProvider;
			this.RoleProvider = RoleProvider;
		}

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

		/// <summary>
		///		Gets and sets the role the questions are answered for; a new role raises AuthorizationChanged.
		/// </summary>
		public string CurrentUserRole {
			get { return _CurrentUserRole; }
			set {
				if (value == _CurrentUserRole)
					return;
				_CurrentUserRole = value;
				OnAuthorizationChanged ();
			}
		}

		public bool IsDialogVisible (string dialogName) {
			return IsGranted (DIALOG, dialogName, VISIBLE);
		}

		public bool IsControlVisible (string controlName) {
			return IsGranted (CONTROL, controlName, VISIBLE);
		}

		public bool IsControlEnabled (string controlName) {
			return IsGranted (CONTROL, controlName, ENABLED);
		}

		public bool IsMenuEnabled (string menuItemKey) {
			return IsGranted (MENU, menuItemKey, ENABLED);
		}

		public bool IsMenuVisible (string menuItemKey) {
			return IsGranted (MENU, menuItemKey, VISIBLE);
		}

		public bool CanExecuteUsecase (string usecaseName) {
			return IsGranted (USECASE, usecaseName, EXECUTE);
		}

		public bool IsInRole (string userId, string role) {
			if (RoleHasTimedOut) {
				if (RoleProvider.HasChanged ())
					RoleProvider.Refresh ();
				_RoleTimestamp = DateTime.Now;
			}
			return RoleProvider.GetRoles (userId).Contains (role);
		}

		/// <summary>
		///		Answers for the current role from the category's rules; a missing category,
		///		an unknown role or no current role answers false.
		/// </summary>
		private bool IsGranted (string category, string resource, string access) {
			string role = CurrentUserRole;
			if (role == null)
				return false;
			RefreshPermissions ();
			_Lock.AcquireReaderLock (Timeout.Infinite);
			try {
				PermissionCategory permissionCategory;
				return _Permissions.TryGetValue (category, out permissionCategory) && permissionCategory.IsGranted (role, resource, access);
			} finally {
				_Lock.ReleaseReaderLock ();
			}
		}

		/// <summary>
		///		Loads the permissions on first use; once the span has timed out, reloads them
		///		if the provider has changed, raising AuthorizationChanged, and starts a new span.
		/// </summary>
		private void RefreshPermissions () {
			if (_Permissions != null && !PermissionHasTimedOut)
				return;
			bool changed;
			_Lock.AcquireWriterLock (Timeout.Infinite);
			try {
				changed = _Permissions != null && PermissionProvider.HasChanged ();
				if (_Permissions == null || changed)
					_Permissions = PermissionProvider.LoadPermissions ();
				_PermissionTimestamp = DateTime.Now;
			} finally {
				_Lock.ReleaseWriterLock ();
			}
			if (changed)
				OnAuthorizationChanged ();
		}

		private void OnAuthorizationChanged () {
			EventHandler handler = AuthorizationChanged;
			if (handler != null)
				handler (this, EventArgs.Empty);
		}
	}
}
