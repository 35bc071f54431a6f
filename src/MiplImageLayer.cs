using System;
using System.Security;
using Microsoft.Win32.SafeHandles;

namespace CyraTo
{
  /// <summary>
  /// Wraps a managed pointer to a safe handle (unique_ptr).
  /// </summary>
  public class SafeImageLayerHandle : SafeHandleZeroOrMinusOneIsInvalid
  {
    /// <summary>
    /// Owned native smart-pointer object, deleted in ReleaseHandle; same lifetime rules as the
    /// adjustment layer handle.
    /// </summary>
    protected unsafe std.ImageLayerPtr* pPtr;
    protected ulong _gcPressure;

    [SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected unsafe override bool ReleaseHandle()
    {
      // Release happens only while valid, and the handle is zeroed afterwards so a repeated
      // release is a no-op.
      if (!IsInvalid)
      {
        if (pPtr != null)
        {
          // 1u selects the deleting destructor, which also frees the pointer object.
          Module1.DeleteImageLayerPtr(pPtr, 1u); // destructor
        }

        this.handle = IntPtr.Zero;
        RemoveGCPressure();
      }

      GC.KeepAlive(this);

      return true;
    }

    [SecurityCritical]
    protected void RemoveGCPressure()
    {
      // Clears the stored amount so pressure is never removed twice.
      if (_gcPressure > 0)
      {
        GC.RemoveMemoryPressure((long)_gcPressure);
      }

      _gcPressure = 0;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    [SecurityCritical]
    [SecurityTreatAsSafe]
    public unsafe SafeImageLayerHandle()
      : base(ownsHandle: true)
    {
      pPtr = null;
      _gcPressure = 0;
    }

    public unsafe SafeImageLayerHandle(std.ImageLayerPtr* ptr)
      : this()
    {
      pPtr = ptr;
      handle = (IntPtr)ptr;
    }

    /// <summary>
    /// Any earlier pressure is removed before the new amount is registered, so the total never
    /// stacks.
    /// </summary>
    public void SetGCPressure(ulong gcPressure)
    {
      RemoveGCPressure();
      _gcPressure = gcPressure;
      if (gcPressure > 0)
      {
        GC.AddMemoryPressure((long)gcPressure);
      }
    }

    /// <summary>
    /// Get pointer to native object.
    /// </summary>
    [SecurityCritical]
    public unsafe Layout.ImageLayer* op_MemberSelection()
    {
      // The raw pointer is valid only while this handle lives; KeepAlive covers just the native
      // call itself.
      var p = Module1.LoadImageLayer((std.ImageLayerPtrBase*)pPtr); // managed accessor to this->get()
      GC.KeepAlive(this);
      return p;
    }
  } // class

} // namespace

namespace CyraTo
{
  /// <summary>
  /// Same property surface as the adjustment layer, but with no effect list.
  /// </summary>
  public class MiplImageLayer : IMiplBaseLayer, IDisposable
  {
    private readonly SafeImageLayerHandle _imageLayer;
    private uint _id;

    /// <summary>
    /// Makes the engine's layer showing the image.
    /// </summary>
    public unsafe MiplImageLayer(uint id, IMiplImage image)
    {
      var layer = (std.ImageLayerPtr*)Module1.@new(16uL);
      Module1.CreateImageLayer(layer, ((MiplImage)image).GetNativeImage());
      _imageLayer = new SafeImageLayerHandle(layer);
      _id = id;
      GC.KeepAlive(image);
    }

    #region Методы IMiplBaseLayer

    public virtual uint GetId()
    {
      return _id;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual unsafe bool IsEnabled()
    {
      // Cast to the base layer type so the shared native layer functions can be used.
      var retVal = Module1.IsLayerEnabled((Layout.BaseLayer*)_imageLayer.op_MemberSelection());
      GC.KeepAlive(this);
      return retVal;
    }

    public virtual unsafe void SetEnabled([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool flag)
    {
      Module1.SetLayerEnabled((Layout.BaseLayer*)_imageLayer.op_MemberSelection(), flag);
      GC.KeepAlive(this);
    }

    public virtual unsafe uint GetLevel()
    {
      var retVal = (uint)Module1.GetLayerLevel((Layout.BaseLayer*)_imageLayer.op_MemberSelection());
      GC.KeepAlive(this);
      return retVal;
    }

    /// <summary>
    /// Gets the opacity value of the layer.
    ///
    /// The value will be a float between 0.0 and 1.0.
    /// </summary>
    public virtual unsafe float GetOpacity()
    {
      var retVal = Module1.GetLayerOpacity((Layout.BaseLayer*)_imageLayer.op_MemberSelection());
      GC.KeepAlive(this);
      return retVal;
    }

    /// <summary>
    /// Sets the opacity value of the layer.
    ///
    /// The value must be a float between 0.0 and 1.0.
    /// </summary>
    public virtual unsafe void SetOpacity(float opacity)
    {
      Module1.SetLayerOpacity((Layout.BaseLayer*)_imageLayer.op_MemberSelection(), opacity);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Gets the effect amount value of the image layer.
    ///
    /// The value will be a float between 0.0 and 1.0.
    /// </summary>
    public virtual unsafe float GetEffectAmount()
    {
      var retVal = Module1.GetLayerEffectAmount((Layout.BaseLayer*)_imageLayer.op_MemberSelection());
      GC.KeepAlive(this);
      return retVal;
    }

    /// <summary>
    /// Sets the effect amount value of the image layer.
    ///
    /// The value must be a float between 0.0 and 1.0.
    /// </summary>
    public virtual unsafe void SetEffectAmount(float amount)
    {
      Module1.SetLayerEffectAmount((Layout.BaseLayer*)_imageLayer.op_MemberSelection(), amount);
      GC.KeepAlive(this);
    }

    public virtual unsafe MiplBlendMode GetBlendMode()
    {
      var retVal = (MiplBlendMode)Module1.GetLayerBlendMode((Layout.BaseLayer*)_imageLayer.op_MemberSelection());
      GC.KeepAlive(this);
      return retVal;
    }

    public virtual unsafe void SetBlendMode(MiplBlendMode blendMode)
    {
      // The cast assumes matching numeric values between the two enums; out-of-range values pass
      // through unchecked.
      var blendModeTmp = (Layout.BlendModeType)blendMode;
      Module1.SetLayerBlendMode((Layout.BaseLayer*)_imageLayer.op_MemberSelection(), blendModeTmp);
      GC.KeepAlive(this);
    }

    #endregion

    #region Члены IDisposable
    /// <summary>
    /// The handle is disposed only on explicit Dispose; the finalizer path is left to the handle
    /// itself.
    /// </summary>
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
        }
        finally
        {
          (this._imageLayer)?.Dispose();
        }
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion
  }
}
