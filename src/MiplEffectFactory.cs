/*
 * Builds MiplEffect wrappers from engine effect names and answers parameter and optional-data
 * queries. A query can name an existing wrapper or an effect name, which is made fresh with id 0.
 * A null wrapper, or a name the engine does not know, makes the object and list queries return
 * null.
 */
using System.Collections.Generic;

namespace CyraTo
{
  public partial class MiplEffectFactory
  {
    /// <summary>
    /// Null when the engine has no effect of that name.
    /// </summary>
    public unsafe MiplEffect makeEffectWithID(string nameEffect, uint id)
    {
      // 16-byte slot that MakeEffect fills. On success EffectNativeHandle takes it over; otherwise
      // it is deleted here before null is returned.
      var effect = (std.EffectSharedPtr*)Module1.@new(16uL);
      char* name;
      using (new msclr.interop.UnicodeStringMarshaler(&name, nameEffect))
      {
        Module1.MakeEffect(name, effect);
      }
      if (Module1.IsNullEffectSharedPtr(effect, null))
      {
        Module1.DeleteEffect(effect, 1u);
        return null;
      }
      return new MiplEffect(new EffectNativeHandle(effect), id);
    }

    public object GetOptionalData(MiplEffect effect, string nameParameter)
    {
      if (effect == null)
      {
        return null;
      }
      return effect.GetOptionalData(nameParameter);
    }

    public OptionalDataEnum GetOptionalDataType(MiplEffect effect, string nameParameter)
    {
      // The kind is worked out from the returned managed value, so a missing effect or name passes
      // null to GetOptionalDataKind.
      return Module1.GetOptionalDataKind(GetOptionalData(effect, nameParameter));
    }

    public List<IMiplParameter> GetEffectParameters(MiplEffect effect)
    {
      if (effect == null)
      {
        return null;
      }
      return effect.GetParameters();
    }

    public List<IMiplParameter> GetEffectParameters(string nameEffect)
    {
      var effect = makeEffectWithID(nameEffect, 0u);
      if (effect == null)
      {
        return null;
      }
      return effect.GetParameters();
    }

    public object GetOptionalData(string nameEffect, string nameParameter)
    {
      var effect = makeEffectWithID(nameEffect, 0u);
      return GetOptionalData(effect, nameParameter);
    }

    public OptionalDataEnum GetOptionalDataType(string nameEffect, string nameParameter)
    {
      var effect = makeEffectWithID(nameEffect, 0u);
      return GetOptionalDataType(effect, nameParameter);
    }
  }
}
