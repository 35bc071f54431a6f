using System;
using System.Collections.Generic;
using System.Windows;
using Common.ImageProcessing.Primitives;
using Layout;
using CyraTo;

namespace CyraTo;

public partial class MiplBrushController : IDisposable
{
	private readonly BrushControllerHandle _brushController;

	private readonly BrushSettingHandle _brushSetting;

	private ImageOrientationEnum _imageOrientation;

	private readonly BrushLayerHandle _layer;

	/// <summary>
	/// Any mode other than Brush, Extended_Brush or Erase maps to EraseDodgeNBurn, so unknown
	/// native values fall through to it.
	/// </summary>
	public static BrushModeEnum ToBrushModeEnum(BrushMode mode)
	{
		BrushModeEnum result;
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
		// When there is no full mask, this returns null rather than an empty list.
		if (fullMask == null)
		{
			return null;
		}
		return fullMask.CompressMaskData();
	}

	public unsafe void SetBrushMode(BrushModeEnum brushMode)
	{
		// An enum value outside the four cases sends nothing to the native side.
		switch (brushMode)
		{
		case BrushModeEnum.Brush:
			Module1.SetBaseBrushMode((BaseBrushController*)(_brushController).op_MemberSelection(), BrushMode.BM_Brush);
			break;
		case BrushModeEnum.ExtendedBrush:
			Module1.SetBaseBrushMode((BaseBrushController*)(_brushController).op_MemberSelection(), BrushMode.BM_Extended_Brush);
			break;
		case BrushModeEnum.Erase:
			Module1.SetBaseBrushMode((BaseBrushController*)(_brushController).op_MemberSelection(), BrushMode.BM_Erase);
			break;
		case BrushModeEnum.EraseDodgeNBurn:
			Module1.SetBaseBrushMode((BaseBrushController*)(_brushController).op_MemberSelection(), BrushMode.BM_Erase_Dodge_n_Burn);
			break;
		}
		GC.KeepAlive(this);
	}

	public unsafe BrushModeEnum GetBrushMode()
	{
		 BrushMode num = Module1.GetBaseBrushMode((BaseBrushController*)_brushController.op_MemberSelection());
		GC.KeepAlive(this);
		BrushModeEnum result;
		// Uses the same mapping as ToBrushModeEnum, with unknown native modes reported as
		// EraseDodgeNBurn.
		if (num != BrushMode.BM_Brush)
		{
			if (num == BrushMode.BM_Extended_Brush)
			{
				result = BrushModeEnum.ExtendedBrush;
			}
			else if (num == BrushMode.BM_Erase)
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

	/// <summary>
	/// Only stores the value; nothing is sent to native code here.
	/// </summary>
	public void SetImageOrientation(ImageOrientationEnum imageOrientation)
	{
		_imageOrientation = imageOrientation;
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			// Native resources are released before the handles, and each later dispose still runs
			// if an earlier step throws. The order is layer, then setting, then controller.
			try
			{
				ReleaseNativeResources();
			}
			finally
			{
				try
				{
					((BrushLayerHandle)_layer).Dispose();
				}
				finally
				{
					try
					{
						((BrushSettingHandle)_brushSetting).Dispose();
					}
					finally
					{
						((BrushControllerHandle)_brushController).Dispose();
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
