/*
 * Owns one native shared pointer to mask data as a SafeHandle, using the pointer as the handle
 * value. ReleaseHandle deletes it through Module1 and withdraws memory pressure.
 * op_MemberSelection reads the mask image from the pointer as a mask holder and returns it typed
 * as MaskData.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using Microsoft.Win32.SafeHandles;
using Layout;
using std;

namespace CyraTo
{
	public class MaskDataHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		protected unsafe MaskDataSharedPtr* pPtr;

		protected ulong _gcPressure;

		[SecurityCritical]
		[SecurityTreatAsSafe]
		public unsafe MaskDataHandle()
			: base(ownsHandle: true)
		{
			this.pPtr = null;
			this._gcPressure = 0;
		}

		public unsafe MaskDataHandle(MaskDataSharedPtr* ptr)
			: this()
		{
			pPtr = ptr;
			// A non-null pointer makes IsInvalid false, so ReleaseHandle runs when the handle is
			// disposed or finalized.
			handle = (IntPtr)ptr;
		}

		[SecurityCritical]
		protected unsafe override bool ReleaseHandle()
		{
			if (!base.IsInvalid)
			{
				if (pPtr != null)
				{
					Module1.DeleteMaskDataPtr(pPtr, 1u);
				}
				this.handle = IntPtr.Zero;
				this.RemoveGCPressure();
			}
			GC.KeepAlive(this);
			return true;
		}

		[SecurityCritical]
		protected void RemoveGCPressure()
		{
			if (_gcPressure > 0)
				GC.RemoveMemoryPressure((long)_gcPressure);
			_gcPressure = 0;
		}

		public void SetGCPressure(ulong gcPressure)
		{
			RemoveGCPressure();
			_gcPressure = gcPressure;
			if (gcPressure > 0)
				GC.AddMemoryPressure((long)gcPressure);
		}

		[SpecialName]
		[SecurityCritical]
		public unsafe MaskData* op_MemberSelection()
		{
			MaskData* result = (MaskData*)Module1.ReadMaskImageFromHolder((IMaskHolder*)this.pPtr);
			GC.KeepAlive(this);
			return result;
		}
	}
}
