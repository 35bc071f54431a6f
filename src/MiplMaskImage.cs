/*
 * Wraps a native mask image and its mask data, each owned by a SafeHandle, as a mask that can be
 * queried, edited and compressed. Size, area and pixel-count queries and fill, invert and union
 * edits all go through Module1 on the mask-image pointer. GC.KeepAlive holds this object until
 * each call returns. Dispose frees the data handle before the image handle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common.ImageProcessing.Primitives;
using Layout;

namespace CyraTo;

public partial class MiplMaskImage : IMiplMaskImage, ICommonImage
{
	private readonly MaskImageHandle _maskImage;

	private readonly MaskDataHandle _maskData;

	/// <summary>
	/// Covers the whole mask; nothing in this class changes it after construction.
	/// </summary>
	private IntRect _requestedRectangle;

	internal MiplMaskImage(MaskImageHandle maskImage, MaskDataHandle maskData)
	{
		_maskImage = maskImage;
		_maskData = maskData;
		// A full mask is requested whole.
		_requestedRectangle = new IntRect(0, 0, GetWidth(), GetHeight());
	}

	public virtual unsafe int GetWidth()
	{
		int result = Module1.GetMaskWidth((MaskData*)_maskImage.op_MemberSelection());
		GC.KeepAlive(this);
		return result;
	}

	public virtual unsafe int GetHeight()
	{
		int result = Module1.GetMaskHeight((MaskData*)_maskImage.op_MemberSelection());
		GC.KeepAlive(this);
		return result;
	}

	public virtual unsafe uint GetArea()
	{
		uint result = (uint)Module1.GetMaskArea((MaskData*)_maskImage.op_MemberSelection());
		GC.KeepAlive(this);
		return result;
	}

	public virtual unsafe int GetSizeInMBytes()
	{
		// The native size is truncated to int by this cast.
		int result = (int)Module1.GetMaskSizeInMBytes((MaskData*)_maskImage.op_MemberSelection());
		GC.KeepAlive(this);
		return result;
	}

	public virtual unsafe void SetFilled()
	{
		Module1.SetMaskFilled(_maskImage.op_MemberSelection());
		GC.KeepAlive(this);
	}

	public virtual unsafe void SetEmpty()
	{
		Module1.SetMaskEmpty(_maskImage.op_MemberSelection());
		GC.KeepAlive(this);
	}

	public virtual unsafe void SetFillWith(float value)
	{
		Module1.SetMaskFillWith(_maskImage.op_MemberSelection(), value);
		GC.KeepAlive(this);
	}

	public virtual unsafe void Invert()
	{
		Module1.InvertMask(_maskImage.op_MemberSelection());
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Each pixel keeps the larger of its own value and the other mask's.
	/// </summary>
	public virtual unsafe void UnionWithMask(IMiplMaskImage mask)
	{
		// Throws InvalidCastException for an IMiplMaskImage of another class, because the native
		// call needs this class's handle.
		MiplMaskImage other = (MiplMaskImage)mask;
		Module1.UniteMasks(_maskImage.op_MemberSelection(), other._maskImage.op_MemberSelection());
		GC.KeepAlive(this);
		// Both masks stay reachable until the native union finishes.
		GC.KeepAlive(other);
	}

	public virtual unsafe int ZeroPixelsCount()
	{
		int result = (int)Module1.GetMaskZeroPixelsCount(_maskImage.op_MemberSelection());
		GC.KeepAlive(this);
		return result;
	}

	public virtual uint VisualWidth()
	{
		// The int width is cast unchecked to uint.
		return (uint)GetWidth();
	}

	public virtual uint VisualHeight()
	{
		return (uint)GetHeight();
	}

	/// <summary>
	/// The requested size is the visual size, which is the mask's full size.
	/// </summary>
	public virtual uint RequestedImageWidth()
	{
		return VisualWidth();
	}

	public virtual uint RequestedImageHeight()
	{
		return VisualHeight();
	}

	public virtual unsafe uint GetBytesCount()
	{
		uint result = (uint)Module1.GetMaskBytesCount((MaskData*)_maskImage.op_MemberSelection());
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// The mask's bytes as the engine deflates them.
	/// </summary>
	public unsafe List<byte> CompressMaskData()
	{
		std.ByteVector compressed;
		Module1.CompressMask(_maskImage.op_MemberSelection(), &compressed);
		// The byte vector holds its start in its first field and its end in the second.
		byte* first = Module1.LoadBytePointer(&compressed);
		byte* last = *((byte**)&compressed + 1);
		// Capacity equals the byte span: if last is first + 64, the capacity is 64 and 64 bytes
		// are copied; equal pointers give an empty list.
		var result = new List<byte>((int)(last - first));
		for (byte* current = first; current != last; current++)
		{
			result.Add(*current);
		}
		// Destroyed only after copying, so the returned list does not depend on native memory.
		Module1.DestroyByteVector(null, &compressed);
		GC.KeepAlive(this);
		return result;
	}

	public virtual bool IsMelissaRGB()
	{
		return true;
	}

	public virtual MiplGLTextureFormat GetDataFormat()
	{
		// R32F means one 32-bit float channel per pixel.
		return MiplGLTextureFormat.R32F;
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			// Nested finally, so the image handle is disposed even if disposing the data handle
			// throws.
			try
			{
				_maskData.Dispose();
			}
			finally
			{
				_maskImage.Dispose();
			}
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
