/*
 * Owns one native shared pointer to histogram colours as a SafeHandle, with the pointer doubling
 * as the handle value. Releasing deletes it through Module1, zeroes the handle and withdraws
 * memory pressure. op_MemberSelection returns the colours read from the pointer as a holder.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using Microsoft.Win32.SafeHandles;
using Layout;
using std;

namespace CyraTo
{
	public class HistogramColorsHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		protected unsafe HistogramColorsSharedPtr* pPtr;

		protected ulong _gcPressure;

		[SecurityTreatAsSafe]
		[SecurityCritical]
		public unsafe HistogramColorsHandle()
			: base(ownsHandle: true)
		{
			this.pPtr = null;
			this._gcPressure = 0;
		}

		public unsafe HistogramColorsHandle(HistogramColorsSharedPtr* ptr)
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
					Module1.DeleteHistogramColorsPtr(pPtr, 1u);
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
			// RemoveMemoryPressure must get the amount that was added, so only a positive stored
			// value is withdrawn, and the field is reset so that a repeated call withdraws
			// nothing.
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

		[SecurityCritical]
		[SpecialName]
		public unsafe HistogramColors* op_MemberSelection()
		{
			HistogramColors* result = Module1.ReadHistogramColors((IHistogramColorsHolder*)this.pPtr);
			GC.KeepAlive(this);
			return result;
		}
	}
}
