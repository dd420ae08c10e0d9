// STAND-IN for the Sage 100 (MAS 90/200) ProvideX COM objects: the late-bound base every stand-in
// object shares. The host's objects are IDispatch servers; here they implement IReflect so that a
// late-bound caller (IReflect.InvokeMember) reaches methods n<Name>(...) and properties
// s<Field> / n<Field> / o<Object> by name, case-insensitively. By-ref arguments are written back
// into the caller's argument array.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace ProvideX
{
    public abstract class PvxObject : IReflect
    {
        private readonly Dictionary<string, Func<object[], object>> _methods =
            new Dictionary<string, Func<object[], object>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Text of the last failure, read by callers as the property sLastErrorMsg.</summary>
        public string LastErrorMsg { get; protected internal set; } = string.Empty;

        /// <summary>Name shown in "unknown member" errors.</summary>
        protected abstract string ObjectName { get; }

        protected void Method(string name, Func<object[], object> body)
        {
            _methods[name] = body;
        }

        /// <summary>Reads a property; false when the object has no such property.</summary>
        protected abstract bool TryGetProperty(string name, out object value);

        /// <summary>Returns 0 after recording the reason, the host's failure convention.</summary>
        protected internal int Fail(string message)
        {
            LastErrorMsg = message ?? string.Empty;
            return 0;
        }

        internal object Dispatch(string name, object[] args)
        {
            if (args == null)
                args = new object[0];
            Func<object[], object> body;
            if (_methods.TryGetValue(name, out body))
                return body(args);

            object value;
            if (args.Length == 0 && TryGetProperty(name, out value))
                return value;

            throw new MissingMemberException(ObjectName, name);
        }

        #region IReflect
        public object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args,
                                   ParameterModifier[] modifiers, CultureInfo culture, string[] namedParameters)
        {
            PvxObject obj = target as PvxObject ?? this;
            return obj.Dispatch(name, args);
        }

        public Type UnderlyingSystemType
        {
            get { return GetType(); }
        }

        public FieldInfo GetField(string name, BindingFlags bindingAttr) { return null; }
        public FieldInfo[] GetFields(BindingFlags bindingAttr) { return new FieldInfo[0]; }
        public MemberInfo[] GetMember(string name, BindingFlags bindingAttr) { return new MemberInfo[0]; }
        public MemberInfo[] GetMembers(BindingFlags bindingAttr) { return new MemberInfo[0]; }
        public MethodInfo GetMethod(string name, BindingFlags bindingAttr) { return null; }
        public MethodInfo GetMethod(string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers) { return null; }
        public MethodInfo[] GetMethods(BindingFlags bindingAttr) { return new MethodInfo[0]; }
        public PropertyInfo GetProperty(string name, BindingFlags bindingAttr) { return null; }
        public PropertyInfo GetProperty(string name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers) { return null; }
        public PropertyInfo[] GetProperties(BindingFlags bindingAttr) { return new PropertyInfo[0]; }
        #endregion

        #region argument helpers
        protected static string Str(object[] args, int i)
        {
            if (args == null || i >= args.Length || args[i] == null || args[i] is DBNull)
                return string.Empty;
            return Convert.ToString(args[i], CultureInfo.InvariantCulture);
        }

        protected static int Int(object[] args, int i)
        {
            if (args == null || i >= args.Length || args[i] == null)
                return 0;
            if (args[i] is string)
            {
                int n;
                return int.TryParse((string)args[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
            }
            return Convert.ToInt32(args[i], CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
