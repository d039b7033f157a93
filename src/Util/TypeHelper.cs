/*
 * Looks up a public instance property by name, ignoring case. It returns null when none matches
 * and throws AmbiguousMatchException when two names differ only by case.
 */
using System;
using System.Reflection;

namespace TELNERA.Util
{
    /// <summary>
    /// 类型辅助方法
    /// </summary>
    public static class TypeHelper
    {
        /// <summary>
        /// 获取指定名称的公共实例属性（不区分大小写）
        /// </summary>
        public static PropertyInfo GetPropertyInfo(Type type, string propertyName)
        {
            return type.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }
    }
}
