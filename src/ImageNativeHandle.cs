/*
 * Owns a native image shared pointer behind a safe handle and resolves it to the engine's image
 * for MiplImage, whose size, load-state and image-data queries all go through op_MemberSelection.
 * Release deletes the pointer once and drops any memory pressure set through SetGCPressure.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;


namespace CyraTo;

public class ImageNativeHandle : SafeHandleZeroOrMinusOneIsInvalid
{
	protected unsafe std.ImageSharedPtr* pPtr;
	protected ulong _gcPressure;

	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	protected unsafe override bool ReleaseHandle()
	{
		if (!IsInvalid)
		{
			if (pPtr != null)
			{
				Module1.DeleteImage(pPtr, 1u);
			}
			handle = IntPtr.Zero;
			RemoveGCPressure();
		}
		GC.KeepAlive(this);
		return true;
	}

	[SecurityCritical]
	protected void RemoveGCPressure()
	{
		if (_gcPressure > 0)
		{
			GC.RemoveMemoryPressure((long)_gcPressure);
		}
		// Reset to zero even when nothing was added, so a later SetGCPressure never removes
		// pressure twice.
		_gcPressure = 0uL;
	}

	[SecurityCritical]
	[SecurityTreatAsSafe]
	public unsafe ImageNativeHandle()
		: base(ownsHandle: true)
	{
		pPtr = null;
		_gcPressure = 0uL;
	}

	public unsafe ImageNativeHandle(std.ImageSharedPtr* ptr)
		: this()
	{
		pPtr = ptr;
		handle = (IntPtr)ptr;
	}

	public void SetGCPressure(ulong gcPressure)
	{
		RemoveGCPressure();
		_gcPressure = gcPressure;
		if (gcPressure > 0)
		{
			GC.AddMemoryPressure((long)gcPressure);
		}
	}

	[SpecialName]
	[SecurityCritical]
	public unsafe Layout.Image* op_MemberSelection()
	{
		Layout.Image* result = Module1.LoadImage((std.ImagePtrBase*)pPtr);
		GC.KeepAlive(this);
		return result;
	}
}
