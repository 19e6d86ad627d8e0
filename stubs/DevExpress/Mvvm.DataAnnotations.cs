/*
 * Stand-in for DevExpress.Mvvm.DataAnnotations: the mark on view models whose public virtual
 * auto-properties should raise change notification (see ViewModelSource).
 */
using System;

namespace DevExpress.Mvvm.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class POCOViewModelAttribute : Attribute
    {
    }
}
