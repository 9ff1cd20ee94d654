// Stand-in for the binding helpers of GalaSoft.MvvmLight (MvvmLightLibs), which no registry here serves: only the members pribeRel calls.
// Paths (() => a.B.C, or an object and a property name) are read and written by reflection and observed through
// INotifyPropertyChanged of every object along them; a null object on the way yields the fallback value.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;

namespace GalaSoft.MvvmLight.Helpers
{
    public enum BindingMode
    {
        Default, OneTime, OneWay, TwoWay
    }

    public abstract class Binding
    {
        public abstract event EventHandler ValueChanged;
        public abstract void Detach();
        public abstract void ForceUpdateValueFromSourceToTarget();
        public abstract void ForceUpdateValueFromTargetToSource();
    }

    public class Binding<TSource, TTarget> : Binding
    {
        private readonly BindingPath _source;
        private readonly BindingPath _target;
        private readonly TSource _fallbackValue;
        private readonly TSource _targetNullValue;
        private readonly List<Action> _sourceChangedActions = new List<Action>();
        private bool _copying;
        private bool _detached;

        // The paths are evaluated from the expressions themselves; source and target only name the bound objects.
        public Binding(object source, Expression<Func<TSource>> sourcePropertyExpression, object target = null, Expression<Func<TTarget>> targetPropertyExpression = null,
            BindingMode mode = BindingMode.Default, TSource fallbackValue = default, TSource targetNullValue = default)
        {
            _source = new BindingPath(sourcePropertyExpression);
            _target = targetPropertyExpression == null ? null : new BindingPath(targetPropertyExpression);
            _fallbackValue = fallbackValue;
            _targetNullValue = targetNullValue;
            if (mode != BindingMode.OneTime)
                _source.Attach(OnSourceChanged);
            if (mode == BindingMode.TwoWay)
                _target?.Attach(ForceUpdateValueFromTargetToSource);
            ForceUpdateValueFromSourceToTarget();
        }

        // The named property (or field) of source, as the path () => source.Name.
        public Binding(object source, string sourcePropertyName, BindingMode mode = BindingMode.Default, TSource fallbackValue = default, TSource targetNullValue = default)
            : this(source, Expression.Lambda<Func<TSource>>(Expression.Convert(Expression.PropertyOrField(Expression.Constant(source), sourcePropertyName), typeof(TSource))),
                null, null, mode, fallbackValue, targetNullValue)
        {
        }

        public Binding(Expression<Func<TSource>> sourcePropertyExpression, Expression<Func<TTarget>> targetPropertyExpression = null,
            BindingMode mode = BindingMode.Default, TSource fallbackValue = default, TSource targetNullValue = default)
            : this(null, sourcePropertyExpression, null, targetPropertyExpression, mode, fallbackValue, targetNullValue)
        {
        }

        public override event EventHandler ValueChanged;

        // Runs the callback now and after every change of the source property.
        public Binding<TSource, TTarget> WhenSourceChanges(Action callback)
        {
            _sourceChangedActions.Add(callback ?? throw new ArgumentNullException(nameof(callback)));
            callback();
            return this;
        }

        public override void Detach()
        {
            _detached = true;
            _source.Detach();
            _target?.Detach();
        }

        public override void ForceUpdateValueFromSourceToTarget()
        {
            Copy(() =>
            {
                object value = _source.TryGetValue(out var raw) ? BindingPath.Coerce(raw, typeof(TSource)) : _fallbackValue;
                _target.SetValue(value ?? _targetNullValue);
            });
        }

        public override void ForceUpdateValueFromTargetToSource()
        {
            Copy(() =>
            {
                if (_target.TryGetValue(out var value))
                    _source.SetValue(BindingPath.Coerce(value, typeof(TTarget)));
            });
        }

        // The flag keeps a copy from echoing back through the change event it raises on the other side.
        private void Copy(Action copy)
        {
            if (_target == null || _copying || _detached)
                return;
            _copying = true;
            try
            {
                copy();
            }
            finally
            {
                _copying = false;
            }
        }

