/*
 * Matches dot-separated resource names against a pattern in which a "*" segment stands for any
 * single segment. The pattern is split once in the constructor, and each requested name is split
 * on every call.
 */
using com.mivenia.framework.common.logging;
namespace com.mivenia.framework.authorization.permission.evaluation
{
    public class ResourceIdentifier
    {
        private const char RESOURCE_SEPARATOR = '.';
        private const string RESOURCE_WILDCARD = "*";
        private static readonly ILog log = LogFactory.GetLogger(typeof(ResourceIdentifier));

        private readonly string[] resources;

        public ResourceIdentifier(string resource)
        {
            resources = resource.Split(RESOURCE_SEPARATOR);
        }

        /// <summary>
        /// True when the requested name has as many segments and each segment is equal or wildcarded.
        /// </summary>
        public bool Matches(string resource)
        {
            string[] requested = resource.Split(RESOURCE_SEPARATOR);
            // A wildcard covers exactly one segment, so "a.*" does not match "a.b.c".
            if (requested.Length != resources.Length)
            {
                return false;
            }
            for (int i = 0; i < resources.Length; i++)
            {
                // Comparison is ordinal and case-sensitive. For example, "menu.*.open" matches
                // "menu.file.open" but not "menu.file.close".
                if (resources[i] != RESOURCE_WILDCARD && resources[i] != requested[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
