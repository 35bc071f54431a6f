/*
 * Checks the managed wrappers around the editor's native layout enums: blend mode names, parsing
 * and equality, blend modes passed through Module1.ToManaged and ToNative, reader error code
 * conversions, and the rotation angle returned for each image orientation.
 */
using System;
using Common.ImageProcessing.Primitives;
using CyraTo;
using Xunit;

namespace CyraTo.Tests
{
    public class ValueTests
    {
        [Fact]
        public void BlendModesAreNamedParsedAndCompared()
        {
            Assert.Equal("Color Burn", MiplBlendMode.ColorBurn.ToString());
            Assert.Equal("Normal", MiplBlendMode.Normal.ToString());
            // An undefined native value such as 99 still casts to MiplBlendMode without throwing,
            // and its name is an empty string.
            Assert.Equal(string.Empty, ((MiplBlendMode)(Layout.BlendModeType)99).ToString());

            // Parsing ignores case and the space in a name, so "hardlight" matches, but a hyphen
            // does not, and an empty string gives null.
            Assert.True(MiplBlendMode.TryParse("Soft Light") == MiplBlendMode.SoftLight);
            Assert.True(MiplBlendMode.TryParse("hardlight") == MiplBlendMode.HardLight);
            Assert.True(MiplBlendMode.TryParse("LUMINOSITY") == MiplBlendMode.Luminosity);
            Assert.Null(MiplBlendMode.TryParse("Soft-Light"));
            Assert.Null(MiplBlendMode.TryParse(""));
            // Null input throws NullReferenceException rather than returning null.
            Assert.Throws<NullReferenceException>(() => MiplBlendMode.TryParse(null));

            Assert.True(MiplBlendMode.Hue != MiplBlendMode.Color);
            Assert.False(MiplBlendMode.Hue == MiplBlendMode.Color);
        }

        [Fact]
        public void BlendModesCrossToTheEditorAndBack()
        {
            IMiplBlendMode managed = Module1.ToManaged(Layout.BlendModeType.Screen);
            Assert.True((MiplBlendMode)managed == MiplBlendMode.Screen);
            Assert.Equal(Layout.BlendModeType.Screen, Module1.ToNative(managed));
            // ToNative throws InvalidCastException for an IMiplBlendMode that is not a
            // MiplBlendMode.
            Assert.Throws<InvalidCastException>(() => Module1.ToNative(new OtherBlendMode()));
        }

        [Fact]
        public void ReaderCodesConvertAndCompare()
        {
            MiplReaderErrorCode code = Layout.ImageReaderErrorCode.IR_FILE_NOT_EXIST;
            Assert.True(code == MiplReaderErrorCode.IR_FILE_NOT_EXIST);
            Assert.True(code != MiplReaderErrorCode.IR_OK);
            Assert.Equal(Layout.ImageReaderErrorCode.IR_FILE_NOT_EXIST, (Layout.ImageReaderErrorCode)code);
            // The default value of the code compares equal to IR_OK.
            Assert.True(default(MiplReaderErrorCode) == MiplReaderErrorCode.IR_OK);
            Assert.False(MiplReaderErrorCode.IR_FALSE == MiplReaderErrorCode.IR_NOT_SUPPORTED_IMAGE_SIZE);
        }

        [Theory]
        [InlineData(ImageOrientationEnum.TopLeftSide, 0.5f)]
        [InlineData(ImageOrientationEnum.TopRightSide, -0.5f)]
        [InlineData(ImageOrientationEnum.BottomLeftSide, 0.5f - (float)Math.PI)]
        [InlineData(ImageOrientationEnum.BottomRightSide, -0.5f - (float)Math.PI)]
        [InlineData(ImageOrientationEnum.LeftSideTop, -0.5f - (float)(Math.PI * 1.5))]
        [InlineData(ImageOrientationEnum.LeftSideBottom, 0.5f - (float)Math.PI / 2f)]
        [InlineData(ImageOrientationEnum.RightSideTop, -0.5f - (float)Math.PI / 2f)]
        [InlineData(ImageOrientationEnum.RightSideBottom, 0.5f - (float)(Math.PI * 1.5))]
        [InlineData((ImageOrientationEnum)0, 0.5f)]
        public void RotationMapsToOrientation(ImageOrientationEnum orientation, float expected)
        {
            // Compared to five decimal places; for example, BottomRightSide negates the 0.5 input
            // and subtracts π, giving about -3.64159, while the undefined orientation 0 returns
            // 0.5 unchanged.
            Assert.Equal(expected, MiplFlipRotateHelper.GetFlipRotateAngle(0.5f, orientation), 5);
        }

        /// <summary>
        /// Has no members; it is used only to make ToNative's cast fail.
        /// </summary>
        private class OtherBlendMode : IMiplBlendMode
        {
        }
    }
}
