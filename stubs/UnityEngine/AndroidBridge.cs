// Stands in for the engine's bridge to the Android Java side: AndroidJavaObject, AndroidJavaClass,
// AndroidJavaProxy, AndroidJNI, jvalue and AndroidJavaRunnable. The "Java side" here is the set of
// small C# classes in stubs/Android (namespace Android), found by the simple name of the Java
// class (the part after the last dot). Calls are dispatched to their methods by reflection; the
// Java side answers the program by calling the methods of the program's AndroidJavaProxy objects
// by name (AndroidJavaProxy.Invoke). A class or method that does not exist is logged and the call
// returns the default value, as a missing Java method would fail without a result.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// A Java object: an instance of one of the Java-side classes, reached by method name.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// The namespace that holds the Java side's classes.
        /// </summary>
        private const string JavaNamespace = "Android";

        private static readonly Dictionary<string, Type> _classes = new Dictionary<string, Type>();

        /// <summary>
        /// Objects handed out as raw JNI handles (GetRawObject, GetRawClass, GetMethodID).
        /// </summary>
        private static readonly Dictionary<IntPtr, object> _rawHandles = new Dictionary<IntPtr, object>();
        private static long _lastRawHandle;

        private IntPtr _rawObject;
        private IntPtr _rawClass;

        /// <summary>
        /// The Java class name the object was made for, as the program wrote it.
        /// </summary>
        protected string _className;

        /// <summary>
        /// The C# class standing in for the Java class; null when there is none.
        /// </summary>
        protected Type _javaType;

        /// <summary>
        /// The Java-side object; null for a class.
        /// </summary>
        protected object _instance;

        /// <summary>
        /// For AndroidJavaClass.
        /// </summary>
        protected AndroidJavaObject()
        {
        }

        /// <summary>
        /// Wraps an object the Java side handed back.
        /// </summary>
        internal AndroidJavaObject(object instance)
        {
            _instance = instance;
            _javaType = instance.GetType();
            _className = _javaType.Name;
        }

        /// <summary>
        /// The Java-side object this one wraps.
        /// </summary>
        internal object Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Calls an instance method and drops its result.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            Dispatch(methodName, false, args);
        }

        /// <summary>
        /// Calls an instance method and returns its result as ReturnType.
        /// </summary>
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return ConvertResult<ReturnType>(Dispatch(methodName, false, args));
        }

        /// <summary>
        /// A raw handle of the object, for AndroidJNI.
        /// </summary>
        public IntPtr GetRawObject()
        {
            if (_rawObject == IntPtr.Zero && _instance != null)
            {
                _rawObject = NewRawHandle(_instance);
            }
            return _rawObject;
        }

        /// <summary>
        /// A raw handle of the object's class, for AndroidJNI.GetMethodID.
        /// </summary>
        public IntPtr GetRawClass()
        {
            if (_rawClass == IntPtr.Zero && _javaType != null)
            {
                _rawClass = NewRawHandle(_javaType);
            }
            return _rawClass;
        }

        /// <summary>
        /// Lets go of the raw handles.
        /// </summary>
        public void Dispose()
        {
            lock (_rawHandles)
            {
                _rawHandles.Remove(_rawObject);
                _rawHandles.Remove(_rawClass);
            }
            _rawObject = IntPtr.Zero;
            _rawClass = IntPtr.Zero;
        }

        /// <summary>
        /// Finds the Java side's class by the simple name of a Java class name
        /// ("com.x.y.Name" or "com.x.y.Outer$Name" give "Name").
        /// </summary>
        protected static Type FindJavaClass(string className)
        {
            if (string.IsNullOrEmpty(className))
            {
                return null;
            }
            lock (_classes)
            {
                Type type;
                if (!_classes.TryGetValue(className, out type))
                {
                    string simpleName = className.Substring(className.LastIndexOfAny(new char[] { '.', '/', '$' }) + 1);
                    type = typeof(AndroidJavaObject).Assembly.GetType(JavaNamespace + "." + simpleName);
                    _classes[className] = type;
                }
                return type;
            }
        }

        /// <summary>
        /// Calls a static or an instance method of the Java-side class by name. Returns null when
        /// the class or the method is missing, after logging it.
        /// </summary>
        protected object Dispatch(string methodName, bool isStatic, object[] args)
        {
            if (_javaType == null)
            {
                Debug.LogError("AndroidJavaObject: no Java class " + _className + " for " + methodName);
                return null;
            }
            if (!isStatic && _instance == null)
            {
                Debug.LogError("AndroidJavaObject: " + methodName + " called on the class " + _className + ", not on an object");
                return null;
            }
            object[] javaArgs = ToJavaArgs(args);
            BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            object[] callArgs;
            MethodInfo method = FindMethod(_javaType, methodName, flags, javaArgs, out callArgs);
            if (method == null)
            {
                Debug.LogError("AndroidJavaObject: no method " + methodName + " with " + javaArgs.Length + " argument(s) in " + _className);
                return null;
            }
            return InvokeMethod(method, isStatic ? null : _instance, callArgs);
        }

        /// <summary>
        /// Reads a static field or property of the Java-side class.
        /// </summary>
        protected object ReadStatic(string fieldName)
        {
            if (_javaType == null)
            {
                Debug.LogError("AndroidJavaObject: no Java class " + _className + " for " + fieldName);
                return null;
            }
            FieldInfo field = _javaType.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (field != null)
            {
                return field.GetValue(null);
            }
            PropertyInfo property = _javaType.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (property != null)
            {
                return property.GetValue(null, null);
            }
            Debug.LogError("AndroidJavaObject: no static field " + fieldName + " in " + _className);
            return null;
        }

        /// <summary>
        /// Turns what the Java side returned into the type the program asked for: objects become
        /// AndroidJavaObjects, numbers are converted.
        /// </summary>
        protected static ReturnType ConvertResult<ReturnType>(object result)
        {
            return (ReturnType)ConvertArg(result, typeof(ReturnType));
        }

        /// <summary>
        /// Unwraps the AndroidJavaObjects among the program's arguments into the Java-side objects.
        /// Proxies and runnables go over as they are.
        /// </summary>
        private static object[] ToJavaArgs(object[] args)
        {
            if (args == null)
            {
                return new object[0];
            }
            object[] javaArgs = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                AndroidJavaObject javaObject = args[i] as AndroidJavaObject;
                javaArgs[i] = javaObject != null ? javaObject._instance : args[i];
            }
            return javaArgs;
        }

        /// <summary>
        /// Finds a method by name whose parameters take the arguments, and gives the arguments
        /// converted to its parameter types.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string methodName, BindingFlags flags, object[] args, out object[] callArgs)
        {
            for (Type current = type; current != null; current = current.BaseType)
            {
                MethodInfo[] methods = current.GetMethods(flags | BindingFlags.DeclaredOnly);
                for (int i = 0; i < methods.Length; i++)
                {
                    if (methods[i].Name != methodName)
                    {
                        continue;
                    }
                    ParameterInfo[] parameters = methods[i].GetParameters();
                    if (parameters.Length != args.Length)
                    {
                        continue;
                    }
                    object[] converted = new object[args.Length];
                    bool fits = true;
                    for (int j = 0; j < args.Length && fits; j++)
                    {
                        fits = TryConvertArg(args[j], parameters[j].ParameterType, out converted[j]);
                    }
                    if (fits)
                    {
                        callArgs = converted;
                        return methods[i];
                    }
                }
            }
            callArgs = null;
            return null;
        }

        /// <summary>
        /// Calls a method and lets an exception of the called code through as it is.
        /// </summary>
        internal static object InvokeMethod(MethodInfo method, object target, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Converts a value for a parameter or a result; null for a value type gives its default.
        /// </summary>
        internal static object ConvertArg(object value, Type type)
        {
            object converted;
            if (TryConvertArg(value, type, out converted))
            {
                return converted;
            }
            Debug.LogError("AndroidJavaObject: cannot convert " + value.GetType().Name + " to " + type.Name);
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        private static bool TryConvertArg(object value, Type type, out object converted)
        {
            converted = null;
            if (value == null)
            {
                if (type.IsValueType)
                {
                    converted = Activator.CreateInstance(type);
                }
                return true;
            }
            if (type.IsInstanceOfType(value))
            {
                converted = value;
                return true;
            }
            if (type == typeof(AndroidJavaObject))
            {
                converted = new AndroidJavaObject(value);
                return true;
            }
            AndroidJavaObject javaObject = value as AndroidJavaObject;
            if (javaObject != null && javaObject._instance != null && type.IsInstanceOfType(javaObject._instance))
            {
                converted = javaObject._instance;
                return true;
            }
            if (value is IConvertible && (type.IsPrimitive || type == typeof(string)) && (value.GetType().IsPrimitive || value is string))
            {
                try
                {
                    converted = Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

        private static IntPtr NewRawHandle(object value)
        {
            lock (_rawHandles)
            {
                _lastRawHandle++;
                IntPtr handle = new IntPtr(_lastRawHandle);
                _rawHandles[handle] = value;
                return handle;
            }
        }

        /// <summary>
        /// The object behind a raw handle; null when unknown.
        /// </summary>
        internal static object FromRawHandle(IntPtr handle)
        {
            lock (_rawHandles)
            {
                object value;
                _rawHandles.TryGetValue(handle, out value);
                return value;
            }
        }

        /// <summary>
        /// A new raw handle for a method of a class (AndroidJNI.GetMethodID).
        /// </summary>
        internal static IntPtr RawMethodHandle(object method)
        {
            return NewRawHandle(method);
        }
    }

    /// <summary>
    /// A Java class: its static methods and fields.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            _className = className;
            _javaType = FindJavaClass(className);
            if (_javaType == null)
            {
                Debug.LogError("AndroidJavaClass: no Java class " + className);
            }
        }

        /// <summary>
        /// Calls a static method and drops its result.
        /// </summary>
        public void CallStatic(string methodName, params object[] args)
        {
            Dispatch(methodName, true, args);
        }

        /// <summary>
        /// Calls a static method and returns its result as ReturnType.
        /// </summary>
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return ConvertResult<ReturnType>(Dispatch(methodName, true, args));
        }

        /// <summary>
        /// Reads a static field.
        /// </summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return ConvertResult<FieldType>(ReadStatic(fieldName));
        }
    }

    /// <summary>
    /// A C# object that implements a Java interface: the Java side calls its methods by name.
    /// </summary>
    public class AndroidJavaProxy
    {
        private readonly string _javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            _javaInterface = javaInterface;
        }

        /// <summary>
        /// The Java side's way of calling the proxy: the method of this object (public or not,
        /// declared here or in a base class) with that name whose parameters take the arguments.
        /// Java objects arrive as AndroidJavaObjects. A missing method is logged and gives null; an
        /// exception of the called method is logged, as the Java side would report it, and gives
        /// null.
        /// </summary>
        public object Invoke(string methodName, params object[] args)
        {
            if (args == null)
            {
                args = new object[0];
            }
            object[] callArgs;
            MethodInfo method = AndroidJavaObject.FindMethod(GetType(), methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, args, out callArgs);
            if (method == null)
            {
                Debug.LogError("AndroidJavaProxy: " + _javaInterface + " has no method " + methodName + " with " + args.Length + " argument(s)");
                return null;
            }
            try
            {
                return AndroidJavaObject.InvokeMethod(method, this, callArgs);
            }
            catch (Exception ex)
            {
                Debug.LogError("AndroidJavaProxy: " + _javaInterface + "." + methodName + " threw " + ex);
                return null;
            }
        }
    }

    /// <summary>
    /// A piece of code the Java side runs (Activity.runOnUiThread).
    /// </summary>
    public delegate void AndroidJavaRunnable();

    /// <summary>
    /// One argument of a raw JNI call; only object handles are used.
    /// </summary>
    public struct jvalue
    {
        public IntPtr l;
    }

    /// <summary>
    /// Raw JNI calls on the handles AndroidJavaObject hands out.
    /// </summary>
    public static class AndroidJNI
    {
        /// <summary>
        /// A handle of the method of that name in the class; the signature is not checked.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr clazz, string name, string sig)
        {
            Type type = AndroidJavaObject.FromRawHandle(clazz) as Type;
            if (type == null)
            {
                Debug.LogError("AndroidJNI.GetMethodID: unknown class handle for " + name);
                return IntPtr.Zero;
            }
            return AndroidJavaObject.RawMethodHandle(new KeyValuePair<Type, string>(type, name));
        }

        /// <summary>
        /// Calls the method on the object; each argument goes over as its object handle.
        /// </summary>
        public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
            object target = AndroidJavaObject.FromRawHandle(obj);
            object method = AndroidJavaObject.FromRawHandle(methodID);
            if (target == null || !(method is KeyValuePair<Type, string>))
            {
                Debug.LogError("AndroidJNI.CallVoidMethod: unknown object or method handle");
                return;
            }
            string name = ((KeyValuePair<Type, string>)method).Value;
            object[] callArgs = new object[args == null ? 0 : args.Length];
            for (int i = 0; i < callArgs.Length; i++)
            {
                callArgs[i] = args[i].l;
            }
            object[] converted;
            MethodInfo info = AndroidJavaObject.FindMethod(target.GetType(), name, BindingFlags.Public | BindingFlags.Instance, callArgs, out converted);
            if (info == null)
            {
                Debug.LogError("AndroidJNI.CallVoidMethod: no method " + name + " in " + target.GetType().Name);
                return;
            }
            AndroidJavaObject.InvokeMethod(info, target, converted);
        }
    }
}
