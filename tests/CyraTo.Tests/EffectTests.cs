/*
 * Tests the effect factory and the layers built from its effects. The factory makes effects by
 * name and id, lists their parameters and answers optional data of three kinds. An adjustment
 * layer finds its effects by id or index, sets parameter values and optional data, gives suggested
 * values and removes effects. Adjustment and image layers share the same enabled, opacity, amount
 * and blend properties. Read reads every parameter a call returns and then disposes all of them,
 * so no test leaves parameters undisposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyraTo;
using Xunit;

namespace CyraTo.Tests
{
    public class EffectTests
    {
        /// <summary>
        /// Reads each parameter, then disposes them all.
        /// </summary>
        private static T[] Read<T>(List<IMiplParameter> parameters, Func<IMiplParameter, T> read)
        {
            try
            {
                // ToArray runs every read before the finally block. A lazy Select would read the
                // parameters only after they had been disposed.
                return parameters.Select(read).ToArray();
            }
            finally
            {
                parameters.ForEach(parameter => parameter.Dispose());
            }
        }

        [Fact]
        public void FactoryMakesEffectsAndReadsTheirParameters()
        {
            var factory = new MiplEffectFactory();
            // The id given at creation is what GetId returns.
            using (MiplEffect effect = factory.makeEffectWithID("Exposure", 7))
            {
                Assert.Equal(7u, effect.GetId());
            }

            List<IMiplParameter> parameters = factory.GetEffectParameters("Exposure");
            // Each line holds min, max, default, value, non-default and hidden. The fourth
            // Exposure parameter has range 1..3, default 2, and is the only hidden one; invariant
            // formatting keeps "-5" and "1.5" free of culture separators.
            Assert.Equal(new[] { "-5 5 0 0 False False", "-100 100 0 0 False False", "-100 100 0 0 False False", "1 3 2 2 False True" },
                Read(parameters, p => FormattableString.Invariant($"{p.GetMinValue()} {p.GetMaxValue()} {p.GetDefaultValue()} {p.GetValue()} {p.IsNonDefault()} {p.IsHidden()}")));
            // Exposure's ToneCurve starts as 0, 0.5, 1.
            Assert.Equal(new List<float> { 0f, 0.5f, 1f }, factory.GetOptionalData("Exposure", "ToneCurve"));
        }

        [Fact]
        public void FactoryAnswersEachOptionalDataKindAndUnknownNames()
        {
            var factory = new MiplEffectFactory();
            // Each optional-data kind is reached through a different effect: a float list, a
            // string, and a list of named parameter sets.
            Assert.Equal(OptionalDataEnum.ArrayReal, factory.GetOptionalDataType("Exposure", "ToneCurve"));
            Assert.Equal(OptionalDataEnum.String, factory.GetOptionalDataType("WhiteBalance", "Preset"));
            Assert.Equal(OptionalDataEnum.ArrayParameter, factory.GetOptionalDataType("ColorGrading", "Looks"));
            // An unknown key or an unknown effect gives None, not an exception.
            Assert.Equal(OptionalDataEnum.None, factory.GetOptionalDataType("Exposure", "Nope"));
            Assert.Equal(OptionalDataEnum.None, factory.GetOptionalDataType("Nope", "ToneCurve"));

            // Unknown names and a null effect give null rather than throwing.
            Assert.Null(factory.makeEffectWithID("Nope", 1));
            Assert.Null(factory.GetEffectParameters("Nope"));
            Assert.Null(factory.GetEffectParameters((MiplEffect)null));
            Assert.Null(factory.GetOptionalData("Nope", "ToneCurve"));
            Assert.Null(factory.GetOptionalData("Exposure", "Nope"));
        }

        [Fact]
        public void AdjustmentLayerChangesAnEffectsParameter()
        {
            var factory = new MiplEffectFactory();
            using (MiplEffect exposure = factory.makeEffectWithID("Exposure", 10))
            using (MiplEffect whiteBalance = factory.makeEffectWithID("WhiteBalance", 20))
            using (var layer = new MiplAdjustmentLayer(1, new List<MiplEffect> { exposure, whiteBalance }))
            {
                // GetEffect returns the very object passed in. GetIdEffect goes by position, so
                // index 1 gives the second effect's id 20.
                Assert.Same(exposure, layer.GetEffect(10));
                Assert.Equal(20u, layer.GetIdEffect(1));

                // Only the named parameter of effect 10 changes and becomes non-default. The other
                // three keep their defaults, and white balance keeps 6500 and 0.
                layer.SetParameterValue(10, "Exposure", 1.5f);
                Assert.Equal(new[] { "1.5 True", "0 False", "0 False", "2 False" },
                    Read(layer.GetEffectParameters(10), p => FormattableString.Invariant($"{p.GetValue()} {p.IsNonDefault()}")));
                Assert.Equal(new[] { 6500f, 0f }, Read(layer.GetEffectParameters(20), p => p.GetValue()));

                // Every value goes back to its default. The fourth stays 2 because 2 is its
                // default.
                layer.SetParametersDefault();
                Assert.Equal(new[] { "0 False", "0 False", "0 False", "2 False" },
                    Read(layer.GetEffectParameters(10), p => FormattableString.Invariant($"{p.GetValue()} {p.IsNonDefault()}")));
            }
        }

        [Fact]
        public void OptionalDataRoundTripsEachKindThroughTheLayer()
        {
            var factory = new MiplEffectFactory();
            using (MiplEffect exposure = factory.makeEffectWithID("Exposure", 10))
            using (MiplEffect whiteBalance = factory.makeEffectWithID("WhiteBalance", 20))
            using (MiplEffect grading = factory.makeEffectWithID("ColorGrading", 30))
            using (var layer = new MiplAdjustmentLayer(1, new List<MiplEffect> { exposure, whiteBalance, grading }))
            {
                var curve = new List<float> { 0.1f, 0.4f, 0.9f, 1f };
                // A float list comes back with the same values it was set with.
                layer.SetOptionalDataParameter(10, "ToneCurve", curve);
                Assert.Equal(curve, layer.GetOptionalData(10, "ToneCurve"));

                // Data of a kind the library does not know is not sent.
                layer.SetOptionalDataParameter(10, "ToneCurve", 5);
                Assert.Equal(curve, layer.GetOptionalData(10, "ToneCurve"));

                layer.SetOptionalDataParameter(20, "Preset", "Daylight");
                Assert.Equal("Daylight", layer.GetOptionalData(20, "Preset"));

                // Each look is a name with its own parameter values, and a look with no values
                // must survive too.
                var looks = new List<Tuple<string, Dictionary<string, float>>>
                {
                    Tuple.Create("Warm", new Dictionary<string, float> { { "Saturation", 10f }, { "Vibrance", -5f } }),
                    Tuple.Create("Empty", new Dictionary<string, float>()),
                };
                // The dictionary overload sets several keys of one effect in one call: here a list
                // of looks and a plain string.
                layer.SetOptionalDataParameter(30, new Dictionary<string, object> { { "Looks", looks }, { "Note", "Kept" } });
                // The looks come back as exactly this list-of-tuples type, in their original
                // order.
                var read = Assert.IsType<List<Tuple<string, Dictionary<string, float>>>>(layer.GetOptionalData(30, "Looks"));
                Assert.Equal(new[] { "Warm", "Empty" }, read.Select(look => look.Item1));
                Assert.Equal(looks[0].Item2, read[0].Item2);
                Assert.Empty(read[1].Item2);
                Assert.Equal("Kept", layer.GetOptionalData(30, "Note"));
                // A key that was never set gives null.
                Assert.Null(layer.GetOptionalData(30, "Nope"));
            }
        }

        [Fact]
        public void SuggestedParametersLieBetweenDefaultAndValue()
        {
            var factory = new MiplEffectFactory();
            using (MiplEffect exposure = factory.makeEffectWithID("Exposure", 10))
            using (var layer = new MiplAdjustmentLayer(1, new List<MiplEffect> { exposure }))
            {
                layer.SetParameterValue(10, "Exposure", 2f);
                // With Exposure at 2 and default 0, the suggestion is 1, which lies between them.
                // The other three suggestions equal their values.
                Assert.Equal(new[] { 1f, 0f, 0f, 2f }, Read(layer.GetSuggestedParameters(10), p => p.GetValue()));
                // Asking for suggestions does not change the value that was set.
                Assert.Equal(2f, Read(layer.GetEffectParameters(10), p => p.GetValue())[0]);
            }
        }

        [Fact]
        public void RemovedAndUnknownEffectsAnswerNullOrFalse()
        {
            var factory = new MiplEffectFactory();
            using (MiplEffect exposure = factory.makeEffectWithID("Exposure", 10))
            using (MiplEffect whiteBalance = factory.makeEffectWithID("WhiteBalance", 20))
            using (var layer = new MiplAdjustmentLayer(1, new List<MiplEffect> { exposure, whiteBalance }))
            {
                // Removing effect 10 shifts white balance from index 1 to index 0. Removing 10
                // again answers false.
                Assert.True(layer.RemoveEffect(10));
                Assert.Null(layer.GetEffect(10));
                Assert.Equal(20u, layer.GetIdEffect(0));
                Assert.False(layer.RemoveEffect(10));

                // Getters for an unknown id give null, and setters for it are ignored, so white
                // balance keeps temperature 6500 and preset "As Shot".
                Assert.Null(layer.GetEffectParameters(99));
                Assert.Null(layer.GetOptionalData(99, "Preset"));
                Assert.Null(layer.GetSuggestedParameters(99));
                layer.SetParameterValue(99, "Temperature", 3000f);
                layer.SetOptionalDataParameter(99, "Preset", "Daylight");
                Assert.Equal(6500f, Read(layer.GetEffectParameters(20), p => p.GetValue())[0]);
                Assert.Equal("As Shot", layer.GetOptionalData(20, "Preset"));

                // Removing by object works like removing by id and answers false the second time.
                Assert.True(layer.RemoveEffect(whiteBalance));
                Assert.False(layer.RemoveEffect(whiteBalance));
                Assert.False(layer.RemoveEffect(99));
                // With no effects left, index 0 is out of range.
                Assert.Throws<ArgumentOutOfRangeException>(() => layer.GetIdEffect(0));
            }
        }

        [Fact]
        public void LayersKeepTheirProperties()
        {
            string path = TestImages.WritePng(4, 3);
            try
            {
                using (IMiplImage image = TestImages.Open(path))
                using (var adjustment = new MiplAdjustmentLayer(3, new List<MiplEffect>()))
                using (var picture = new MiplImageLayer(4, image))
                {
                    foreach (IMiplBaseLayer layer in new IMiplBaseLayer[] { adjustment, picture })
                    {
                        // Both layer kinds start enabled, at full opacity and amount, with Normal
                        // blending.
                        Assert.True(layer.IsEnabled());
                        Assert.Equal(1f, layer.GetOpacity());
                        Assert.Equal(1f, layer.GetEffectAmount());
                        Assert.True(layer.GetBlendMode() == MiplBlendMode.Normal);

                        layer.SetEnabled(false);
                        layer.SetOpacity(0.4f);
                        layer.SetEffectAmount(0.3f);
                        layer.SetBlendMode(MiplBlendMode.Multiply);

                        Assert.False(layer.IsEnabled());
                        // Setting the other properties leaves the level at 0.
                        Assert.Equal(0u, layer.GetLevel());
                        Assert.Equal(0.4f, layer.GetOpacity());
                        Assert.Equal(0.3f, layer.GetEffectAmount());
                        Assert.True(layer.GetBlendMode() == MiplBlendMode.Multiply);
                    }
                    // Each layer keeps the id it was built with: 3 for the adjustment layer and 4
                    // for the image layer.
                    Assert.Equal(3u, adjustment.GetId());
                    Assert.Equal(4u, picture.GetId());
                }
            }
            finally
            {
                // The PNG is deleted only after the image and the layer holding it are disposed.
                File.Delete(path);
            }
        }
    }
}
