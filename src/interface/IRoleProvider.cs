using System.Collections.Generic;

namespace com.mivenia.framework.authorization.@interface
{
    /// <summary>
    /// Provides a way for the authorization system to discover the roles that
    /// are assigned to a user and also to find out whether the underlying role
    /// repository has changed.
    /// </summary>
    public interface IRoleProvider
    {
        /// <summary>
        /// Returns the ids of the roles that are assigned to a user. This
        /// method may hit a database or may read from an XML or any other
        /// stream. It is guaranteed that the client session is authenticated
        /// before this method is called.
        /// </summary>
        /// <param name="userId">The id of the user for whom to find roles</param>
        /// <returns>Roles that are assigned to the user</returns>
        IList<string> GetRoles(string userId);

        /// <summary>
        /// The role provider that is providing authorization service to the
        /// client session should provide a way to refresh itself.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Whether the role provider should be refreshed or not.
        /// </summary>
        /// <returns>True, if the role provider needs to be refreshed</returns>
        bool HasChanged();
    }
}
