/*
 * Bundles the four options needed to add a layer into one mutable object; the constructor fills
 * the public fields in argument order.
 */
using Common.ImageProcessing.Primitives;

namespace CyraTo;

public class AddLayerParameters
{
	public uint InsertAferLayerID;

	public bool DoInvertCrop;

	public ImageMappingModes ImageMappingMode;

	public bool IgnoreRotation;

	public AddLayerParameters(uint insertAferLayerID, bool doInvertCrop, ImageMappingModes imageMappingMode, bool ignoreRotation)
	{
		InsertAferLayerID = insertAferLayerID;
		DoInvertCrop = doInvertCrop;
		ImageMappingMode = imageMappingMode;
		IgnoreRotation = ignoreRotation;
	}
}
