/*
 * Sets a ReactiveObject property named by a lambda through reflection. It raises change
 * notification only when the value differs, and returns whether a change happened.
 */
using System.Collections.Generic;
using System;
using System.Linq.Expressions;
using System.Reflection;
using ReactiveUI;

namespace Suica.ViewModel.Extensions;

public static class ReactiveObjectExtensions
{
    public static bool RaiseAndSetIfChangedProperty<TObject, TMember>(
        this TObject self,
        Expression<Func<TObject, TMember>> expression,
        TMember newValue)
        where TObject : ReactiveObject
    {
        // The lambda body must be a member access such as x => x.Name. Any other body throws
        // InvalidCastException.
        var memberExpression = (MemberExpression)expression.Body;
        var propertyName = memberExpression.Member.Name;

        // The lookup uses the runtime type and finds public properties only.
        var propertyInfo = self.GetType().GetProperty(propertyName);
        var member = (TMember)propertyInfo.GetValue(self);

        // Assigning an equal value returns false and raises no notification.
        if (!EqualityComparer<TMember>.Default.Equals(member, newValue))
        {
            propertyInfo.SetValue(self, newValue);
            // Notification comes after SetValue, so handlers read the new value.
            self.RaisePropertyChanged(propertyName);
            return true;
        }

        return false;
    }
}
