/*
 * Owns one native shared pointer to an image histogram as a SafeHandle whose handle value is the
 * pointer. ReleaseHandle deletes it through Module1 and withdraws any reported memory pressure,
 * and op_MemberSelection reads the histogram out of the pointer as a holder.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using Microsoft.Win32.SafeHandles;
using Layout;
using std;

namespace CyraTo
{
	public class ImageHistogramHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		protected unsafe ImageHistogramSharedPtr* pPtr;

		protected ulong _gcPressure;

		[SecurityTreatAsSafe]
		[SecurityCritical]
		public unsafe ImageHistogramHandle()
			: base(ownsHandle: true)
		{
			this.pPtr = null;
			this._gcPressure = 0;
		}

		public unsafe ImageHistogramHandle(ImageHistogramSharedPtr* ptr)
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
					Module1.DeleteImageHistogramPtr(pPtr, 1u);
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
		public unsafe ImageHistogram* op_MemberSelection()
		{
			// KeepAlive after the read keeps the handle reachable until Module1 returns, so
			// finalization cannot delete the pointer during the call.
			ImageHistogram* result = Module1.ReadImageHistogram((IImageHistogramHolder*)this.pPtr);
			GC.KeepAlive(this);
			return result;
		}
	}
}
