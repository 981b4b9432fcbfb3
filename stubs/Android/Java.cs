// Stand-in for the Android host (Mono.Android's Java.* and Android.Runtime): only the members the app calls.
using System;
using System.Collections.Generic;

namespace Java.Lang
{
    public interface ICharSequence : IEnumerable<char>
    {
        int Length();
        char CharAt(int index);
    }

    public partial class Object : IDisposable, Android.Runtime.IJavaObject
    {
        public Object() { }
        /// <summary>
        /// Always zero, since there is no Java peer; in Mono.Android, Handle is the JNI reference.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;
        /// <summary>
        /// Wraps the .NET type, so SimpleName and Name give .NET names rather than Java class
        /// names.
        /// </summary>
        public Class Class => new Class(GetType());
        public virtual void Dispose() { }
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(bool value) => new Java.Lang.Boolean(value);
        public static implicit operator Object(string[] value) => value == null ? null : new JavaArray(value);
        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator int(Object value) => value is Integer i ? i.Value : Convert.ToInt32(value?.ToString(), System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>A Java array held as a Java object (what the array conversions produce).</summary>
        sealed partial class JavaArray : Object
        {
            public JavaArray(Array value) { Value = value; }
            public Array Value { get; }
        }
    }

    public partial class Class : Object
    {
        public Type Type { get; }
        public Class(Type type) { Type = type; }
        public string SimpleName => Type.Name;
        public string Name => Type.FullName;
        public static Class FromType(Type type) => new Class(type);
    }

    public partial class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value ?? ""; }
        public int Length() => value.Length;
        public char CharAt(int index) => value[index];
        public override string ToString() => value;
        public IEnumerator<char> GetEnumerator() => value.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => value.GetEnumerator();
        public override bool Equals(object obj) => obj?.ToString() == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    /// <summary>Convertible like Mono.Android's boxed numbers, so Convert.ToInt32(view.Tag) reads the value.</summary>
    public partial class Integer : Object, IConvertible
    {
        public int Value { get; }
        public Integer(int value) { Value = value; }
        public int IntValue() => Value;
        public override string ToString() => Value.ToString();
        IConvertible Convertible => Value;
        public TypeCode GetTypeCode() => TypeCode.Int32;
        bool IConvertible.ToBoolean(IFormatProvider provider) => Convertible.ToBoolean(provider);
        byte IConvertible.ToByte(IFormatProvider provider) => Convertible.ToByte(provider);
        char IConvertible.ToChar(IFormatProvider provider) => Convertible.ToChar(provider);
        DateTime IConvertible.ToDateTime(IFormatProvider provider) => Convertible.ToDateTime(provider);
        decimal IConvertible.ToDecimal(IFormatProvider provider) => Convertible.ToDecimal(provider);
        double IConvertible.ToDouble(IFormatProvider provider) => Convertible.ToDouble(provider);
        short IConvertible.ToInt16(IFormatProvider provider) => Convertible.ToInt16(provider);
        int IConvertible.ToInt32(IFormatProvider provider) => Value;
        long IConvertible.ToInt64(IFormatProvider provider) => Value;
        sbyte IConvertible.ToSByte(IFormatProvider provider) => Convertible.ToSByte(provider);
        float IConvertible.ToSingle(IFormatProvider provider) => Value;
        string IConvertible.ToString(IFormatProvider provider) => Value.ToString(provider);
        object IConvertible.ToType(Type conversionType, IFormatProvider provider) => Convertible.ToType(conversionType, provider);
        ushort IConvertible.ToUInt16(IFormatProvider provider) => Convertible.ToUInt16(provider);
        uint IConvertible.ToUInt32(IFormatProvider provider) => Convertible.ToUInt32(provider);
        ulong IConvertible.ToUInt64(IFormatProvider provider) => Convertible.ToUInt64(provider);
    }

    public partial class Boolean : Object
    {
        public bool Value { get; }
        public Boolean(bool value) { Value = value; }
        public bool BooleanValue() => Value;
        public override string ToString() => Value ? "true" : "false";
    }

    public partial class Exception : System.Exception
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public partial class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public partial class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }

    public partial interface IRunnable
    {
        void Run();
    }

    public partial class Runnable : Object, IRunnable
    {
        readonly Action action;
        public Runnable(Action action) { this.action = action; }
        public virtual void Run() => action?.Invoke();
    }
}

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed partial class GeneratedEnumAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed partial class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { }
        public RegisterAttribute(string name, string signature, string connector) { }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }

    public static partial class CharSequence
    {
        public static Java.Lang.ICharSequence[] ArrayFromStringArray(string[] val)
        {
            if (val == null) return null;
            var ret = new Java.Lang.ICharSequence[val.Length];
            for (int i = 0; i < val.Length; i++) ret[i] = new Java.Lang.String(val[i]);
            return ret;
        }
    }

    /// <summary>Called by the app's Resource tables; the stand-in has no library ids to update.</summary>
    public static partial class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    public static partial class Extensions
    {
        /// <summary>
        /// A failed cast gives null here; Mono.Android's JavaCast throws InvalidCastException.
        /// </summary>
        public static T JavaCast<T>(this IJavaObject instance) where T : class, IJavaObject => instance as T;
    }
}

// Namespaces the app imports without using their types; one type each keeps the namespace declared.
namespace Java.Net
{
    public sealed partial class URL : Java.Lang.Object { }
}

namespace Java.Nio
{
    public abstract partial class ByteBuffer : Java.Lang.Object { }
}

namespace Java.Security
{
    public partial class KeyStore : Java.Lang.Object { }
}

namespace Java.Security.Cert
{
    public partial class CertificateFactory : Java.Lang.Object { }
}

namespace Java.Util
{
    public abstract partial class Calendar : Java.Lang.Object { }
}

namespace Javax.Security.Auth
{
    public partial interface IDestroyable : Android.Runtime.IJavaObject { }
}

namespace Javax.Crypto
{
    /// <summary>What a fingerprint CryptoObject carries; the stand-in does no cryptography.</summary>
    public partial class Cipher : Java.Lang.Object { }
}
