/*
 * Declares a Permission subtype that adds nothing beyond a static logger.
 */
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.evaluation
{
    public class GrantedPermission : Permission
    {
        private static readonly ILog log = LogFactory.GetLogger(typeof(GrantedPermission));
    }
}
