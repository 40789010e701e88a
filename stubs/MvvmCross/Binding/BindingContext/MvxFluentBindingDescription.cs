// Stand-in for MvvmCross's fluent binding API (MvvmCross 6.x): CreateBindingSet, MvxFluentBindingDescriptionSet and
// MvxFluentBindingDescription. Applied descriptions become bindings of the owner's binding context, on its DataContext.
// A converter named by a string is found as MvvmCross registers them: the class name less "ValueConverter"/"Converter",
// in the loaded assemblies.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Converters;

namespace MvvmCross.Binding.BindingContext
{
    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwningTarget, TSource> CreateBindingSet<TOwningTarget, TSource>(this TOwningTarget view)
            where TOwningTarget : class, IMvxBindingContextOwner
            => new MvxFluentBindingDescriptionSet<TOwningTarget, TSource>(view);

        public static void DelayBind(this IMvxBindingContextOwner owner, Action action) => owner.BindingContext.DelayBind(action);

        public static void ClearAllBindings(this IMvxBindingContextOwner owner) => owner.BindingContext?.ClearAllBindings();
    }

    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> where TOwningTarget : class, IMvxBindingContextOwner
    {
        readonly List<IMvxApplicable> _descriptions = new List<IMvxApplicable>();

        public MvxFluentBindingDescriptionSet(TOwningTarget owner) { Owner = owner; }

        internal TOwningTarget Owner { get; }

        public MvxFluentBindingDescription<TOwningTarget, TSource> Bind() => Bind(Owner);

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
            => new MvxFluentBindingDescription<TChildTarget, TSource>(Owner, childTarget, _descriptions);

        public void Apply() => IMvxApplicable.ApplyAll(_descriptions);
    }

    internal interface IMvxApplicable
    {
        void ApplyOne();

        /// <summary>Applies every description of a set, then empties it.</summary>
        static void ApplyAll(List<IMvxApplicable> set)
        {
            foreach (var description in set.ToArray()) description.ApplyOne();
            set.Clear();
        }
    }

    public class MvxFluentBindingDescription<TTarget, TSource> : IMvxApplicable where TTarget : class
    {
        static readonly ConcurrentDictionary<string, IMvxValueConverter> NamedConverters = new ConcurrentDictionary<string, IMvxValueConverter>();

        readonly IMvxBindingContextOwner _owner;
        readonly List<IMvxApplicable> _set;
        readonly MvxBindingDescription _description;
        bool _applied;

        internal MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target, List<IMvxApplicable> set)
        {
            _owner = owner;
            _set = set;
            _set.Add(this);
            _description = new MvxBindingDescription { Target = target };
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName) { _description.TargetName = targetPropertyName; return this; }
        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath) => For(PathOf(targetPropertyPath.Body));
        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty) { _description.SourcePath = PathOf(sourceProperty.Body); return this; }
        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePath) { _description.SourcePath = sourcePath; return this; }
        public MvxFluentBindingDescription<TTarget, TSource> OneWay() { _description.Mode = MvxBindingMode.OneWay; return this; }
        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() { _description.Mode = MvxBindingMode.TwoWay; return this; }
        public MvxFluentBindingDescription<TTarget, TSource> OneTime() { _description.Mode = MvxBindingMode.OneTime; return this; }

        public MvxFluentBindingDescription<TTarget, TSource> CommandParameter(object parameter)
        {
            _description.CommandParameter = parameter;
            _description.HasCommandParameter = true;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            _description.Converter = converter;
            _description.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
            => WithConversion(NamedConverters.GetOrAdd(converterName, FindConverter), converterParameter);

        /// <summary>Starts the next description of the same set (a chained set).</summary>
        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
            => new MvxFluentBindingDescription<TChildTarget, TSource>(_owner, childTarget, _set);

        /// <summary>Applies every description of its set (the end of a chained set), as the set's Apply does.</summary>
        public void Apply() => IMvxApplicable.ApplyAll(_set);

        void IMvxApplicable.ApplyOne()
        {
            if (_applied) return;
            _applied = true;
            var context = _owner.BindingContext;
            _description.TargetName ??= MvxTargetBindingRegistry.DefaultNameFor(_description.Target.GetType());
            if (_description.TargetName == null)
            {
                MvxBindingLog.Warning($"Unable to bind: no default target for {_description.Target.GetType().Name}");
                return;
            }
            context.RegisterBinding(_description.Target, new MvxFullBinding(_description, context.DataContext));
        }

        static IMvxValueConverter FindConverter(string name)
        {
            var names = new[] { name + "ValueConverter", name + "Converter", name };
            // On the first use of a name, every loaded assembly is scanned and the first match is
            // used. The result is kept per name, even when it is null. MvvmCross instead fills its
            // converter registry during setup, only from the assemblies the setup lists.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                var type = types.FirstOrDefault(t => names.Contains(t.Name) && typeof(IMvxValueConverter).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
                if (type != null) return (IMvxValueConverter)Activator.CreateInstance(type);
            }
            MvxBindingLog.Warning($"Could not find value converter '{name}'");
            return null;
        }

        // "vm => vm.A.B[0].C" gives "A.B[0].C".
        static string PathOf(Expression expression)
        {
            switch (expression)
            {
                case UnaryExpression unary when unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked:
                    return PathOf(unary.Operand);
                case MemberExpression member:
                    var parent = PathOf(member.Expression);
                    return parent.Length == 0 ? member.Member.Name : parent + "." + member.Member.Name;
                case MethodCallExpression call when call.Method.Name == "get_Item" && call.Arguments.Count == 1:
                    return $"{PathOf(call.Object)}[{Evaluate(call.Arguments[0])}]";
                case BinaryExpression binary when binary.NodeType == ExpressionType.ArrayIndex:
                    return $"{PathOf(binary.Left)}[{Evaluate(binary.Right)}]";
                case ParameterExpression _:
                    return "";
                default:
                    throw new ArgumentException($"Unsupported binding path: {expression}");
            }
        }

        static object Evaluate(Expression expression) => expression is ConstantExpression constant ? constant.Value : Expression.Lambda(expression).Compile().DynamicInvoke();
    }
}
