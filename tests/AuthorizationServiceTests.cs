/*
 * Checks the service built from the example's permission and role files. The tests cover the six
 * questions for the current role, role membership, the AuthorizationChanged event and the answer
 * when no role is current. Each test calls Create, which builds a fresh service over new temporary
 * copies of both files, so tests share no state.
 */
using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.authorization.permission.evaluation;
using com.mivenia.framework.authorization.role;
using Xunit;

namespace com.mivenia.framework.authorization.tests
{
    public class AuthorizationServiceTests
    {
        private static IAuthorizationService Create()
        {
            // XmlRoleProvider takes a path, so the roles text is written to a temp file first; the
            // permission helper does the same internally.
            return new AuthorizationService(TestFiles.PermissionProvider(TestFiles.Example("permissions.xml")),
                new XmlRoleProvider(TestFiles.Write(TestFiles.Example("roles.xml"))));
        }

        [Fact]
        public void AnswersTheSixQuestionsForTheCurrentRole()
        {
            IAuthorizationService service = Create();
            service.CurrentUserRole = "Clerk";
            Assert.True(service.IsDialogVisible("Customer"));
            Assert.True(service.IsControlVisible("Customer.Delete"));
            Assert.True(service.IsControlEnabled("Customer.Edit"));
            // The same control is visible yet not enabled, so each access mode gets its own
            // answer.
            Assert.False(service.IsControlEnabled("Customer.Delete"));
            Assert.True(service.IsMenuVisible("Customer"));
            Assert.False(service.IsMenuEnabled("Customer"));
            Assert.True(service.CanExecuteUsecase("Order.Create"));
            // Switching the role changes the next answer without rebuilding the service.
            service.CurrentUserRole = "Manager";
            Assert.False(service.IsDialogVisible("Customer"));
        }

        [Fact]
        public void IsInRoleAsksTheRoleProvider()
        {
            IAuthorizationService service = Create();
            Assert.True(service.IsInRole("bob", "Clerk"));
            Assert.False(service.IsInRole("bob", "Manager"));
        }

        [Fact]
        public void NewRoleRaisesAuthorizationChanged()
        {
            IAuthorizationService service = Create();
            int raised = 0;
            service.AuthorizationChanged += delegate { raised++; };
            service.CurrentUserRole = "Clerk";
            // The same role is set a second time, and the test expects one raise in total, so
            // repeating the current role raises nothing.
            service.CurrentUserRole = "Clerk";
            Assert.Equal(1, raised);
        }

        [Fact]
        public void NoCurrentRoleAnswersFalse()
        {
            // With no CurrentUserRole set, the question is expected to answer false rather than
            // throw.
            Assert.False(Create().IsDialogVisible("Customer"));
        }
    }
}
