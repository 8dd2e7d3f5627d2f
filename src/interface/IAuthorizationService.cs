namespace com.mivenia.framework.authorization.@interface
{
    /// <summary>
    /// The authorization service, which also tells whether a user has a role.
    /// </summary>
    public interface IAuthorizationService : IMiveniaFamilyAuthorizationService
    {
        bool IsInRole(string userId, string role);
    }
}
