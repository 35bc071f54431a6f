/*
 * Drives native mask painting. The constructor builds a brush setting, a width-by-height layer and
 * a controller bound to both, each in its own owning SafeHandle. Mask edits such as fill, invert,
 * clear and density-and-feather go to the controller through its handle, and so do brush-mode
 * changes. GetFullMask wraps the controller's mask in a MiplMaskImage, which GetMaskCompressed
 * deflates to bytes. Dispose first lets the controller release its contents, then disposes the
 * layer, setting and controller handles.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Common.ImageProcessing.Primitives;
using Layout;
using std;

namespace CyraTo;

public partial class MiplBrushController : IDisposable
{
	private readonly BrushControllerHandle _brushController;

	private readonly BrushSettingHandle _brushSetting;

	private ImageOrientationEnum _imageOrientation;

	private readonly BrushLayerHandle _layer;

	/// <summary>
	/// Makes the engine's brush setting, a layer of width by height and the controller that paints
	/// the layer's mask with that setting.
	/// </summary>
	public unsafe MiplBrushController(int width, int height)
	{
		// Each shared-pointer slot gets 16 bytes from Module1 before its create call fills it; the
		// handle then owns the slot and deletes it later.
		BrushSettingSharedPtr* setting = (BrushSettingSharedPtr*)Module1.@new(16uL);
		Module1.CreateBrushSetting(setting);
		_brushSetting = new BrushSettingHandle(setting);
		BrushLayerSharedPtr* layer = (BrushLayerSharedPtr*)Module1.@new(16uL);
		Module1.CreateBrushLayer(layer, width, height);
		_layer = new BrushLayerHandle(layer);
		BrushControllerSharedPtr* controller = (BrushControllerSharedPtr*)Module1.@new(16uL);
		// Built last because it takes the setting and layer pointers created above.
		Module1.CreateBrushController(controller, setting, layer);
		_brushController = new BrushControllerHandle(controller);
		_imageOrientation = ImageOrientationEnum.TopLeftSide;
	}

	/// <summary>
	/// The controller's whole mask, shared with it; null when the controller holds none.
	/// </summary>
	public unsafe MiplMaskImage GetFullMask()
	{
		MaskImageSharedPtr* image = (MaskImageSharedPtr*)Module1.@new(16uL);
		MaskDataSharedPtr* data = (MaskDataSharedPtr*)Module1.@new(16uL);
		Module1.GetFullMask(_brushController.op_MemberSelection(), image, data);
		GC.KeepAlive(this);
		var maskImage = new MaskImageHandle(image);
		var maskData = new MaskDataHandle(data);
		// Both handles exist before the null check, so an empty result still frees the two slots
		// when they are disposed.
		if (Module1.IsNullMaskImageSharedPtr(image, null))
		{
			maskData.Dispose();
			maskImage.Dispose();
			return null;
		}
		return new MiplMaskImage(maskImage, maskData);
	}

	/// <summary>
	/// Lets the controller drop what it holds before the handles release it.
	/// </summary>
	private unsafe void ReleaseNativeResources()
	{
		// Skips the native release once the controller handle is closed, so a repeated Dispose
		// does not reach deleted memory.
		if (!_brushController.IsClosed)
		{
			Module1.ReleaseBrushController(_brushController.op_MemberSelection());
		}
		GC.KeepAlive(this);
	}

	public static BrushModeEnum ToBrushModeEnum(BrushMode mode)
	{
		BrushModeEnum result;
		// Any mode other than BM_Brush, BM_Extended_Brush or BM_Erase maps to EraseDodgeNBurn,
		// BM_Erase_Dodge_n_Burn included.
		if (mode != BrushMode.BM_Brush)
		{
			if (mode == BrushMode.BM_Extended_Brush)
			{
				result = BrushModeEnum.ExtendedBrush;
			}
			else if (mode == BrushMode.BM_Erase)
			{
				result = BrushModeEnum.Erase;
			}
			else
			{
				result = BrushModeEnum.EraseDodgeNBurn;
			}
		}
		else
		{
			result = BrushModeEnum.Brush;
		}
		return result;
	}

	public unsafe void SetFill()
	{
		Module1.FillBrushMask(_brushController.op_MemberSelection());
		GC.KeepAlive(this);
	}

	public unsafe void Invert()
	{
		Module1.InvertBrushMask(_brushController.op_MemberSelection());
		GC.KeepAlive(this);
	}

	public unsafe void Clear()
	{
		Module1.ClearBrushMask(_brushController.op_MemberSelection());
		GC.KeepAlive(this);
	}

	public unsafe void ForceDensityFeatherApplying()
	{
		Module1.ForceBrushDensityFeatherApplying(_brushController.op_MemberSelection());
		GC.KeepAlive(this);
	}

	public List<byte> GetMaskCompressed()
	{
		MiplMaskImage fullMask = GetFullMask();
		// Returns null, not an empty list, when the controller has no mask.
		if (fullMask == null)
		{
			return null;
		}
		return fullMask.CompressMaskData();
	}

	public unsafe void SetBrushMode(BrushModeEnum brushMode)
	{
		// A value outside the four cases sets nothing on the controller.
		switch (brushMode)
		{
		case BrushModeEnum.Brush:
			Module1.SetBaseBrushMode((BaseBrushController*)_brushController.op_MemberSelection(), BrushMode.BM_Brush);
			break;
		case BrushModeEnum.ExtendedBrush:
			Module1.SetBaseBrushMode((BaseBrushController*)_brushController.op_MemberSelection(), BrushMode.BM_Extended_Brush);
			break;
		case BrushModeEnum.Erase:
			Module1.SetBaseBrushMode((BaseBrushController*)_brushController.op_MemberSelection(), BrushMode.BM_Erase);
			break;
		case BrushModeEnum.EraseDodgeNBurn:
			Module1.SetBaseBrushMode((BaseBrushController*)_brushController.op_MemberSelection(), BrushMode.BM_Erase_Dodge_n_Burn);
			break;
		}
		GC.KeepAlive(this);
	}

	public unsafe BrushModeEnum GetBrushMode()
	{
		BrushMode mode = Module1.GetBaseBrushMode((BaseBrushController*)_brushController.op_MemberSelection());
		GC.KeepAlive(this);
		BrushModeEnum result;
		// Same mapping as ToBrushModeEnum: any unlisted native mode reads back as EraseDodgeNBurn.
		if (mode != BrushMode.BM_Brush)
		{
			if (mode == BrushMode.BM_Extended_Brush)
			{
				result = BrushModeEnum.ExtendedBrush;
			}
			else if (mode == BrushMode.BM_Erase)
			{
				result = BrushModeEnum.Erase;
			}
			else
			{
				result = BrushModeEnum.EraseDodgeNBurn;
			}
		}
		else
		{
			result = BrushModeEnum.Brush;
		}
		return result;
	}

	public void SetImageOrientation(ImageOrientationEnum imageOrientation)
	{
		_imageOrientation = imageOrientation;
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			// Each finally nests the next, so every handle is disposed even if an earlier step
			// throws; the controller's contents are released while its handle is still open.
			try
			{
				ReleaseNativeResources();
			}
			finally
			{
				try
				{
					_layer.Dispose();
				}
				finally
				{
					try
					{
						_brushSetting.Dispose();
					}
					finally
					{
						_brushController.Dispose();
					}
				}
			}
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
