// Stand-in for MvvmCross's fluent binding API (MvvmCross 6.x): CreateBindingSet, MvxFluentBindingDescriptionSet and
// MvxFluentBindingDescription. Views are plain here: the descriptions bind nothing when applied.
using System;
using System.Linq.Expressions;
using MvvmCross.Converters;

namespace MvvmCross.Binding.BindingContext
{
    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwningTarget, TSource> CreateBindingSet<TOwningTarget, TSource>(this TOwningTarget view)
            where TOwningTarget : class, IMvxBindingContextOwner
            => new MvxFluentBindingDescriptionSet<TOwningTarget, TSource>();

        public static void DelayBind(this IMvxBindingContextOwner owner, Action action) => owner.BindingContext.DelayBind(action);
    }

    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> where TOwningTarget : class, IMvxBindingContextOwner
    {
        public MvxFluentBindingDescription<TOwningTarget, TSource> Bind() => new MvxFluentBindingDescription<TOwningTarget, TSource>();

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
            => new MvxFluentBindingDescription<TChildTarget, TSource>();

        public void Apply() { }
    }

    public class MvxFluentBindingDescription<TTarget, TSource> where TTarget : class
    {
        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName) => this;
        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath) => this;
        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty) => this;
        public MvxFluentBindingDescription<TTarget, TSource> OneWay() => this;
        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() => this;
        public MvxFluentBindingDescription<TTarget, TSource> OneTime() => this;
        public MvxFluentBindingDescription<TTarget, TSource> CommandParameter(object parameter) => this;
        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null) => this;
        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null) => this;

        /// <summary>Starts the next description of the same set (a chained set).</summary>
        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
            => new MvxFluentBindingDescription<TChildTarget, TSource>();

        public void Apply() { }
    }
}