        private void OnSourceChanged()
        {
            if (_detached)
                return;
            ForceUpdateValueFromSourceToTarget();
            foreach (var action in _sourceChangedActions.ToArray())
                action();
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public static class ExtensionsCommon
    {
        public static Binding<TSource, TSource> SetBinding<TSource>(this object owner, Expression<Func<TSource>> sourcePropertyExpression,
            BindingMode mode = BindingMode.Default, TSource fallbackValue = default, TSource targetNullValue = default)
            => new Binding<TSource, TSource>(sourcePropertyExpression, null, mode, fallbackValue, targetNullValue);

        public static Binding<TSource, TSource> SetBinding<TSource>(this object owner, object source, Expression<Func<TSource>> sourcePropertyExpression,
            BindingMode mode = BindingMode.Default, TSource fallbackValue = default, TSource targetNullValue = default)
            => new Binding<TSource, TSource>(source, sourcePropertyExpression, null, null, mode, fallbackValue, targetNullValue);

        public static Binding<TSource, TTarget> SetBinding<TSource, TTarget>(this object owner, Expression<Func<TSource>> sourcePropertyExpression, object target,
            Expression<Func<TTarget>> targetPropertyExpression, BindingMode mode = BindingMode.Default, TSource fallbackValue = default, TSource targetNullValue = default)
            => new Binding<TSource, TTarget>(owner, sourcePropertyExpression, target, targetPropertyExpression, mode, fallbackValue, targetNullValue);
    }

    // A chain root.m1.m2...mn of properties/fields.
    internal sealed class BindingPath
    {
        private readonly Func<object> _root;
        private readonly MemberInfo[] _members;
        private readonly List<(INotifyPropertyChanged Owner, PropertyChangedEventHandler Handler)> _hooks = new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
        private Action _changed;

        public BindingPath(LambdaExpression expression)
        {
            var members = new List<MemberInfo>();
            var node = Unwrap(expression.Body);
            for (; node is MemberExpression member && member.Expression != null; node = Unwrap(member.Expression))
                members.Insert(0, member.Member);
            if (members.Count == 0)
                throw new ArgumentException("A binding path must be a chain of instance properties or fields: " + expression, nameof(expression));

            var root = node is ConstantExpression constant ? constant.Value : null;
            _root = node is ConstantExpression ? () => root : Expression.Lambda<Func<object>>(Expression.Convert(node, typeof(object))).Compile();
            _members = members.ToArray();
        }

        public bool TryGetValue(out object value) => Walk(_members.Length, out value);

        public void SetValue(object value)
        {
            if (!Walk(_members.Length - 1, out var owner) || owner == null)
                return;
            if (_members[_members.Length - 1] is PropertyInfo property)
                property.SetValue(owner, Coerce(value, property.PropertyType));
            else if (_members[_members.Length - 1] is FieldInfo field)
                field.SetValue(owner, Coerce(value, field.FieldType));
        }

        // Subscribes to every object along the chain and calls changed when one of them changes its member of the chain.
        public void Attach(Action changed)
        {
            Detach();
            _changed = changed;
            var obj = _root();
            for (var i = 0; i < _members.Length && obj != null; i++)
            {
                if (obj is INotifyPropertyChanged owner)
                {
                    var index = i;
                    PropertyChangedEventHandler handler = (sender, e) => OnOwnerChanged(index, e.PropertyName);
                    // This handler is a strong reference from the owner, so the path and the
                    // binding whose callback it holds stay alive as long as the owner does, even
                    // when nothing else keeps the binding. MvvmLight's own bindings are held
                    // weakly, so a binding not kept in a field can stop updating once it is
                    // garbage-collected.
                    owner.PropertyChanged += handler;
                    _hooks.Add((owner, handler));
                }

                obj = i < _members.Length - 1 ? GetValue(_members[i], obj) : null;
            }
        }

        public void Detach()
        {
            foreach (var hook in _hooks)
                hook.Owner.PropertyChanged -= hook.Handler;
            _hooks.Clear();
        }

        public static object Coerce(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value == null && type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : value;
            var plain = Nullable.GetUnderlyingType(type) ?? type;
            if (plain.IsEnum)
                return value is string text ? Enum.Parse(plain, text) : Enum.ToObject(plain, value);
            return Convert.ChangeType(value, plain, CultureInfo.InvariantCulture);
        }

        private void OnOwnerChanged(int index, string propertyName)
        {
            if (!string.IsNullOrEmpty(propertyName) && propertyName != _members[index].Name)
                return;
            // A new intermediate object: follow the chain through it from now on.
            if (index < _members.Length - 1)
                Attach(_changed);
            _changed?.Invoke();
        }

        // Evaluates the first count members of the chain; false when an object on the way is null.
        private bool Walk(int count, out object obj)
        {
            obj = _root();
            for (var i = 0; i < count; i++)
            {
                if (obj == null)
                    return false;
                obj = GetValue(_members[i], obj);
            }

            return true;
        }

        private static object GetValue(MemberInfo member, object obj)
            => member is PropertyInfo property ? property.GetValue(obj) : ((FieldInfo)member).GetValue(obj);

        private static Expression Unwrap(Expression node)
        {
            while (node is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
                node = unary.Operand;
            return node;
        }
    }
}
