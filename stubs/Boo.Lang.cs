// Replacement for Boo's runtime: the RuntimeServices members that src/Json.cs.cs calls, over the data that Eval gives.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang
{
    public class AbstractGenerator {}
}

namespace Boo.Lang.Runtime
{
    public class RuntimeServices {
        public static bool ToBool (object value)
        {
            return Convert.ToBoolean(value);
        }

        public static bool EqualityOperator (object lhs, object rhs)
        {
            return Equals(lhs, rhs);
        }

        public static object Coerce (object value, Type toType)
        {
            return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
        }

        public static object InvokeBinaryOperator (string operatorName, object lhs, object rhs)
        {
            double x = Convert.ToDouble(lhs), y = Convert.ToDouble(rhs);
            // Only op_LessThan and op_GreaterThan are handled, with both sides converted to
            // double; any other operator throws NotSupportedException, whereas Boo's runtime
            // dispatches other operators too.
            switch (operatorName) {
                case "op_LessThan": return x < y;
                case "op_GreaterThan": return x > y;
            }
            throw new NotSupportedException(operatorName);
        }

        public static object GetSlice (object target, string name, object[] args)
        {
            if (name.Length > 0)
                target = target.GetType().GetField(name).GetValue(target);
            if (args[0] is string key)
                return ((IDictionary<string, object>)target)[key];
            return ((object[])target)[(int)args[0]];
        }
    }
}
