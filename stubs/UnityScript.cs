// Stand-in for the UnityScript runtime's helpers (UnityScript.Lang), which no package registry
// serves here: the growing Array and the by-name property read that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();

        // Setting a slot past the end grows the array.
        public object this[int index]
        {
            get => items[index];
            set
            {
                while (items.Count <= index) items.Add(null);
                items[index] = value;
            }
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public static class UnityRuntimeServices
    {
        // The named public field or property; a name that the target lacks throws.
        public static object GetProperty(object target, string name)
        {
            var type = target.GetType();
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public);
            if (field != null) return field.GetValue(target);
            var property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (property != null) return property.GetValue(target);
            throw new MissingMemberException(type.Name, name);
        }
    }
}
