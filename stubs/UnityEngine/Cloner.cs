// Stands in for the Unity engine: how Object.Instantiate copies an object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate: a GameObject is copied with its descendants and components. A component's
    /// saved fields are copied the engine's way — public or [SerializeField], not [NonSerialized],
    /// of a savable type (numbers, strings, enums, engine structs, engine objects, [Serializable]
    /// classes, arrays and lists of these) — and references that point inside the copied tree are
    /// pointed at the copies. The engine's own components copy all their state. The copy joins the
    /// scene and its scripts get Awake/OnEnable when it is active.
    /// </summary>
    internal static class Cloner
    {
        private const int MaxDepth = 8;

        private static readonly MethodInfo _memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Dictionary<Object, Object> mapOut)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
            {
                Object copy;
                if (original is Material)
                {
                    copy = new Material((Material)original);
                }
                else
                {
                    copy = (Object)_memberwiseClone.Invoke(original, null);
                    copy.ResetIdentity();
                }
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = go != null ? go : comp.gameObject;
            Dictionary<Object, Object> map = mapOut ?? new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            Transform src = source.transform;
            Transform dst = clone.transform;
            World world = Engine.World;
            world.Adopt(clone);
            if (parent == null)
            {
                dst.localPosition = src.position;
                dst.localRotation = src.rotation;
                dst.localScale = src.lossyScale;
                world.AddRoot(clone);
                if (clone.IsLive)
                {
                    world.ActiveChanged(clone, true);
                }
            }
            else
            {
                world.AddRoot(clone);
                if (worldPositionStays)
                {
                    dst.localPosition = src.position;
                    dst.localRotation = src.rotation;
                    dst.localScale = src.lossyScale;
                }
                bool wasLive = clone.IsLive;
                clone.transform.SetParent(parent, worldPositionStays);
                if (wasLive && clone.IsLive)
                {
                    world.ActiveChanged(clone, true);
                }
            }
            return go != null ? (Object)clone : map[comp];
        }

        /// <summary>
        /// A copy of a template that stays a template (a layout nested in another).
        /// </summary>
        public static GameObject CloneTemplate(GameObject source)
        {
            return CloneTree(source, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
        }

        /// <summary>
        /// Copies the tree as a template (no messages), then copies the fields with the map of
        /// originals to copies complete.
        /// </summary>
        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            World world = Engine.World;
            world.TemplateDepth++;
            GameObject clone;
            try
            {
                clone = CloneObject(source, null, map, pairs);
            }
            finally
            {
                world.TemplateDepth--;
            }
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, p.Key.GetType(), map);
                Behaviour b = p.Key as Behaviour;
                if (b != null)
                {
                    ((Behaviour)p.Value)._enabled = b._enabled;
                }
            }
            return clone;
        }

        private static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject clone = new GameObject(source.name, true, source.transform is RectTransform);
            clone._activeSelf = source._activeSelf;
            clone.tag = source.tag;
            clone.layer = source.layer;
            map[source] = clone;
            map[source.transform] = clone.transform;
            pairs.Add(new KeyValuePair<Component, Component>(source.transform, clone.transform));
            foreach (Component c in source._components)
            {
                if (c is Transform || c._destroyed)
                {
                    continue;
                }
                Component copy = Engine.World.CreateComponent(clone, c.GetType());
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            if (parent != null)
            {
                clone.transform._parent = parent;
                parent._children.Add(clone.transform);
            }
            foreach (Transform child in source.transform._children)
            {
                if (!child._destroyed)
                {
                    CloneObject(child.gameObject, clone.transform, map, pairs);
                }
            }
            return clone;
        }

        private static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(Object).Assembly && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
        }

        /// <summary>
        /// Copies the saved fields of src into dst, from the type down to UnityEngine.Object.
        /// </summary>
        internal static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsLiteral)
                    {
                        continue;
                    }
                    object value = f.GetValue(src);
                    if (engine)
                    {
                        if (f.IsInitOnly)
                        {
                            continue;
                        }
                        f.SetValue(dst, value is Object ? Remap((Object)value, map) : value);
                        continue;
                    }
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                    {
                        continue;
                    }
                    if (!IsSavable(f.FieldType, 0))
                    {
                        continue;
                    }
                    f.SetValue(dst, CopyValue(value, f.FieldType, map, 0));
                }
            }
        }

        private static Object Remap(Object o, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped))
            {
                return mapped;
            }
            return o;
        }

        /// <summary>
        /// Whether the engine saves a field of this type.
        /// </summary>
        internal static bool IsSavable(Type t, int depth)
        {
            if (depth > MaxDepth)
            {
                return false;
            }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSavable(t.GetElementType(), depth + 1);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = t.GetGenericArguments()[0];
                return !e.IsArray && !(e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)) && IsSavable(e, depth + 1);
            }
            if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            return t.IsSerializable;
        }

        private static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth)
        {
            // A null value stays null here. Unity's serializer never leaves a field of a
            // [Serializable] class, an array or a list null after copying: it gives an empty
            // instance, array or list instead.
            if (value == null)
            {
                return null;
            }
            Object o = value as Object;
            if (o != null || value is Object)
            {
                return Remap((Object)value, map);
            }
            // The copy takes the value's runtime type, so an instance of a derived class stays
            // derived. Unity's serializer copies a plain [Serializable] field by its declared
            // type, which drops the derived type and its extra fields.
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                return value;
            }
            if (t.IsArray)
            {
                Array a = (Array)value;
                Type e = t.GetElementType();
                Array copy = Array.CreateInstance(e, a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(CopyValue(a.GetValue(i), e, map, depth + 1), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, e, map, depth + 1));
                }
                return list;
            }
            if (depth > MaxDepth)
            {
                return null;
            }
            if (IsEngineType(t) && t.IsValueType)
            {
                return value;
            }
            object dst = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
            for (Type bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
            {
                foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsLiteral || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                    {
                        continue;
                    }
                    if (IsSavable(f.FieldType, depth + 1))
                    {
                        f.SetValue(dst, CopyValue(f.GetValue(value), f.FieldType, map, depth + 1));
                    }
                }
            }
            return dst;
        }
    }
}
