using System.Collections.Generic;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.evaluation {
	/// <summary>
	///		This class represents an access identifier for a permission.
	/// 
	///		Example:
	///		<permission resource="Car" access="Fast.*" />
	/// 
	///		Would represent the Access-Definition:Fast.*
	/// </summary>
	public class AccessIdentifier {
		private static readonly ILog _Log = LogManager.GetLogger ();

		/// <summary>
		/// Each entry is one access mode taken from the access definition.
		/// </summary>
		private readonly string[] _Identifiers;

		public AccessIdentifier (string[] Identifiers) {
			this._Identifiers = Identifiers;
		}

		private IEnumerable<string> AccessModes {
			// Exposes the array itself without copying it.
			get { return _Identifiers; }
		}

		/// <summary>
		///		Returns true if one of the access modes matches the requested one,
		///		segment by segment as a <see cref="ResourceIdentifier" /> does.
		/// </summary>
		public bool Matches (string AccessMode) {
			foreach (string mode in AccessModes) {
				if (new ResourceIdentifier (mode).Matches (AccessMode))
					return true;
			}
			return false;
		}
	}
}
