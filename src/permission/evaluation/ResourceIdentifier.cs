using com.mivenia.framework.common.logging;
namespace com.mivenia.framework.authorization.permission.evaluation
{
    public class ResourceIdentifier
    {
        /// <summary>
        /// Resource names are dotted paths; this separator splits them into the segments held in
        /// resources.
        /// </summary>
        private const char RESOURCE_SEPARATOR = '.';
        /// <summary>
        /// A segment equal to this wildcard stands for any segment in that position.
        /// </summary>
        private const string RESOURCE_WILDCARD = "*";
        private static readonly ILog log = LogFactory.GetLogger(typeof(ResourceIdentifier));

        private readonly string[] resources;
    }
}
