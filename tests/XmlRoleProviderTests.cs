/*
 * Tests XmlRoleProvider on temp copies of the example role file: the role list for each user, the
 * wrapping of load failures in FrameworkException, and reloading after the file changes.
 */
using System;
using System.IO;
using com.mivenia.framework.authorization.role;
using com.mivenia.framework.common.exception;
using Xunit;

namespace com.mivenia.framework.authorization.tests
{
    public class XmlRoleProviderTests
    {
        [Fact]
        public void GetRolesListsTheUsersRoles()
        {
            XmlRoleProvider provider = new XmlRoleProvider(TestFiles.Write(TestFiles.Example("roles.xml")));
            // Roles come back in this order, and a user with no entry gets an empty sequence
            // rather than an exception.
            Assert.Equal(new[] { "Clerk", "Manager" }, provider.GetRoles("alice"));
            Assert.Empty(provider.GetRoles("carol"));
        }

        [Fact]
        public void MissingOrMalformedFileThrowsTheFrameworkException()
        {
            string missing = Path.Combine(Path.GetTempPath(), "missing-roles.xml");
            // The constructor loads the file at once, so a missing file fails at construction; the
            // message includes the path and the original FileNotFoundException is kept as the
            // inner exception.
            FrameworkException e = Assert.Throws<FrameworkException>(() => new XmlRoleProvider(missing));
            Assert.Contains(missing, e.Message);
            Assert.IsType<FileNotFoundException>(e.InnerException);
            // An unclosed root element makes the XML malformed, and that failure is wrapped the
            // same way.
            Assert.Throws<FrameworkException>(() => new XmlRoleProvider(TestFiles.Write("<users>")));
        }

        [Fact]
        public void RefreshPicksUpTheRewrittenFile()
        {
            string path = TestFiles.Write(TestFiles.Example("roles.xml"));
            XmlRoleProvider provider = new XmlRoleProvider(path);
            Assert.False(provider.HasChanged());
            File.WriteAllText(path, "<users><user id='carol'><role id='Manager' /></user></users>");
            // The time is pushed ahead so the change shows even if the rewrite falls within the
            // file system's timestamp resolution.
            File.SetLastWriteTime(path, DateTime.Now.AddMinutes(1));
            Assert.True(provider.HasChanged());
            // Refresh reloads the file and takes its time as the new baseline, so HasChanged turns
            // false and carol's new role is seen.
            provider.Refresh();
            Assert.False(provider.HasChanged());
            Assert.Equal(new[] { "Manager" }, provider.GetRoles("carol"));
        }
    }
}
