// Stand-in for the native engine and the C++ runtime that the real build links into this assembly:
// the runtime's allocation, the engine's strings and value constructors, and how the stand-in hands
// its objects to the wrapper. An engine object is a managed object of the stand-in; the native
// pointer the wrapper keeps is a GCHandle to it, and a shared pointer's holder is a 16-byte block
// whose first field is that GCHandle.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void* @new(ulong _Size)
    {
        return (void*)Marshal.AllocHGlobal((IntPtr)(long)_Size);
    }

    internal static unsafe void delete(void* _Ptr, ulong _Size)
    {
        Marshal.FreeHGlobal((IntPtr)_Ptr);
    }

    internal static unsafe void DeleteNativeArray(sbyte* _Ptr)
    {
        Marshal.FreeHGlobal((IntPtr)_Ptr);
    }

    /// <summary>
    /// A new GCHandle to the engine object, as the pointer the wrapper keeps.
    /// </summary>
    internal static unsafe void* EnginePointer(object value)
    {
        return (void*)GCHandle.ToIntPtr(GCHandle.Alloc(value));
    }

    internal static unsafe T EngineObject<T>(void* pointer)
    {
        return (T)GCHandle.FromIntPtr((IntPtr)pointer).Target;
    }

    /// <summary>
    /// Fills a shared pointer's holder; a null value leaves it empty.
    /// </summary>
    internal static unsafe void EngineHold(void* holder, object value)
    {
        *(void**)holder = value == null ? null : EnginePointer(value);
        *((void**)holder + 1) = null;
    }

    /// <summary>
    /// The engine object a holder points at.
    /// </summary>
    internal static unsafe T EngineHeld<T>(void* holder)
    {
        return EngineObject<T>(*(void**)holder);
    }

    /// <summary>
    /// The deleting destructor of a shared pointer's holder: the holder lets go of its object, and
    /// with bit 0 of the flags set its block is freed too.
    /// </summary>
    internal static unsafe void EngineRelease(void* holder, uint flags)
    {
        void* pointer = *(void**)holder;
        if (pointer != null)
        {
            GCHandle.FromIntPtr((IntPtr)pointer).Free();
            *(void**)holder = null;
        }
        if ((flags & 1u) != 0)
        {
            delete(holder, 16uL);
        }
    }

    // The holders of a colour profile, its file data and the histograms: the wrapper only releases them.
    internal static unsafe void DeleteFileData(std.FileDataSharedPtr* _FileData, uint _Flags)
    {
        EngineRelease(_FileData, _Flags);
    }

    internal static unsafe void DeleteProfile(std.ColorProfileSharedPtr* _Profile, uint _Flags)
    {
        EngineRelease(_Profile, _Flags);
    }

    internal static unsafe void DeleteHistogramColorsPtr(std.HistogramColorsSharedPtr* _Colors, uint _Flags)
    {
        EngineRelease(_Colors, _Flags);
    }

    internal static unsafe void DeleteImageHistogramPtr(std.ImageHistogramSharedPtr* _Histogram, uint _Flags)
    {
        EngineRelease(_Histogram, _Flags);
    }

    internal static unsafe string EngineString(char* value)
    {
        return new string(value);
    }

    /// <summary>
    /// Fills a native string with a copy of the value.
    /// </summary>
    internal static unsafe void EngineString(std.NativeString* target, string value)
    {
        *(IntPtr*)target = Marshal.StringToHGlobalUni(value);
        *((ulong*)target + 1) = (ulong)value.Length;
    }

    internal static unsafe string MarshalNativeString(std.NativeString* _from)
    {
        return ToManagedString(*(char**)_from, *((ulong*)_from + 1));
    }

    internal static unsafe void DestroyNativeString(std.NativeString* _Str)
    {
        Marshal.FreeHGlobal(*(IntPtr*)_Str);
        *(IntPtr*)_Str = IntPtr.Zero;
    }

    /// <summary>
    /// The destructor of a byte vector: frees its storage.
    /// </summary>
    internal static unsafe void DestructByteVector(std.ByteVector* _Vector)
    {
        byte* first = *(byte**)_Vector;
        if (first != null)
        {
            delete(first, (ulong)(*((byte**)_Vector + 2) - first));
        }
        *(byte**)_Vector = null;
    }

    /// <summary>
    /// Fills a byte vector with a copy of the bytes.
    /// </summary>
    internal static unsafe void EngineBytes(std.ByteVector* _Vector, byte[] bytes)
    {
        byte* first = (byte*)@new((ulong)bytes.Length);
        Marshal.Copy(bytes, 0, (IntPtr)first, bytes.Length);
        *(byte**)_Vector = first;
        *((byte**)_Vector + 1) = first + bytes.Length;
        *((byte**)_Vector + 2) = first + bytes.Length;
    }

    internal static unsafe void ConstructSizeInt(Layout.SizeInt* _This, int _Width, int _Height)
    {
        *(int*)_This = _Width;
        *((int*)_This + 1) = _Height;
    }

    internal static unsafe void ConstructPointInt(Layout.PointInt* _This, int _X, int _Y)
    {
        *(int*)_This = _X;
        *((int*)_This + 1) = _Y;
    }

    internal static unsafe void ConstructRectInt(Layout.RectInt* _This, int _X, int _Y, int _Width, int _Height)
    {
        *(int*)_This = _X;
        *((int*)_This + 1) = _Y;
        *((int*)_This + 2) = _Width;
        *((int*)_This + 3) = _Height;
    }

    internal static unsafe void ConstructPointFloat(Layout.PointFloat* _This, float _X, float _Y)
    {
        *(float*)_This = _X;
        *((float*)_This + 1) = _Y;
    }

    internal static unsafe void ConstructPointFloat(Layout.PointFloat* _This, Layout.PointFloat* _Other)
    {
        *(long*)_This = *(long*)_Other;
    }

    internal static unsafe void ConstructPreviewContext(Layout.PreviewContext* _This, Layout.RectInt* _Area, float _Scale)
    {
        *(Layout.RectInt*)_This = *_Area;
        *(float*)((byte*)_This + sizeof(Layout.RectInt)) = _Scale;
    }

    internal static float roundf(float _X)
    {
        return (float)Math.Round(_X, MidpointRounding.AwayFromZero);
    }
}
