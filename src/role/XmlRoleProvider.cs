using System;
using System.Xml;

using com.mivenia.framework.authorization.messages;
using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.common.exception;
using com.mivenia.framework.common.i18n;
using com.mivenia.framework.common.logging;
using System.Threading;

namespace com.mivenia.framework.authorization.role
{
    /// <summary>
    /// Role provider that reads user and role assignments from an XML document.
    /// </summary>
    public class XmlRoleProvider : IRoleProvider
    {
        #region Constants
        private const string ELEM_USER = "user";
        private const string ELEM_ROLE = "role";
        private const string ATTR_ID = "id";
        #endregion

        #region Private Class Members
        private static readonly ILog log = LogFactory.GetLogger(typeof(XmlRoleProvider));
        private readonly string userIdAttribute;
        private readonly string roleIdElement;
        private XmlDocument xmlDoc;
        /// <summary>
        /// Recorded modification time, kept so HasChanged can tell whether the XML source must be
        /// reloaded.
        /// </summary>
        private DateTime lastModifiedAt;
        /// <summary>
        /// Reader-writer lock guarding xmlDoc, so lookups can share read access while a reload
        /// takes write access.
        /// </summary>
        private readonly ReaderWriterLock rwl;
        #endregion
    }
}
