/*
 * Declares a business service contract for asking whether dialogs, controls and menu items are
 * visible or enabled, and whether a use case may run. It also holds the current user role and
 * raises an event when authorization changes.
 */
using System;

using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.framework.authorization.@interface
{
    public interface IMiveniaFamilyAuthorizationService : IBusinessService
    {
        bool IsDialogVisible(string dialogName);
        bool IsControlVisible(string controlName);
        bool IsControlEnabled(string controlName);
        bool IsMenuEnabled(string menuItemKey);
        bool IsMenuVisible(string menuItemKey);
        bool CanExecuteUsecase(string usecaseName);
        string CurrentUserRole { get; set; }
        event EventHandler AuthorizationChanged;
    }
}
