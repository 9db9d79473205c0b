// Stand-in for the Boo script runtime's helpers (Boo.Lang, Boo.Lang.Runtime), which no package
// registry serves here: the operators that the scripts call, on boxed numbers and strings.
using System;

namespace Boo.Lang
{
    // The namespace exists for the scripts' using lines.
    internal static class Namespace
    {
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;

        static bool IsNumber(object value) => value is int or long or short or byte or float or double or decimal;

        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            return Equals(lhs, rhs);
        }

        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            return toType == typeof(string) ? value.ToString() : Convert.ChangeType(value, toType);
        }

        public static int UnboxInt32(object value) => Convert.ToInt32(value);

        public static bool ToBool(object value) => value switch
        {
            null => false,
            bool b => b,
            string s => s.Length > 0,
            _ when IsNumber(value) => Convert.ToDouble(value) != 0,
            _ => true
        };

        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
        {
            bool integers = lhs is int && rhs is int;
            double a = Convert.ToDouble(lhs), b = Convert.ToDouble(rhs);
            switch (operatorName)
            {
                case "op_GreaterThan": return a > b;
                case "op_LessThan": return a < b;
                case "op_Subtraction": return integers ? (object)((int)lhs - (int)rhs) : a - b;
                case "op_Addition": return integers ? (object)((int)lhs + (int)rhs) : a + b;
                // Other operators throw here, while the Boo runtime resolves any operator, such as
                // op_Multiply, on numbers.
                default: throw new MissingMethodException("RuntimeServices", operatorName);
            }
        }
    }
}
