// Stand-in for the native engine's effects and layers: a small catalogue of effects with numeric
// parameters and optional data, the effects made from it, and the adjustment and image layers that
// keep their properties.
using System;
using System.Collections.Generic;
using System.Linq;

internal partial class Module1
{
    internal class EngineParameter
    {
        internal string Name;
        internal float Min;
        internal float Max;
        internal float Default;
        internal float Value;
        internal bool Hidden;

        internal EngineParameter(string name, float min, float max, float defaultValue, bool hidden = false)
        {
            Name = name;
            Min = min;
            Max = max;
            Default = defaultValue;
            Value = defaultValue;
            Hidden = hidden;
        }

        internal EngineParameter WithValue(float value)
        {
            return new EngineParameter(Name, Min, Max, Default, Hidden) { Value = value };
        }
    }

    /// <summary>
    /// A named set of parameter values, one kind of optional data.
    /// </summary>
    internal class EngineParameterSet
    {
        internal string Name;
        internal List<KeyValuePair<string, float>> Values = new List<KeyValuePair<string, float>>();
    }

    /// <summary>
    /// An effect: its parameters, and its optional data by name, each a List&lt;float&gt;, a string
    /// or a List&lt;EngineParameterSet&gt;.
    /// </summary>
    internal class EngineEffect
    {
        internal string Name;
        internal List<EngineParameter> Parameters;
        internal Dictionary<string, object> OptionalData;
    }

    /// <summary>
    /// Every effect the engine makes, with its parameters (name, minimum, maximum, default) and the
    /// defaults of its optional data.
    /// </summary>
    private static EngineEffect CatalogueEffect(string name)
    {
        switch (name)
        {
            case "Exposure":
                return new EngineEffect
                {
                    Name = name,
                    Parameters = new List<EngineParameter> { new EngineParameter("Exposure", -5f, 5f, 0f), new EngineParameter("Contrast", -100f, 100f, 0f), new EngineParameter("Highlights", -100f, 100f, 0f), new EngineParameter("Version", 1f, 3f, 2f, hidden: true) },
                    OptionalData = new Dictionary<string, object> { { "ToneCurve", new List<float> { 0f, 0.5f, 1f } } }
                };
            case "WhiteBalance":
                return new EngineEffect
                {
                    Name = name,
                    Parameters = new List<EngineParameter> { new EngineParameter("Temperature", 2000f, 50000f, 6500f), new EngineParameter("Tint", -150f, 150f, 0f) },
                    OptionalData = new Dictionary<string, object> { { "Preset", "As Shot" } }
                };
            case "ColorGrading":
                return new EngineEffect
                {
                    Name = name,
                    Parameters = new List<EngineParameter> { new EngineParameter("Saturation", -100f, 100f, 0f), new EngineParameter("Vibrance", -100f, 100f, 0f) },
                    OptionalData = new Dictionary<string, object>
                    {
                        { "Looks", new List<EngineParameterSet> { new EngineParameterSet { Name = "Neutral", Values = { new KeyValuePair<string, float>("Saturation", 0f) } } } }
                    }
                };
            default:
                return null;
        }
    }

    /// <summary>
    /// The catalogue's effect of that name into the holder; an unknown name leaves it empty.
    /// </summary>
    internal static unsafe void MakeEffect(char* _Name, std.EffectSharedPtr* _Effect)
    {
        EngineHold(_Effect, CatalogueEffect(EngineString(_Name)));
    }

    internal static unsafe void DeleteEffect(std.EffectSharedPtr* _Effect, uint _Flags)
    {
        EngineRelease(_Effect, _Flags);
    }

    internal static unsafe void DeleteParameter(std.ParameterSharedPtr* _Parameter, uint _Flags)
    {
        EngineRelease(_Parameter, _Flags);
    }

    internal static unsafe ulong GetEffectParametersCount(Layout.Effect* _Effect)
    {
        return (ulong)EngineObject<EngineEffect>(_Effect).Parameters.Count;
    }

    internal static unsafe void GetEffectParameter(Layout.Effect* _Effect, ulong _Index, std.ParameterSharedPtr* _Parameter)
    {
        EngineHold(_Parameter, EngineObject<EngineEffect>(_Effect).Parameters[(int)_Index]);
    }

    internal static unsafe void SetEffectParameterValue(Layout.Effect* _Effect, char* _Name, float _Value)
    {
        string name = EngineString(_Name);
        foreach (EngineParameter parameter in EngineObject<EngineEffect>(_Effect).Parameters.Where(parameter => parameter.Name == name))
        {
            parameter.Value = _Value;
        }
    }

    internal static unsafe void SetEffectParametersDefault(Layout.Effect* _Effect)
    {
        foreach (EngineParameter parameter in EngineObject<EngineEffect>(_Effect).Parameters)
        {
            parameter.Value = parameter.Default;
        }
    }

