namespace com.mivenia.framework.authorization.messages
{
    /// <summary>
    /// Message texts of the authorization library, formatted through the framework's i18n formatter.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// {0} is the path of the role file.
        /// </summary>
        public const string ROLE_FILE_NOT_LOADED = "The role file '{0}' could not be loaded.";
    }
}
