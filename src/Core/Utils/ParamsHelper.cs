using System;
using System.Collections;

namespace Core.Utils
{
    /// <summary>
    /// 从参数数组中取出类型化的参数. 成功返回string.Empty, 失败返回错误描述(同时记在LastGetParamError).
    /// 值类型允许数值之间、数值与枚举之间的转换; 其他类型必须一致.
    /// </summary>
    public static class ParamsHelper
    {
        public static string LastGetParamError { get; private set; }

        public static string GetParams<T1>(object[] list, out T1 p1)
        {
            return SetError(GetParam(list, 0, out p1));
        }

        public static string GetParams<T1, T2>(object[] list, out T1 p1, out T2 p2)
        {
            string err1 = GetParam(list, 0, out p1);
            string err2 = GetParam(list, 1, out p2);
            return SetError(err1 ?? err2);
        }

        public static T TryGetParam<T>(this object[] list, int index, ref string error, T def)
        {
            T value;
            string err = SetError(GetParam(list, index, out value));
            if (err.Length > 0)
            {
                error = err;
                return def;
            }
            return value;
        }

        public static T TryGetParam<T>(IList list, int index, T def)
        {
            if (list == null || index < 0 || index >= list.Count)
            {
                SetError(MissingError(index, typeof(T)));
                return def;
            }
            T value;
            if (SetError(Convert(list[index], index, out value)).Length > 0)
            {
                return def;
            }
            return value;
        }

        internal static string SetError(string error)
        {
            LastGetParamError = error ?? string.Empty;
            return LastGetParamError;
        }

        internal static string GetParam<T>(object[] list, int index, out T value)
        {
            if (list == null || index < 0 || index >= list.Length)
            {
                value = default(T);
                return MissingError(index, typeof(T));
            }
            return Convert(list[index], index, out value);
        }

        private static string MissingError(int index, Type type)
        {
            return "param[" + index + "] (" + type.Name + ") is missing";
        }

        private static string Convert<T>(object obj, int index, out T value)
        {
            value = default(T);
            if (obj is T)
            {
                value = (T)obj;
                return null;
            }

            Type type = typeof(T);
            if (obj == null)
            {
                if (!type.IsValueType || Nullable.GetUnderlyingType(type) != null)
                {
                    return null;
                }
                return "param[" + index + "] is null, " + type.Name + " expected";
            }

            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (IsNumber(obj.GetType()) && (IsNumber(target) || target.IsEnum))
            {
                try
                {
                    if (target.IsEnum)
                    {
                        value = (T)Enum.ToObject(target, System.Convert.ToInt64(obj));
                    }
                    else
                    {
                        object num = obj.GetType().IsEnum ? System.Convert.ToInt64(obj) : obj;
                        value = (T)System.Convert.ChangeType(num, target);
                    }
                    return null;
                }
                catch (OverflowException)
                {
                    value = default(T);
                    return "param[" + index + "] " + obj + " is out of range of " + target.Name;
                }
            }
            return "param[" + index + "] is " + obj.GetType().Name + ", " + type.Name + " expected";
        }

        private static bool IsNumber(Type type)
        {
            if (type.IsEnum)
            {
                return true;
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
            }
            return false;
        }
    }
}