    /// <summary>
    /// A new effect whose parameters are halfway between the effect's values and their defaults.
    /// </summary>
    internal static unsafe void GetSuggestedEffect(Layout.Effect* _Effect, std.EffectSharedPtr* _Suggested)
    {
        EngineEffect effect = EngineObject<EngineEffect>(_Effect);
        EngineHold(_Suggested, new EngineEffect
        {
            Name = effect.Name,
            Parameters = effect.Parameters.Select(parameter => parameter.WithValue((parameter.Value + parameter.Default) / 2f)).ToList(),
            OptionalData = new Dictionary<string, object>(effect.OptionalData)
        });
    }

    internal static unsafe float mipl_Parameter_getMinValue(Layout.Parameter* _Parameter)
    {
        return EngineObject<EngineParameter>(_Parameter).Min;
    }

    internal static unsafe float mipl_Parameter_getMaxValue(Layout.Parameter* _Parameter)
    {
        return EngineObject<EngineParameter>(_Parameter).Max;
    }

    internal static unsafe float mipl_Parameter_getDefaultValue(Layout.Parameter* _Parameter)
    {
        return EngineObject<EngineParameter>(_Parameter).Default;
    }

    internal static unsafe float mipl_Parameter_getValue(Layout.Parameter* _Parameter)
    {
        return EngineObject<EngineParameter>(_Parameter).Value;
    }

    internal static unsafe bool mipl_Parameter_isNondefault(Layout.Parameter* _Parameter)
    {
        EngineParameter parameter = EngineObject<EngineParameter>(_Parameter);
        return parameter.Value != parameter.Default;
    }

    internal static unsafe bool mipl_Parameter_isHidden(Layout.Parameter* _Parameter)
    {
        return EngineObject<EngineParameter>(_Parameter).Hidden;
    }

    private static unsafe object OptionalData(Layout.Effect* _Effect, char* _Name)
    {
        EngineObject<EngineEffect>(_Effect).OptionalData.TryGetValue(EngineString(_Name), out object data);
        return data;
    }

    private static unsafe void SetOptionalData(Layout.Effect* _Effect, char* _Name, object _Data)
    {
        EngineObject<EngineEffect>(_Effect).OptionalData[EngineString(_Name)] = _Data;
    }

    /// <summary>
    /// The kind of the optional data, numbered as the wrapper's OptionalDataEnum: 1 a float list,
    /// 4 a string, 2 a list of parameter sets, 0 none.
    /// </summary>
    internal static unsafe int GetEffectOptionalDataKind(Layout.Effect* _Effect, char* _Name)
    {
        object data = OptionalData(_Effect, _Name);
        return data is List<float> ? 1 : data is string ? 4 : data is List<EngineParameterSet> ? 2 : 0;
    }

    internal static unsafe void SetEffectOptionalReals(Layout.Effect* _Effect, char* _Name, float* _Values, ulong _Count)
    {
        var values = new List<float>();
        for (ulong idx = 0; idx < _Count; idx++)
        {
            values.Add(_Values[idx]);
        }
        SetOptionalData(_Effect, _Name, values);
    }

    /// <summary>
    /// Copies as many of the floats as fit and answers how many there are.
    /// </summary>
    internal static unsafe ulong GetEffectOptionalReals(Layout.Effect* _Effect, char* _Name, float* _Values, ulong _Capacity)
    {
        var values = (List<float>)OptionalData(_Effect, _Name);
        for (int idx = 0; idx < values.Count && (ulong)idx < _Capacity; idx++)
        {
            _Values[idx] = values[idx];
        }
        return (ulong)values.Count;
    }

    internal static unsafe void SetEffectOptionalString(Layout.Effect* _Effect, char* _Name, char* _Value)
    {
        SetOptionalData(_Effect, _Name, EngineString(_Value));
    }

    internal static unsafe void GetEffectOptionalString(Layout.Effect* _Effect, char* _Name, std.NativeString* _Value)
    {
        EngineString(_Value, (string)OptionalData(_Effect, _Name));
    }

    /// <summary>
    /// Replaces the optional data with that many empty parameter sets.
    /// </summary>
    internal static unsafe void SetEffectOptionalSets(Layout.Effect* _Effect, char* _Name, ulong _Count)
    {
        SetOptionalData(_Effect, _Name, Enumerable.Range(0, (int)_Count).Select(idx => new EngineParameterSet()).ToList());
    }

    private static unsafe EngineParameterSet OptionalSet(Layout.Effect* _Effect, char* _Name, ulong _Index)
    {
        return ((List<EngineParameterSet>)OptionalData(_Effect, _Name))[(int)_Index];
    }

    internal static unsafe void SetEffectOptionalSetName(Layout.Effect* _Effect, char* _Name, ulong _Index, char* _SetName)
    {
        OptionalSet(_Effect, _Name, _Index).Name = EngineString(_SetName);
    }

