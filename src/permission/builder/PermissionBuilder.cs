/*
 * Assembles a table of permission categories keyed by name and files each role's granted and
 * denied permissions into it. A category must be added before any permission names it, because
 * permissions find their category by exact key. A role, by contrast, is created inside a category
 * the first time a permission names it. Categories returns the builder's own dictionary, so later
 * additions show through it.
 */
using System.Collections.Generic;
using com.mivenia.framework.authorization.permission.evaluation;
using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.builder {
	/// <summary>
	///		A builder class creating instances of <see cref="AccessIdentifier" />
	///		for a permission category.
	/// </summary>
	public class PermissionBuilder : IPermissionBuilder {
		private static readonly ILog _Log = LogManager.GetLogger ();

		/// <summary>
		/// Keyed by category name, and each name may be added only once: a second AddCategory with
		/// the same name throws from Dictionary.Add.
		/// </summary>
		private readonly IDictionary<string, PermissionCategory> _Categories;

		public PermissionBuilder () {
			this._Categories = new Dictionary<string, PermissionCategory> ();
		}

		/// <summary>
		///		Gets an IDictionary containing all permission categories which are built
		///		by the <see cref="PermissionBuilder" />.
		/// </summary>
		public IDictionary<string, PermissionCategory> Categories {
			get { return _Categories; }
		}

		/// <summary>
		/// ValidAccess lists the access modes allowed in the category, for example {"Visible",
		/// "Enabled"}, and is kept as a single AccessIdentifier.
		/// </summary>
		public void AddCategory (string Name, string[] ValidAccess) {
			PermissionCategory category = new PermissionCategory (Name);
			category.ValidAccessModes = new AccessIdentifier (ValidAccess);
			_Categories.Add (Name, category);
		}

		/// <summary>
		/// Throws KeyNotFoundException if Category was never added through AddCategory, while the
		/// role is created on demand.
		/// </summary>
		public void AddGrantedPermission (string Category, string RoleName, string Resource, string[] Access) {
			GetRoleDefinition (Category, RoleName).GrantedPermissions.Add (CreatePermission<GrantedPermission> (Resource, Access));
		}

		public void AddDeniedPermission (string Category, string RoleName, string Resource, string[] Access) {
			GetRoleDefinition (Category, RoleName).DeniedPermissions.Add (CreatePermission<DeniedPermission> (Resource, Access));
		}

		/// <summary>
		///		Returns the role's definition within the category, created on first use.
		/// </summary>
		private RoleDefinition GetRoleDefinition (string Category, string RoleName) {
			// Uses the indexer, so an unknown category throws here rather than being created.
			PermissionCategory category = _Categories[Category];
			RoleDefinition definition = category.GetRoleDefinition (RoleName);
			if (definition == null) {
				definition = new RoleDefinition (RoleName);
				category.AddRoleDefinition (definition);
			}
			return definition;
		}

		/// <summary>
		/// The new() constraint lets this one helper build either a GrantedPermission or a
		/// DeniedPermission, each with its own identifiers made from the raw strings.
		/// </summary>
		private static T CreatePermission<T> (string Resource, string[] Access) where T : Permission, new () {
			T permission = new T ();
			permission.Resource = new ResourceIdentifier (Resource);
			permission.Access = new AccessIdentifier (Access);
			return permission;
		}
	}
}
