/*
 * Owns one native shared pointer to a brush layer as a SafeHandle whose handle value is the
 * pointer itself. On release it deletes the pointer through Module1, zeroes the handle and
 * withdraws the memory pressure last set with SetGCPressure.
 */
using System;
using System.Security;
using Microsoft.Win32.SafeHandles;
using std;

namespace CyraTo
{
	public class BrushLayerHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		protected unsafe BrushLayerSharedPtr* pPtr;

		protected ulong _gcPressure;

		[SecurityTreatAsSafe]
		[SecurityCritical]
		public unsafe BrushLayerHandle()
			: base(ownsHandle: true)
		{
			this.pPtr = null;
			this._gcPressure = 0;
		}

		public unsafe BrushLayerHandle(BrushLayerSharedPtr* ptr)
			: this()
		{
			pPtr = ptr;
			handle = (IntPtr)ptr;
		}

		[SecurityCritical]
		protected unsafe override bool ReleaseHandle()
		{
			// IsInvalid is true for a zero or -1 handle, so a handle made by the default
			// constructor deletes nothing here.
			if (!base.IsInvalid)
			{
				if (pPtr != null)
				{
					Module1.DeleteBrushLayerPtr(pPtr, 1u);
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
	}
}
