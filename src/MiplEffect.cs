using System;

namespace CyraTo
{
  public partial class MiplEffect : IDisposable
  {
    private readonly EffectNativeHandle _effect;
    private uint _id;

    public uint GetId()
    {
      return _id;
    }

    /// <summary>
    /// Maps a raw slider value onto a scale where the default sits at 0: values below the default
    /// land in [min, 0], values at or above it in [0, max]. Example: min -100, default 0, max 100
    /// leaves 50 as 50.
    /// </summary>
    private unsafe float LinearNormalize(double* value, double* minValue, double* maxValue, double* defultValue)
    {
      var retVal = 0.0;
      // Values equal to the default take the upper branch and give 0; a default equal to max would
      // divide by zero there.
      if ((*value) < (*defultValue))
      {
        var min = *minValue;
        retVal = ((*value) - min) * (0.0 - min) / ((*defultValue) - min) + min;
      }
      else
      {
        var max = *maxValue;
        retVal = ((*value) - (*defultValue)) * (max - 0) / (max - (*defultValue)) + 0.0;
      }
      return (float)retVal;
    } // LinearNormalize

    /// <summary>
    /// Logarithmic mapping around the default, scaled by 100; only defined when the default is not
    /// midway between min and max and the log argument stays positive.
    /// </summary>
    private unsafe float NonLinearNormalize(double* value, double* minValue, double* maxValue, double* defultValue)
    {
      var defult = *defultValue;
      var upnumb = (float)((*maxValue) - defult);
      var lownumb = (float)(defult - (*minValue));
      var nalpha = Math.Log(((*minValue) + (*maxValue) - defult * 2) * ((*value) - defult) / ((double)lownumb * upnumb) + 1) * 100;
      return (float)(nalpha / Math.Log((double)upnumb / lownumb));
    } // NonLinearNormalize

    /// <summary>
    /// Inverse of LinearNormalize: negative values map back into [min, default], non-negative ones
    /// into [default, max].
    /// </summary>
    private unsafe float LinearDenormalize(double* value, double* minValue, double* maxValue, double* defultValue)
    {
      var retVal = 0.0;
      if ((*value) < 0)
      {
        var min = *minValue;
        retVal = ((*defultValue) - min) * ((*value) - min) / (0.0 - min) + min;
      }
      else
      {
        var max = *maxValue;
        var defult = *defultValue;
        retVal = (max - defult) * ((*value) - 0) / (max - 0.0) + defult;
      }
      return (float)retVal;
    } // LinearDenormalize

    /// <summary>
    /// Inverse of NonLinearNormalize; value / 100 undoes the x100 scaling applied when normalizing.
    /// </summary>
    private unsafe float NonLinearDenormalize(double* value, double* minValue, double* maxValue, double* defultValue)
    {
      var defult = *defultValue;
      var upnumb = (float)((*maxValue) - defult);
      var lownumb = (float)(defult - *minValue);
      var nalpha = Math.Pow((double)upnumb / lownumb, *value / 100) - 1;
      defult = *defultValue;
      return (float)((double)lownumb * upnumb / ((*minValue) + (*maxValue) - defult * 2) * nalpha + defult);
    } // NonLinearDenormalize

    #region Члены IDisposable

    /// <summary>
    /// The native effect handle is released only on explicit Dispose; there is no finalizer here,
    /// so the handle's own release covers the finalizer path.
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
          (this._effect)?.Dispose();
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
