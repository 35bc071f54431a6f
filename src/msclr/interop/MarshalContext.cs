/*
 * Helpers for passing strings between managed and native code. UnicodeStringMarshaler copies a
 * managed string into an unmanaged UTF-16 buffer, writes its address into the caller's pointer and
 * frees the buffer on disposal. This is why callers keep their native calls inside its using
 * block. marshal_context disposes the disposables in its clean-up list and turns native strings
 * into managed ones through Module1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace msclr.interop
{
  internal class context_node_base
  {
    /// <summary>
    /// A static field, so ContextlessNodeA and ContextlessNodeB hide it with their own false value
    /// rather than override it; the value read depends on the class named.
    /// </summary>
    public static bool _Needs_Context = true;
  }

  internal class NativeStringHolder : context_node_base, IDisposable
  {
    private unsafe sbyte* _ptr;

    ~NativeStringHolder()
    {
      Dispose(false);
    }

    private unsafe void FreeBuffer()
    {
      Module1.DeleteNativeArray(_ptr);
      GC.KeepAlive(this);
    }

    protected virtual unsafe void Dispose(bool disposing)
    {
      if (disposing)
      {
        Module1.DeleteNativeArray(_ptr);
        GC.KeepAlive(this);
      }
      else
      {
        FreeBuffer();
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

  internal partial class UnicodeStringMarshaler : context_node_base, IDisposable
  {
    private IntPtr _ip;

    public unsafe UnicodeStringMarshaler(char** _to_object, string _from_object)
    {
      // StringToHGlobalUni allocates the string plus a terminating null character; a null string
      // gives IntPtr.Zero, which leaves the caller's pointer null.
      _ip = Marshal.StringToHGlobalUni(_from_object);
      *_to_object = (char*)_ip.ToPointer();
    }

    private void FreeString()
    {
      // Zeroed after freeing, so a second call frees nothing.
      Marshal.FreeHGlobal(_ip);
      _ip = IntPtr.Zero;
    }

    ~UnicodeStringMarshaler()
    {
      Dispose(false);
    }

    protected virtual void Dispose(bool disposing)
    {
      FreeString();
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

  internal class marshal_context : IDisposable
  {
    internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

    private void CleanUp()
    {
      // Items that are not IDisposable are skipped, and the list itself is left unchanged.
      foreach (var item in _clean_up_list)
      {
        var disposable = item as IDisposable;
        if (disposable != null)
        {
          disposable.Dispose();
        }
      }
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        CleanUp();
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    public unsafe string MarshalString(std.NativeString* _from)
    {
      return Module1.MarshalNativeString(_from);
    }

    public class MarshalNodeA
    {
    }

    public class MarshalNodeB
    {
    }

    public class StringMarshaler
    {
      /// <summary>
      /// _clean_up_list is not touched; the result comes straight from Module1.MarshalNativeString.
      /// </summary>
      public static unsafe string marshal_as(std.NativeString* _from, LinkedList<object> _clean_up_list)
      {
        return Module1.MarshalNativeString(_from);
      }
    }
  }

  internal class ContextlessNodeA : context_node_base
  {
    public new static bool _Needs_Context = false;
  }

  internal class ContextlessNodeB : context_node_base
  {
    public new static bool _Needs_Context = false;
  }
}
