/*
 * Owns one native shared pointer to a mask image as a SafeHandle whose handle value is the
 * pointer. Releasing deletes it through Module1 and withdraws memory pressure. op_MemberSelection
 * loads the mask image by treating the pointer as a mask-image pointer base.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using Microsoft.Win32.SafeHandles;
using Layout;
using std;

namespace CyraTo
{
	public class MaskImageHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		protected unsafe MaskImageSharedPtr* pPtr;

		protected ulong _gcPressure;

		[SecurityTreatAsSafe]
		[SecurityCritical]
		public unsafe MaskImageHandle()
			: base(ownsHandle: true)
		{
			this.pPtr = null;
			this._gcPressure = 0;
		}

		public unsafe MaskImageHandle(MaskImageSharedPtr* ptr)
			: this()
		{
			pPtr = ptr;
			handle = (IntPtr)ptr;
		}

		[SecurityCritical]
		protected unsafe override bool ReleaseHandle()
		{
			if (!base.IsInvalid)
			{
				if (pPtr != null)
				{
					Module1.DeleteMaskImagePtr(pPtr, 1u);
				}
				// After deletion the handle is zeroed, so IsInvalid reports true to anything that
				// checks it later.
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
		public unsafe MaskImage* op_MemberSelection()
		{
			MaskImage* result = Module1.LoadMaskImageFromPtrBase((MaskImagePtrBase*)this.pPtr);
			GC.KeepAlive(this);
			return result;
		}
	}
}
