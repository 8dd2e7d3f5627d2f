using System.Collections.Generic;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.evaluation {
	/// <summary>
	///		This class represents the definitions of permissions and the valid
	///		Access-String for a given category and its resources.
	/// </summary>
	public class PermissionCategory {
		private static readonly ILog _Log = LogManager.GetLogger ();

		private readonly string _Name;

		/// <summary>
		/// Stays null until a value is assigned, because the constructor does not set it.
		/// </summary>
		private AccessIdentifier _ValidAccessModes;

		/// <summary>
		///		Holds the roles which are defined within the current category.
		///		The Key of the dictionary is the name of the <see cref="RoleDefinition" />.
		/// </summary>
		private readonly IDictionary<string, RoleDefinition> _RoleDefinitions;

		/// <summary>
		///		Creates a new PermissionCategory.
		/// </summary>
		/// <param name="Name">The name of the permission category.</param>
		public PermissionCategory (string Name) {
			this._Name = Name;
			// The initial capacity of 63 only presizes the table. It does not limit how many roles
			// a category may hold.
			this._RoleDefinitions = new Dictionary<string, RoleDefinition> (63);
		}

		/// <summary>
		///		Gets the name of the current permission category.
		/// </summary>
		public string Name {
			get { return _Name; }
		}

		/// <summary>
		///		Gets and sets the <see cref="AccessIdentifier" /> which
		///		defines the valid access modes for the governed resources.
		/// </summary>
		public AccessIdentifier ValidAccessModes {
			get { return _ValidAccessModes; }
			set { _ValidAccessModes = value; }
		}

		/// <summary>
		///		Gets an ICollection containing all <see cref="RoleDefinition" />
		///		object holding permissionsdefinitions for the current category.
		/// </summary>
		public ICollection<RoleDefinition> RoleDefinitions {
			// This returns the dictionary's live value collection, so it reflects later changes to
			// the category's roles and is not a snapshot.
			get { return _RoleDefinitions.Values; }
		}

		public void AddRoleDefinition (RoleDefinition Definition) {
			_RoleDefinitions.Add (Definition.Name, Definition);
		}

		/// <summary>
		///		Returns the <see cref="RoleDefinition" /> with the given name, or null.
		/// </summary>
		public RoleDefinition GetRoleDefinition (string Name) {
			RoleDefinition definition;
			_RoleDefinitions.TryGetValue (Name, out definition);
			return definition;
		}

		/// <summary>
		///		Returns true if the access mode is valid in this category and the role is granted it
		///		on the resource.
		/// </summary>
		public bool IsGranted (string RoleName, string Resource, string Access) {
			RoleDefinition definition = GetRoleDefinition (RoleName);
			return definition != null && ValidAccessModes.Matches (Access) && definition.IsGranted (Resource, Access);
		}
	}
}
