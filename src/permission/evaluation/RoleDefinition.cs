using System.Collections.Generic;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.evaluation {
	/// <summary>
	///		This class is holder for all granted or denied <see cref="Permission" /> objects
	///		given a role that the permissions apply for. 
	/// </summary>
	public class RoleDefinition {
		private static readonly ILog _Log = LogManager.GetLogger ();

		private readonly string _Name;

		/// <summary>
		///		Holds all explicitly granted permissions for the current role.
		/// </summary>
		private readonly IList<GrantedPermission> _GrantedPermissions;

		/// <summary>
		///		Holds all explicitly denied permissions for the current role.
		/// </summary>
		private readonly IList<DeniedPermission> _DeniedPermissions;

		public RoleDefinition (string Name) {
			this._Name = Name;
			this._GrantedPermissions = new List<GrantedPermission> ();
			this._DeniedPermissions = new List<DeniedPermission> ();
		}

		/// <summary>
		///		Gets the name of the current role.
		/// </summary>
		public string Name {
			get { return _Name; }
		}

		/// <summary>
		///		Gets all explicitly granted permissions for the current role.
		/// </summary>
		public IList<GrantedPermission> GrantedPermissions {
			// Returns the list itself, so callers' changes affect this role.
			get { return _GrantedPermissions; }
		}

		/// <summary>
		///		Gets all explicitly denied permissions for the current role.
		/// </summary>
		public IList<DeniedPermission> DeniedPermissions {
			// Returns the list itself, so callers' changes affect this role.
			get { return _DeniedPermissions; }
		}

		/// <summary>
		///		Returns true if a granted permission covers the resource and access mode
		///		and no denied permission does.
		/// </summary>
		public bool IsGranted (string Resource, string Access) {
			foreach (DeniedPermission permission in _DeniedPermissions) {
				if (permission.Covers (Resource, Access))
					return false;
			}
			foreach (GrantedPermission permission in _GrantedPermissions) {
				if (permission.Covers (Resource, Access))
					return true;
			}
			return false;
		}
	}
}