    internal static unsafe void SetEffectOptionalSetValue(Layout.Effect* _Effect, char* _Name, ulong _Index, char* _Key, float _Value)
    {
        OptionalSet(_Effect, _Name, _Index).Values.Add(new KeyValuePair<string, float>(EngineString(_Key), _Value));
    }

    internal static unsafe ulong GetEffectOptionalSetsCount(Layout.Effect* _Effect, char* _Name)
    {
        return (ulong)((List<EngineParameterSet>)OptionalData(_Effect, _Name)).Count;
    }

    internal static unsafe void GetEffectOptionalSetName(Layout.Effect* _Effect, char* _Name, ulong _Index, std.NativeString* _SetName)
    {
        EngineString(_SetName, OptionalSet(_Effect, _Name, _Index).Name);
    }

    internal static unsafe ulong GetEffectOptionalSetSize(Layout.Effect* _Effect, char* _Name, ulong _Index)
    {
        return (ulong)OptionalSet(_Effect, _Name, _Index).Values.Count;
    }

    internal static unsafe float GetEffectOptionalSetValue(Layout.Effect* _Effect, char* _Name, ulong _Index, ulong _Position, std.NativeString* _Key)
    {
        KeyValuePair<string, float> value = OptionalSet(_Effect, _Name, _Index).Values[(int)_Position];
        EngineString(_Key, value.Key);
        return value.Value;
    }

    /// <summary>
    /// A layer's properties; an adjustment layer applies its effects, an image layer shows its image.
    /// </summary>
    internal class EngineLayer
    {
        internal bool Enabled = true;
        internal int Level;
        internal float Opacity = 1f;
        internal float EffectAmount = 1f;
        internal Layout.BlendModeType BlendMode = Layout.BlendModeType.Normal;
        internal List<EngineEffect> Effects = new List<EngineEffect>();
        internal EngineImage Image;
    }

    internal static unsafe void CreateAdjustmentLayer(std.AdjustmentLayerPtr* _Layer)
    {
        EngineHold(_Layer, new EngineLayer());
    }

    internal static unsafe void CreateImageLayer(std.ImageLayerPtr* _Layer, Layout.Image* _Image)
    {
        EngineHold(_Layer, new EngineLayer { Image = EngineObject<EngineImage>(_Image) });
    }

    internal static unsafe void AddLayerEffect(Layout.AdjustmentLayer* _Layer, Layout.Effect* _Effect)
    {
        EngineObject<EngineLayer>(_Layer).Effects.Add(EngineObject<EngineEffect>(_Effect));
    }

    internal static unsafe void RemoveLayerEffect(Layout.AdjustmentLayer* _Layer, ulong _Index)
    {
        EngineObject<EngineLayer>(_Layer).Effects.RemoveAt((int)_Index);
    }

    internal static unsafe void DeleteAdjustmentLayerPtr(std.AdjustmentLayerPtr* _Layer, uint _Flags)
    {
        EngineRelease(_Layer, _Flags);
    }

    internal static unsafe void DeleteImageLayerPtr(std.ImageLayerPtr* _Layer, uint _Flags)
    {
        EngineRelease(_Layer, _Flags);
    }

    internal static unsafe bool IsLayerEnabled(Layout.BaseLayer* _Layer)
    {
        return EngineObject<EngineLayer>(_Layer).Enabled;
    }

    internal static unsafe void SetLayerEnabled(Layout.BaseLayer* _Layer, bool _Enabled)
    {
        EngineObject<EngineLayer>(_Layer).Enabled = _Enabled;
    }

    internal static unsafe int GetLayerLevel(Layout.BaseLayer* _Layer)
    {
        return EngineObject<EngineLayer>(_Layer).Level;
    }

    internal static unsafe float GetLayerOpacity(Layout.BaseLayer* _Layer)
    {
        return EngineObject<EngineLayer>(_Layer).Opacity;
    }

    internal static unsafe void SetLayerOpacity(Layout.BaseLayer* _Layer, float _Opacity)
    {
        EngineObject<EngineLayer>(_Layer).Opacity = _Opacity;
    }

    internal static unsafe float GetLayerEffectAmount(Layout.BaseLayer* _Layer)
    {
        return EngineObject<EngineLayer>(_Layer).EffectAmount;
    }

    internal static unsafe void SetLayerEffectAmount(Layout.BaseLayer* _Layer, float _Amount)
    {
        EngineObject<EngineLayer>(_Layer).EffectAmount = _Amount;
    }

    internal static unsafe Layout.BlendModeType GetLayerBlendMode(Layout.BaseLayer* _Layer)
    {
        return EngineObject<EngineLayer>(_Layer).BlendMode;
    }

    internal static unsafe void SetLayerBlendMode(Layout.BaseLayer* _Layer, Layout.BlendModeType _BlendMode)
    {
        EngineObject<EngineLayer>(_Layer).BlendMode = _BlendMode;
    }
}
