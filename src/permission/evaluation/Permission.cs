using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.evaluation {
	/// <summary>
	///		This is an abstract base class for all permissions used
	///		by the authorization service.
	/// </summary>
	public abstract class Permission {
		/// <summary>
		/// Both identifiers stay null until they are assigned, because this base class has no
		/// constructor that sets them.
		/// </summary>
		private ResourceIdentifier _Resource;
		private AccessIdentifier _Access;

		public ResourceIdentifier Resource {
			get { return _Resource; }
			set { _Resource = value; }
		}

		public AccessIdentifier Access {
			get { return _Access; }
			set { _Access = value; }
		}

		/// <summary>
		///		Returns true if both the resource and the access mode match this permission.
		/// </summary>
		public bool Covers (string ResourceName, string AccessMode) {
			return Resource.Matches (ResourceName) && Access.Matches (AccessMode);
		}
	}
}
