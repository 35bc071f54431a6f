/*
 * Pairs a native adjustment layer, held by SafeAdjustmentLayerHandle, with the ordered list of
 * MiplEffect wrappers applied on it. The wrapper's list and the engine layer's effect list stay in
 * the same order, so a position in _effects is also the engine index. Construction adds effects in
 * list order, and removal deletes the same index from both lists. Effect-level calls find a
 * wrapper by its id and forward to it; when no effect has that id they do nothing or return null
 * or false. Layer-level calls cast the raw layer to its base layer for the shared Module1 layer
 * functions.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Microsoft.Win32.SafeHandles;

namespace CyraTo
{
  /// <summary>
  /// Wraps a managed pointer to a safe handle (unique_ptr).
  /// </summary>
  public class SafeAdjustmentLayerHandle : SafeHandleZeroOrMinusOneIsInvalid
  {
    /// <summary>
    /// The native unique-pointer object, also stored in handle so SafeHandle's validity check sees
    /// it.
    /// </summary>
    protected unsafe std.AdjustmentLayerPtr* pPtr;
    /// <summary>
    /// Bytes currently reported to the GC through AddMemoryPressure, kept so the same amount can be
    /// removed later.
    /// </summary>
    protected ulong _gcPressure;

    [SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected unsafe override bool ReleaseHandle()
    {
      // An invalid handle (zero or −1) skips the deletion, yet the method still returns true.
      if (!IsInvalid)
      {
        if (pPtr != null)
        {
          Module1.DeleteAdjustmentLayerPtr(pPtr, 1u); // destructor
        }

        // Clearing handle and the pressure together means a repeated release finds IsInvalid true,
        // so it neither deletes nor removes pressure a second time.
        this.handle = IntPtr.Zero;
        RemoveGCPressure();
      }

      GC.KeepAlive(this);

      return true;
    }

    [SecurityCritical]
    protected void RemoveGCPressure()
    {
      // Zero means nothing was added, so there is nothing to remove.
      if (_gcPressure > 0)
      {
        GC.RemoveMemoryPressure((long)_gcPressure);
      }

      _gcPressure = 0;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    [SecurityTreatAsSafe]
    [SecurityCritical]
    public unsafe SafeAdjustmentLayerHandle()
      : base(ownsHandle: true)
    {
      pPtr = null;
      _gcPressure = 0;
    }

    /// <summary>
    /// The handle takes ownership of ptr, and ReleaseHandle deletes it when the handle is disposed
    /// or finalized.
    /// </summary>
    public unsafe SafeAdjustmentLayerHandle(std.AdjustmentLayerPtr* ptr)
      : this()
    {
      pPtr = ptr;
      handle = (IntPtr)ptr;
    }

    public void SetGCPressure(ulong gcPressure)
    {
      // Replaces rather than adds: the old amount is removed first, so calling with 1000 and then
      // 400 leaves 400 reported.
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
    public unsafe Layout.AdjustmentLayer* op_MemberSelection()
    {
      // The returned pointer stays valid only while this handle is undisposed.
      var p = Module1.LoadAdjustmentLayer((std.AdjustmentLayerPtrBase*)pPtr); // managed accessor to this->get()
      GC.KeepAlive(this);
      return p;
    }
  } // class

} // namespace

namespace CyraTo
{
  public partial class MiplAdjustmentLayer : IMiplBaseLayer, IDisposable
  {
    /// <summary>
    /// Owns the engine layer; disposing the layer releases this handle but not the effects in
    /// _effects.
    /// </summary>
    private readonly SafeAdjustmentLayerHandle _adjustmentLayer;
    /// <summary>
    /// Kept in the same order as the engine layer's effects, which lets RemoveEffect use a list
    /// index as the engine index.
    /// </summary>
    private List<MiplEffect> _effects;
    private uint _id;

    /// <summary>
    /// Makes the engine's adjustment layer applying the effects, in their order.
    /// </summary>
    public unsafe MiplAdjustmentLayer(uint id, List<MiplEffect> effects)
    {
      var layer = (std.AdjustmentLayerPtr*)Module1.@new(16uL);
      Module1.CreateAdjustmentLayer(layer);
      _adjustmentLayer = new SafeAdjustmentLayerHandle(layer);
      // A copy, so later changes to the caller's list do not reach this layer.
      _effects = new List<MiplEffect>(effects);
      _id = id;
      for (var idx = 0; idx < _effects.Count; ++idx)
      {
        // Effects go in in list order, and that order sets each effect's engine index. With
        // effects A, B, C, B sits at index 1 in both lists.
        Module1.AddLayerEffect(_adjustmentLayer.op_MemberSelection(), _effects[idx].GetNativeEffect());
      }
    }

    /// <summary>
    /// False when the effect is not on this layer.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public unsafe bool RemoveEffect(MiplEffect effect)
    {
      // IndexOf uses the list's equality check, so if an effect appears twice only its first
      // occurrence is removed.
      var idx = _effects.IndexOf(effect);
      if (idx < 0)
      {
        return false;
      }

      // The engine removal comes first and the list removal second, both at the same index. Later
      // effects then shift down by one in both lists and stay aligned.
      Module1.RemoveLayerEffect(_adjustmentLayer.op_MemberSelection(), (ulong)idx);
      _effects.RemoveAt(idx);
      GC.KeepAlive(this);
      return true;
    }

    #region Методы IMiplBaseLayer
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool RemoveEffect(uint idEffect)
      {
          var effect = GetEffect(idEffect);

          if (effect == null)
          {
            return false;
          }

          return RemoveEffect(effect);
      }

      public MiplEffect GetEffect(uint idEffect)
      {
          // Linear search; when two effects share an id, the first one in layer order wins.
          for (var idx = 0; idx < _effects.Count; ++idx)
          {
              if (_effects[idx].GetId() == idEffect)
              {
                  return _effects[idx];
              }
          }

          return null;
      }

    public uint GetIdEffect(int pos)
    {
      // pos indexes the layer order; outside 0 to Count − 1 the list throws
      // ArgumentOutOfRangeException.
      return (_effects[pos].GetId());
    }

    public void SetParameterValue(uint idEffect, string nameParameter, float value)
    {
      // An unknown id is ignored without any error.
      var effect = GetEffect(idEffect);
      if (effect != null)
      {
        effect.SetParameterValue(nameParameter, value);
      }
    }

    /// <summary>
    /// Resets every effect in layer order; an empty layer does nothing.
    /// </summary>
    public void SetParametersDefault()
    {
      for (var idx = 0; idx < _effects.Count; ++idx)
      {
        _effects[idx].SetParametersDefault();
      }
    }

    public List<IMiplParameter> GetEffectParameters(uint idEffect)
    {
      var effect = GetEffect(idEffect);
      if (effect == null)
      {
        return null;
      }
      return effect.GetParameters();
    }

    public void SetOptionalDataParameter(uint idEffect, Dictionary<string, object> parameters)
    { 
      var effect = GetEffect(idEffect);
      if (effect != null)
      {
        effect.SetOptionalData(parameters);
      }
    }

    public void SetOptionalDataParameter(uint idEffect, string nameParameter, object optionalData)
    { 
      var effect = GetEffect(idEffect);
      if (effect != null)
      {
        effect.SetOptionalData(nameParameter, optionalData);
      }
    }

    public object GetOptionalData(uint idEffect, string nameParameter)
    {
      var effect = GetEffect(idEffect);
      if (effect == null)
      {
        return null;
      }

      return effect.GetOptionalData(nameParameter);
    }

    public List<IMiplParameter> GetSuggestedParameters(uint idEffect)
    {
      var effect = GetEffect(idEffect);
      if (effect == null)
      {
        return null;
      }

      // Forwards to the effect, which reads the parameters of the engine's suggested version of
      // it.
      return effect.GetSuggestedParameters();
    }

    public virtual uint GetId()
    {
      return _id;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual unsafe bool IsEnabled()
    {
      // The adjustment layer is passed as its base layer, so the same Module1 layer calls used by
      // MiplImageLayer serve here too.
      var retVal = Module1.IsLayerEnabled((Layout.BaseLayer*)_adjustmentLayer.op_MemberSelection());
      GC.KeepAlive(this);
      return retVal;
    }

    public virtual unsafe void SetEnabled([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool flag)
    {
      Module1.SetLayerEnabled((Layout.BaseLayer*)_adjustmentLayer.op_MemberSelection(), flag);
      GC.KeepAlive(this);
    }

    public virtual unsafe uint GetLevel()
    {
      var retVal = (uint)Module1.GetLayerLevel((Layout.BaseLayer*)_adjustmentLayer.op_MemberSelection());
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
      var retVal = Module1.GetLayerOpacity((Layout.BaseLayer*)_adjustmentLayer.op_MemberSelection());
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
      Module1.SetLayerOpacity((Layout.BaseLayer*)_adjustmentLayer.op_MemberSelection(), opacity);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Gets the effect amount value of the adjustment layer.
    ///
    /// The value will be a float between 0.0 and 1.0.
    /// </summary>
    public virtual unsafe float GetEffectAmount()
    {
      var retVal = Module1.GetLayerEffectAmount((Layout.BaseLayer*)_adjustmentLayer.op_MemberSelection());
      GC.KeepAlive(this);
      return retVal;
    }

    /// <summary>
    /// Sets the effect amount value of the adjustment layer.
    ///
    /// The value must be a float between 0.0 and 1.0.
    /// </summary>
    public virtual unsafe void SetEffectAmount(float amount)
    {
      Module1.SetLayerEffectAmount((Layout.BaseLayer*)_adjustmentLayer.op_MemberSelection(), amount);
      GC.KeepAlive(this);
    }

    public virtual unsafe MiplBlendMode GetBlendMode()
    {
      var retVal = (MiplBlendMode)Module1.GetLayerBlendMode((Layout.BaseLayer*)_adjustmentLayer.op_MemberSelection());
      GC.KeepAlive(this);
      return retVal;
    }

    public virtual unsafe void SetBlendMode(MiplBlendMode blendMode)
    {
      var blendModeTmp = (Layout.BlendModeType)blendMode;
      Module1.SetLayerBlendMode((Layout.BaseLayer*)_adjustmentLayer.op_MemberSelection(), blendModeTmp);
      GC.KeepAlive(this);
    }

    #endregion

    #region Члены IDisposable
    /// <summary>
    /// As in MiplEffect, only an explicit Dispose frees the engine layer here; otherwise release is
    /// left to the SafeHandle finalizer.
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
          (this._adjustmentLayer)?.Dispose();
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
