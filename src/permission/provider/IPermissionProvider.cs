using System.Collections.Generic;
using com.mivenia.framework.authorization.permission.evaluation;

namespace com.mivenia.framework.authorization.permission.provider {
	/// <summary>
	///		Delivers the permission table to the <see cref="AuthorizationService" />.
	/// </summary>
	public interface IPermissionProvider {
		/// <summary>
		///		Loads the permission table, keyed by category name.
		/// </summary>
		IDictionary<string, PermissionCategory> LoadPermissions ();

		/// <summary>
		///		Returns true if the source of the permissions changed since the last load.
		/// </summary>
		bool HasChanged ();
	}
}
