/*
 * Copies an object graph by recursion. copy keeps a map from each original to its clone, compared
 * by reference, so an object met again returns the same clone and cycles end. Other objects are
 * created with FormatterServices.GetUninitializedObject, so no constructor runs, and every
 * instance field of the type and all its base types is set by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Util.CustomClasses
{
    /// <summary>
    /// Deep copy of any object, serializable or not: every field is copied, objects reached more
    /// than once (cycles included) are copied once; strings, primitives, enums and delegates are shared.
    /// </summary>
    public static class DeepCopyByExpressionTrees
    {
        /// <summary>
        /// Passing a dictionary in lets several calls share one original-to-clone map.
        /// </summary>
        public static T deepCloneByExpressionTree<T>(this T original, Dictionary<object, object> copiedReferencesDict = null)
            => (T)copy(original, copiedReferencesDict ?? new Dictionary<object, object>(ReferenceComparer.Instance));

        private static object copy(object original, Dictionary<object, object> copied)
        {
            if (original == null) return null;
            Type type = original.GetType();
            if (type.IsPrimitive || type.IsEnum || original is string || original is decimal || original is DateTime || original is Guid || original is Delegate || original is Type)
                return original;
            if (copied.TryGetValue(original, out object done)) return done;

            if (original is Array array)
            {
                var arrayCopy = (Array)array.Clone();
                // The array is registered before its elements are copied, so an element that
                // refers back to it gets this same copy. Elements of primitive arrays stay as
                // Array.Clone left them.
                copied[original] = arrayCopy;
                if (!type.GetElementType().IsPrimitive)
                    for (int i = 0; i < array.Length; i++)
                        arrayCopy.SetValue(copy(array.GetValue(i), copied), i);
                return arrayCopy;
            }

            object clone = FormatterServices.GetUninitializedObject(type);
            copied[original] = clone;
            for (Type t = type; t != null; t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(clone, copy(field.GetValue(original), copied));
            return clone;
        }

        private class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            /// <summary>
            /// RuntimeHelpers.GetHashCode ignores overridden GetHashCode. Paired with
            /// ReferenceEquals, this gives equal but distinct objects separate clones.
            /// </summary>
            public int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
        }
    }
}
