/*
 * Tests PermissionCategory.IsGranted on the example's table, and XmlPermissionProvider's schema
 * validation and change detection. xUnit creates a new instance of the class for each test, so the
 * field initializer loads a fresh table from a new temp copy every time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Schema;
using com.mivenia.framework.authorization.permission.evaluation;
using com.mivenia.framework.authorization.permission.provider;
using Xunit;

namespace com.mivenia.framework.authorization.tests
{
    /// <summary>
    /// The rules, on the example's table as XmlPermissionProvider builds it, and the provider's loading.
    /// </summary>
    public class PermissionTests
    {
        /// <summary>
        /// Loading runs during construction, so a failure here fails every test in the class.
        /// </summary>
        private readonly IDictionary<string, PermissionCategory> table =
            TestFiles.PermissionProvider(TestFiles.Example("permissions.xml")).LoadPermissions();

        [Fact]
        public void WildcardStandsForOneSegmentOfTheSameCount()
        {
            Assert.True(table["Control"].IsGranted("Clerk", "Customer.Edit", "Visible"));
            // Customer.Edit matches but Customer.Edit.Save does not: an extra segment breaks the
            // match even where the leading segments agree.
            Assert.False(table["Control"].IsGranted("Clerk", "Customer.Edit.Save", "Visible"));
            Assert.False(table["Control"].IsGranted("Clerk", "Order.Edit", "Visible"));
        }

        [Fact]
        public void AccessModeMustBeListedAndValidInTheCategory()
        {
            Assert.True(table["Control"].IsGranted("Clerk", "Order.Total", "Visible"));
            // Order.Total is granted Visible but not Enabled, so each access mode must be granted
            // on its own.
            Assert.False(table["Control"].IsGranted("Clerk", "Order.Total", "Enabled"));
            Assert.True(table["Control"].IsGranted("Clerk", "Customer.Edit", "Enabled"));
            // Delete is refused on a resource that is granted other modes, which matches the
            // test's rule that the mode must be listed and valid in the category.
            Assert.False(table["Control"].IsGranted("Clerk", "Customer.Edit", "Delete"));
            Assert.False(table["Menu"].IsGranted("Clerk", "Customer", "Enabled"));
        }

        [Fact]
        public void DeniedWinsAndNoRuleGrantsNothing()
        {
            // Customer.Delete is refused Enabled while Customer.Edit is granted it, which is the
            // denied-wins case the test names.
            Assert.False(table["Control"].IsGranted("Clerk", "Customer.Delete", "Enabled"));
            Assert.False(table["Dialog"].IsGranted("Clerk", "Order", "Visible"));
            // A different role gets nothing from the Clerk's rules; with no matching rule the
            // answer is false.
            Assert.False(table["Dialog"].IsGranted("Manager", "Customer", "Visible"));
        }

        [Fact]
        public void FileBreakingTheSchemaIsRefused()
        {
            // Both invalid documents are expected to throw XmlSchemaValidationException from the
            // lambda instead of yielding a table.
            Assert.Throws<XmlSchemaValidationException>(() =>
                TestFiles.PermissionProvider("<permissions><user /></permissions>").LoadPermissions());
            Assert.Throws<XmlSchemaValidationException>(() => TestFiles.PermissionProvider(
                "<permissions><role name='Clerk'><granted><permission category='Dialog' access='Visible' /></granted></role></permissions>").LoadPermissions());
        }

        [Fact]
        public void HasChangedOnceTheFileTimeDiffers()
        {
            XmlPermissionProvider provider = TestFiles.PermissionProvider(TestFiles.Example("permissions.xml"));
            // Loading records the file time that HasChanged compares against, so it must come
            // first.
            provider.LoadPermissions();
            Assert.False(provider.HasChanged());
            // Moving the write time a minute ahead makes it differ from the recorded time without
            // rewriting the file.
            File.SetLastWriteTime(provider.PermissionFilename, DateTime.Now.AddMinutes(1));
            Assert.True(provider.HasChanged());
        }
    }
}
