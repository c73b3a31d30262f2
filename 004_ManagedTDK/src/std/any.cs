/*
 * Declares opaque fixed-size value types and runtime support types. Each blob-style struct holds
 * one private field at offset 0 and relies on its declared Size to reserve the remaining bytes,
 * which nothing here reads, so the storage is handled through pointers such as the one
 * std.any.Destroy passes to Module1.hej. The g namespace holds exception types, one of which
 * serializes a second nested exception, and ModuleUninitializer, a locked stack of handlers that
 * runs newest first when the application domain unloads or the process exits.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Declares 64 bytes; the long field covers the first 8 and the other 56 are reserved only by
    /// Size, so code reaches them through pointers rather than fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    [NativeCppClass]
    internal struct any
    {
        private long data;

        /// <summary>
        /// Forwards the pointer unchanged to Module1.hej with no null check, so callers must pass
        /// the address of a live instance.
        /// </summary>
        [SpecialName]
        public static unsafe void Destroy(any* instance)
        {
            Module1.hej(instance);
        }

        /// <summary>
        /// Explicit layout pins the field at offset 0 in a 64-byte block, the same declared size as
        /// the enclosing any.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 64)]
        [NativeCppClass]
        internal struct AnyStorageUnion
        {
            [FieldOffset(0)]
            private long data;
        }

        /// <summary>
        /// Declares 56 bytes, 8 fewer than any; _Small_storage_t below has the identical layout and
        /// differs only as a type.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 56)]
        [NativeCppClass]
        [UnsafeValueType]
        internal struct _Big_storage_t
        {
            private long data;
        }

        /// <summary>
        /// Same 56-byte layout as _Big_storage_t, so the two convert only by pointer cast.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 56)]
        [NativeCppClass]
        [UnsafeValueType]
        internal struct _Small_storage_t
        {
            private long data;
        }

        /// <summary>
        /// Matches any at 64 bytes and nests a 56-byte buffer type.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 64)]
        [NativeCppClass]
        internal struct _Storage_t
        {
            private long data;

            /// <summary>
            /// Explicit layout with the field at offset 0; 56 bytes, like the storage types above.
            /// </summary>
            [StructLayout(LayoutKind.Explicit, Size = 56)]
            [NativeCppClass]
            [UnsafeValueType]
            internal struct StorageBuffer
            {
                [FieldOffset(0)]
                private long data;
            }
        }

    }
}

namespace vc.cppcli.attributes.z
{
    /// <summary>
    /// Carries no data: the constructor discards its name, so the attribute only marks the
    /// assembly, and AllowMultiple lets several instances be applied. The same class recurs in
    /// other vc.cppcli.attributes namespaces, where each namespace keeps the identical class name
    /// distinct.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string name)
        {
        }
    }
}

namespace vc.cppcli.attributes.ap
{
    /// <summary>
    /// Identical to the attribute in vc.cppcli.attributes.z; the name argument is dropped here too.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string name)
        {
        }
    }
}

namespace g
{
    /// <summary>
    /// Adds no members to System.Exception; the protected constructor lets a serialization
    /// formatter rebuild it, and the others pass message and inner exception straight to the base.
    /// </summary>
    [Serializable]
    internal class Exception : System.Exception
    {
        protected Exception(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        public Exception(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
        public Exception(string message)
            : base(message)
        {
        }
    }

    [Serializable]
    internal class ModuleLoadException : System.Exception
    {
        /// <summary>
        /// Ends with a newline, so text appended after it starts on a fresh line.
        /// </summary>
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        public ModuleLoadException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
        public ModuleLoadException(string message)
            : base(message)
        {
        }
    }

    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// Four slots filled by ToString: {0} the runtime type, {1} the message, {2} the inner
        /// exception text and {3} the nested exception text.
        /// </summary>
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

        /// <summary>
        /// Kept apart from InnerException so that both the primary failure and the one raised while
        /// handling it are reported.
        /// </summary>
        private System.Exception nestedException;

        protected ModuleLoadExceptionHandlerException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Reads the value under the key NestedException, which must match the key written in
            // GetObjectData; GetValue throws if the key is absent.
            this.NestedException = (System.Exception)info.GetValue("NestedException", typeof(System.Exception));
            GC.KeepAlive(this);
        }
        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException)
            : base(message, innerException)
        {
            this.NestedException = nestedException;
        }
        public System.Exception NestedException
        {
            get
            {
                return this.nestedException;
            }
            set
            {
                this.nestedException = value;
            }
        }
        /// <summary>
        /// A null InnerException or NestedException becomes an empty string, so its section prints
        /// with nothing between the start and end markers. Example: with message "load failed" and
        /// neither exception set, the output is a newline, the type name, ": load failed", then two
        /// empty framed sections.
        /// </summary>
        public override string ToString()
        {
            string innerText;
            string nestedText;
            if (this.InnerException != null)
            {
                innerText = this.InnerException.ToString();
            }
            else
            {
                innerText = string.Empty;
            }
            if (this.NestedException != null)
            {
                nestedText = this.NestedException.ToString();
            }
            else
            {
                nestedText = string.Empty;
            }
            object[] args = new object[4];
            // The Type object is formatted by its own ToString, which gives the runtime type's
            // name, so subclasses show their own name.
            args[0] = this.GetType();
            args[1] = this.Message ?? string.Empty;
            args[2] = innerText ?? string.Empty;
            args[3] = nestedText ?? string.Empty;
            string result = string.Format(ModuleLoadExceptionHandlerException.formatString, args);
            GC.KeepAlive(this);
            return result;
        }
        
        /// <summary>
        /// Calls the base first so the standard exception fields are stored, then adds the nested
        /// exception typed as System.Exception, letting any derived exception type round-trip.
        /// </summary>
        [System.Security.SecurityCritical]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("NestedException", this.NestedException, typeof(System.Exception));
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// A stack of EventHandler delegates shared through the single _ModuleUninitializer instance;
    /// pushes and the unload walk both take the static lock, so a registration cannot interleave
    /// with the walk.
    /// </summary>
    internal class ModuleUninitializer : System.Collections.Stack
    {
        private static object @lock;
        internal static ModuleUninitializer _ModuleUninitializer;
        [System.Security.SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            // Monitor.Enter with a ref flag sets lockTaken only when the lock is acquired, so the
            // finally block releases it only in that case.
            bool lockTaken = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                System.Threading.Monitor.Enter(@lock, ref lockTaken);
                // Prepares the handler's code now, so it can run later inside the constrained
                // region of SingletonDomainUnload without needing preparation at shutdown.
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
                // The newest handler goes on top and runs first at unload.
                this.Push(handler);

                
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(@lock);
                }
            }
        }
        /// <summary>
        /// Creates the lock before the instance; since the constructor is private and
        /// _ModuleUninitializer is set only here, AddHandler is reachable only after this runs, so
        /// the lock is set whenever it is used.
        /// </summary>
        [System.Security.SecurityCritical]
        static ModuleUninitializer()
        {
            @lock = new object();
            _ModuleUninitializer = new ModuleUninitializer();

        }
        /// <summary>
        /// Subscribes one delegate to both DomainUnload and ProcessExit, so the registered handlers
        /// run on whichever of those events the runtime raises.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler eventHandler;
            eventHandler = new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += eventHandler;
            AppDomain.CurrentDomain.ProcessExit += eventHandler;
        }
        [System.Security.SecurityCritical]
        [System.Runtime.ConstrainedExecution.PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            System.Collections.IEnumerator enumerator;
            IDisposable disposable;
            bool lockTaken = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                System.Threading.Monitor.Enter(@lock, ref lockTaken);
                // A Stack enumerates from the top: handlers pushed as A then B run as B then A.
                enumerator = this.GetEnumerator();
                try
                {
                    // If a handler throws, later handlers are skipped, the finally blocks dispose
                    // the enumerator and release the lock, and the exception propagates to the
                    // event raiser.
                    while (enumerator.MoveNext())
                    {
                        ((EventHandler)enumerator.Current).Invoke(source, arguments);
                    }
                }
                finally
                {
                    // The as cast yields null for an enumerator that is not IDisposable, and
                    // disposal is then skipped.
                    disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }

            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(@lock);
                }
            }
        }
    }

    /// <summary>
    /// Only the parameterless public constructor exists besides the serialization one, so instances
    /// carry the default exception message.
    /// </summary>
    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException : System.Exception
    {
        protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        public OpenMPWithMultipleAppdomainsException()
        {
        }
    }
}

namespace vc.cppcli.attributes.aa
{
    /// <summary>
    /// Another empty assembly marker; only its namespace sets it apart.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string name)
        {
        }
    }
}

namespace vc.cppcli.attributes.ah
{
    /// <summary>
    /// Same empty attribute; the constructor ignores its argument.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string name)
        {
        }
    }
}

namespace vc.cppcli.attributes.an
{
    /// <summary>
    /// Same pattern again: no stored data, multiple uses allowed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string name)
        {
        }
    }
}

namespace vc.cppcli.attributes.w
{
    /// <summary>
    /// Identical marker attribute under yet another namespace.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string name)
        {
        }
    }
}

namespace vc.cppcli.attributes.ae
{
    /// <summary>
    /// Last copy of the empty marker attribute in this file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string name)
        {
        }
    }
}

/// <summary>
/// Declares 140 bytes around one long field at offset 0; UnsafeValueType tells the runtime the
/// struct may hold data that can be overrun, so buffer checks apply when it is a stack local.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 140)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlob140
{
    private long data;
}

/// <summary>
/// Each NativeBlob type differs only in its declared byte count, so a pointer to one is not a
/// pointer to another without a cast; 33 leaves 25 bytes past the 8-byte field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 33)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob33
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 35)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob35
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob36
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 37)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob37
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 38)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob38
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 39)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob39
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob40
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 41)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob41
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 42)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob42
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 43)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob43
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 44)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob44
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 45)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob45
{
    private long data;
}

/// <summary>
/// Declared sizes need not be multiples of 8: 19 bytes leaves 11 past the field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 19)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob19
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 46)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob46
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 47)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob47
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob48
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 49)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob49
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 50)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob50
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 51)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob51
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 52)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob52
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 53)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob53
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 54)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob54
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 55)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob55
{
    private long data;
}

/// <summary>
/// 20 bytes: 8 for the field plus 12 reserved.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob20
{
    private long data;
}

/// <summary>
/// Same 56-byte size as the storage types in std.any, but a separate type.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob56
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 57)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob57
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 58)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob58
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 60)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob60
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 61)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob61
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 62)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob62
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 63)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob63
{
    private long data;
}

/// <summary>
/// Matches std.any at 64 bytes, yet the two convert only by pointer cast.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob64
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 65)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob65
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 66)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob66
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 67)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob67
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 68)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob68
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 69)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob69
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 70)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob70
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 71)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob71
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 72)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob72
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 76)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob76
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 77)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob77
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 82)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob82
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 85)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob85
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 87)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob87
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 88)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob88
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 89)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob89
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 90)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob90
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 92)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob92
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 93)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob93
{
    private long data;
}

/// <summary>
/// 95 bytes: 8 for the field and 87 reserved.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 95)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlob95
{
    private long data;
}

/// <summary>
/// The int blocks hold a 4-byte field at offset 0 instead of 8 and carry no UnsafeValueType; their
/// declared sizes climb by 8 bytes from one to the next, as in 20, 28, 36.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct NativeIntBlockA20
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct NativeIntBlockA28
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal struct NativeIntBlockA36
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 44)]
[NativeCppClass]
internal struct NativeIntBlockA44
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 52)]
[NativeCppClass]
internal struct NativeIntBlockA52
{
    private int data;
}

/// <summary>
/// Continues the 8-byte steps after NativeIntBlockA52: 52 + 8 = 60, then 68 below.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 60)]
[NativeCppClass]
internal struct NativeIntBlock60
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 68)]
[NativeCppClass]
internal struct NativeIntBlock68
{
    private int data;
}

/// <summary>
/// The B blocks repeat the A sizes from 20 to 52 as separate types, so a value of one cannot stand
/// for its same-sized counterpart without a pointer cast.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct NativeIntBlockB20
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct NativeIntBlockB28
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal struct NativeIntBlockB36
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 44)]
[NativeCppClass]
internal struct NativeIntBlockB44
{
    private int data;
}

/// <summary>
/// Largest B block: 44 + 8 = 52 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 52)]
[NativeCppClass]
internal struct NativeIntBlockB52
{
    private int data;
}
