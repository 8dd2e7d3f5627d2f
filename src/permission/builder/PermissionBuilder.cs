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
		/// Keyed by category name, and exposed directly through Categories, so callers can change
		/// the builder's contents.
		/// </summary>
		private readonly IDictionary<string, PermissionCategory> _Categories;

		/// <summary>
		///		Gets an IDictionary containing all permission categories which are built
		///		by the <see cref="PermissionBuilder" />.
		/// </summary>
		public IDictionary<string, PermissionCategory> Categories {
			// Returns the builder's own dictionary rather than a copy.
			get { return _Categories; }
		}
	}
}
