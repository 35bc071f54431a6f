/*
 * Passes native HDR merging phase notifications to a managed delegate as int values, and on
 * dispose frees the GCHandle held for the callback.
 */
using System;
using System.Runtime.InteropServices;
using Layout;

namespace CyraTo;

public class MiplHDR : IDisposable
{
	private ConnectHDRMergingDelegate _hdrCallback;

	private GCHandle gcHandleCallback;

	private void HdrMergingCallBack(HDRMergingPhaseName hdrMergingPhaseName)
	{
		if (_hdrCallback != null)
		{
			_hdrCallback((int)hdrMergingPhaseName);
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
		// Free throws on an unallocated handle, so this check lets Dispose run more than once.
		if (gcHandleCallback.IsAllocated)
		{
			gcHandleCallback.Free();
		}
	}
}
