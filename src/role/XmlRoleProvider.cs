/*
 * Supplies user roles from an XML file in which user elements carry an id attribute and contain
 * role elements with their own id. The constructor loads the file. GetRoles reads the cached
 * document under a reader lock, while Refresh reloads it under a writer lock, so no lookup runs
 * during the swap. HasChanged compares the file's write time with the one recorded at the last
 * successful load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using com.mivenia.framework.authorization.messages;
using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.common.exception;
using com.mivenia.framework.common.i18n;
using com.mivenia.framework.common.logging;
using System.Threading;

namespace com.mivenia.framework.authorization.role
{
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
        private DateTime lastModifiedAt;
        private readonly ReaderWriterLock rwl;
        private readonly string fileName;
        #endregion

        /// <summary>
        /// Creates the provider and loads the roles from the XML file.
        /// </summary>
        /// <param name="fileName">The path of the XML file holding the users and their roles</param>
        public XmlRoleProvider(string fileName)
        {
            this.fileName = fileName;
            userIdAttribute = ATTR_ID;
            roleIdElement = ELEM_ROLE;
            rwl = new ReaderWriterLock();
            Load();
        }

        public IList<string> GetRoles(string userId)
        {
            IList<string> roles = new List<string>();
            // Several lookups may hold the reader lock at once; Refresh waits until all of them
            // release it.
            rwl.AcquireReaderLock(Timeout.Infinite);
            try
            {
                // Every user element with a matching id adds its roles, so duplicate entries
                // merge, and an unknown id yields an empty list.
                foreach (XmlElement user in xmlDoc.GetElementsByTagName(ELEM_USER))
                {
                    if (user.GetAttribute(userIdAttribute) == userId)
                    {
                        // GetElementsByTagName searches all descendants, not only direct children.
                        foreach (XmlElement role in user.GetElementsByTagName(roleIdElement))
                        {
                            // A role element without an id adds an empty string.
                            roles.Add(role.GetAttribute(ATTR_ID));
                        }
                    }
                }
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
            return roles;
        }

        public void Refresh()
        {
            rwl.AcquireWriterLock(Timeout.Infinite);
            try
            {
                Load();
            }
            finally
            {
                rwl.ReleaseWriterLock();
            }
        }

        public bool HasChanged()
        {
            // Runs without the lock; any difference in write time, earlier or later, counts as a
            // change.
            return File.GetLastWriteTime(fileName) != lastModifiedAt;
        }

        /// <summary>
        /// Reads the file into xmlDoc; a missing or malformed file throws a FrameworkException.
        /// </summary>
        private void Load()
        {
            // Only IOException and XmlException are logged and wrapped, and other exceptions
            // propagate unchanged. On failure, xmlDoc and lastModifiedAt keep their previous
            // values.
            try
            {
                // The time is read before parsing, so an edit made during the load leaves a newer
                // write time that HasChanged reports later.
                DateTime modified = File.GetLastWriteTime(fileName);
                XmlDocument document = new XmlDocument();
                document.Load(fileName);
                xmlDoc = document;
                lastModifiedAt = modified;
            }
            catch (Exception e) when (e is IOException || e is XmlException)
            {
                string message = MessageFormatter.Format(Messages.ROLE_FILE_NOT_LOADED, fileName);
                log.Error(message, e);
                throw new FrameworkException(message, e);
            }
        }
    }
}
