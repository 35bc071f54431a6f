using System.Collections.Generic;

namespace CyraTo
{
  public partial class MiplEffectFactory
  {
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
