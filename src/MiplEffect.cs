/*
 * Wraps one engine effect held through EffectNativeHandle and exposes its numbered parameters, its
 * named optional data and the engine's suggested parameters. Each method gets the raw effect
 * through op_MemberSelection and makes one or more Module1 calls on it. It ends with
 * GC.KeepAlive(this), so the wrapper and its handle stay reachable until those calls return.
 * Strings reach the engine as UTF-16 buffers from UnicodeStringMarshaler, and those buffers live
 * only inside their using block. Optional data has one of three shapes chosen by OptionalDataEnum:
 * a float list, a string, or a list of named float sets.
 */
using System;
using System.Collections.Generic;

namespace CyraTo
{
  public partial class MiplEffect : IDisposable
  {
    /// <summary>
    /// Owns the engine effect; disposing this wrapper disposes the handle.
    /// </summary>
    private readonly EffectNativeHandle _effect;
    /// <summary>
    /// A caller-chosen id that MiplAdjustmentLayer matches in GetEffect; GetSuggestedParameters
    /// passes it on to its temporary wrapper.
    /// </summary>
    private uint _id;

    internal MiplEffect(EffectNativeHandle effect, uint id)
    {
      _effect = effect;
      _id = id;
    }

    /// <summary>
    /// The engine's effect, for the layer that applies it.
    /// </summary>
    internal unsafe Layout.Effect* GetNativeEffect()
    {
      // The raw pointer stays valid only while this wrapper is alive and undisposed. KeepAlive
      // here covers only this call, so a caller such as MiplAdjustmentLayer has to keep the
      // wrapper itself.
      var effect = _effect.op_MemberSelection();
      GC.KeepAlive(this);
      return effect;
    }

    /// <summary>
    /// The effect's parameters in the engine's order; each shares the engine's parameter.
    /// </summary>
    public unsafe List<IMiplParameter> GetParameters()
    {
      var parameters = new List<IMiplParameter>();
      var effect = _effect.op_MemberSelection();
      // Indexes run from 0 to count − 1 in the engine's order, and a count of 0 gives an empty
      // list.
      var count = Module1.GetEffectParametersCount(effect);
      for (var idx = 0uL; idx < count; ++idx)
      {
        // Allocates a 16-byte slot that GetEffectParameter fills with a shared pointer to the
        // idx-th parameter; the slot is then handed to ParameterNativeHandle.
        var parameter = (std.ParameterSharedPtr*)Module1.@new(16uL);
        Module1.GetEffectParameter(effect, idx, parameter);
        parameters.Add(new MiplParameter(new ParameterNativeHandle(parameter)));
      }
      GC.KeepAlive(this);
      return parameters;
    }

    /// <summary>
    /// A name the effect doesn't have changes nothing.
    /// </summary>
    public unsafe void SetParameterValue(string nameParameter, float value)
    {
      char* name;
      // The name buffer is freed at the end of the using block, so the engine call has to stay
      // inside it.
      using (new msclr.interop.UnicodeStringMarshaler(&name, nameParameter))
      {
        Module1.SetEffectParameterValue(_effect.op_MemberSelection(), name, value);
      }
      GC.KeepAlive(this);
    }

