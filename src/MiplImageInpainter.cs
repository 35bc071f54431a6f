/*
 * Passes native inpainting progress to a managed delegate, ignoring the context pointer, and on
 * dispose frees the GCHandle held for the callback.
 */
using System;
using System.Runtime.InteropServices;
using Layout;

namespace CyraTo;

public class MiplImageInpainter : IDisposable
{
	private ImageInpaintProgressDelegate _callback;

	private GCHandle gcHandleCallback;

	private unsafe void ImageInpaintProgress(double progress, void* context)
	{
		if (_callback != null)
		{
			_callback(progress);
		}
	}

	protected virtual void Dispose(bool disposing)
	{
		FreeCallbackHandle();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	void FreeCallbackHandle()
	{
		if (gcHandleCallback.IsAllocated)
		{
			gcHandleCallback.Free();
		}
	}

	/// <summary>
	/// Has the same signature as ImageInpaintProgress, so that method can be wrapped in it.
	/// </summary>
	private unsafe delegate void ImageInpaintProgressDelegateInternal(double progress, void* context);
}
