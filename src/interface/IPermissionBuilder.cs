using System.Collections.Generic;
using com.mivenia.framework.authorization.permission.evaluation;

namespace com.mivenia.framework.authorization.@interface {
	/// <summary>
	///		Builds the permission table, category by category, from the definitions
	///		that an <see cref="permission.provider.IPermissionProvider" /> reads.
	/// </summary>
	public interface IPermissionBuilder {
		void AddCategory (string Name, string[] ValidAccess);
		void AddGrantedPermission (string Category, string RoleName, string Resource, string[] Access);
		void AddDeniedPermission (string Category, string RoleName, string Resource, string[] Access);
		IDictionary<string, PermissionCategory> Categories { get; }
	}
}