    public unsafe void SetParametersDefault()
    {
      Module1.SetEffectParametersDefault(_effect.op_MemberSelection());
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Sends each pair through the single-name overload in the dictionary's enumeration order. If
    /// one pair throws, the pairs before it are already set.
    /// </summary>
    public void SetOptionalData(Dictionary<string, object> parameters)
    {
      foreach (var parameter in parameters)
      {
        SetOptionalData(parameter.Key, parameter.Value);
      }
    }

    /// <summary>
    /// Data of a kind Module1.GetOptionalDataKind doesn't know is not sent.
    /// </summary>
    public unsafe void SetOptionalData(string nameParameter, object optionalData)
    {
      var effect = _effect.op_MemberSelection();
      char* name;
      using (new msclr.interop.UnicodeStringMarshaler(&name, nameParameter))
      {
        // The kind is read from the managed object, and each case casts that object to the
        // matching shape: List<float>, string, or List<Tuple<string, Dictionary<string, float>>>.
        switch (Module1.GetOptionalDataKind(optionalData))
        {
          case OptionalDataEnum.ArrayReal:
            // ToArray copies the list into an array so fixed can pin one contiguous buffer of
            // Length floats for the call.
            var values = ((List<float>)optionalData).ToArray();
            fixed (float* first = values)
            {
              Module1.SetEffectOptionalReals(effect, name, first, (ulong)values.Length);
            }
            break;
          case OptionalDataEnum.String:
            char* text;
            using (new msclr.interop.UnicodeStringMarshaler(&text, (string)optionalData))
            {
              Module1.SetEffectOptionalString(effect, name, text);
            }
            break;
          case OptionalDataEnum.ArrayParameter:
            var sets = (List<Tuple<string, Dictionary<string, float>>>)optionalData;
            // The set count is sent first; the calls below then address each set by its index,
            // from 0 to Count − 1.
            Module1.SetEffectOptionalSets(effect, name, (ulong)sets.Count);
            for (var idx = 0; idx < sets.Count; ++idx)
            {
              char* setName;
              using (new msclr.interop.UnicodeStringMarshaler(&setName, sets[idx].Item1))
              {
                Module1.SetEffectOptionalSetName(effect, name, (ulong)idx, setName);
              }
              // Values are sent one key at a time, so an empty dictionary sends only the set's
              // name.
              foreach (var value in sets[idx].Item2)
              {
                char* key;
                using (new msclr.interop.UnicodeStringMarshaler(&key, value.Key))
                {
                  Module1.SetEffectOptionalSetValue(effect, name, (ulong)idx, key, value.Value);
                }
              }
            }
            break;
        }
      }
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Null when the effect has no optional data of that name.
    /// </summary>
    public unsafe object GetOptionalData(string nameParameter)
    {
      object result = null;
      var effect = _effect.op_MemberSelection();
      char* name;
      using (new msclr.interop.UnicodeStringMarshaler(&name, nameParameter))
      {
        switch ((OptionalDataEnum)Module1.GetEffectOptionalDataKind(effect, name))
        {
          case OptionalDataEnum.ArrayReal:
            // Uses two calls: the first, with a null buffer and length 0, returns the count that
            // sizes the array, and the second fills it. For example, a count of 3 gives a float[3]
            // that is pinned, filled, then copied into a List<float>.
            var values = new float[Module1.GetEffectOptionalReals(effect, name, null, 0uL)];
            fixed (float* first = values)
            {
              Module1.GetEffectOptionalReals(effect, name, first, (ulong)values.Length);
            }
            result = new List<float>(values);
            break;
          case OptionalDataEnum.String:
            std.NativeString text;
            Module1.GetEffectOptionalString(effect, name, &text);
            result = Module1.ToManagedString(&text);
            break;
          case OptionalDataEnum.ArrayParameter:
            var sets = new List<Tuple<string, Dictionary<string, float>>>();
            var setsCount = Module1.GetEffectOptionalSetsCount(effect, name);
            for (var idx = 0uL; idx < setsCount; ++idx)
            {
              var set = new Dictionary<string, float>();
              var valuesCount = Module1.GetEffectOptionalSetSize(effect, name, idx);
              for (var pos = 0uL; pos < valuesCount; ++pos)
              {
                std.NativeString key;
                // Each key comes back with its value; a key repeated within one set would make
                // Dictionary.Add throw.
                var value = Module1.GetEffectOptionalSetValue(effect, name, idx, pos, &key);
                set.Add(Module1.ToManagedString(&key), value);
              }
              std.NativeString setName;
              // The set name is read after its values, and sets keep the engine's index order.
              Module1.GetEffectOptionalSetName(effect, name, idx, &setName);
              sets.Add(Tuple.Create(Module1.ToManagedString(&setName), set));
            }
            result = sets;
            break;
        }
      }
      GC.KeepAlive(this);
      return result;
    }

    /// <summary>
    /// The parameters the engine suggests for the effect as it stands now.
    /// </summary>
    public unsafe List<IMiplParameter> GetSuggestedParameters()
    {
      // Slot for the suggested effect. The temporary MiplEffect below owns it and disposes it at
      // the end of the using block, after GetParameters has built the list.
      var suggested = (std.EffectSharedPtr*)Module1.@new(16uL);
      Module1.GetSuggestedEffect(_effect.op_MemberSelection(), suggested);
      GC.KeepAlive(this);
      using (var effect = new MiplEffect(new EffectNativeHandle(suggested), _id))
      {
        return effect.GetParameters();
      }
    }

    public uint GetId()
    {
      return _id;
    }

    /// <summary>
    /// Maps value piecewise-linearly so that min stays min, defultValue goes to 0 and max stays
    /// max. With min −100, default 10 and max 100, value 10 gives 0, value 5 gives 105·100/110 −
    /// 100 ≈ −4.55, and value 55 gives 45·100/90 = 50.
    /// </summary>
    private unsafe float LinearNormalize(double* value, double* minValue, double* maxValue, double* defultValue)
    {
      var retVal = 0.0;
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
    /// Log curve that maps min to −100, defultValue to 0 and max to 100. With min 0, default 20 and
    /// max 100 (lownumb 20, upnumb 80), value 20 gives log(1)·100 = 0, value 100 gives
    /// log(4)·100/log(4) = 100, and value 0 gives log(0.25)·100/log(4) = −100.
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
    /// Inverse of LinearNormalize: negative values scale between min and defultValue, and the rest
    /// scale between defultValue and max. With min −100, default 10 and max 100, value 0 gives 10
    /// and value 50 gives 90·50/100 + 10 = 55.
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
    /// Inverse of NonLinearNormalize. With min 0, default 20 and max 100, value 100 gives nalpha 4¹
    /// − 1 = 3 and then 1600/60·3 + 20 = 100, while value 0 gives nalpha 0 and returns the default,
    /// 20.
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
    /// Only an explicit Dispose releases the engine effect; with disposing false nothing is freed
    /// here.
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
