/*
 * Owns one native shared pointer to a brush controller through the SafeHandle machinery. The
 * pointer itself becomes the handle value, so a null pointer leaves the handle invalid with
 * nothing to free. ReleaseHandle deletes the pointer through Module1, zeroes the handle and
 * withdraws any memory pressure. op_MemberSelection reads the controller held behind the pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using Microsoft.Win32.SafeHandles;
using Layout;
using std;

namespace CyraTo
{
	public class BrushControllerHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		protected unsafe BrushControllerSharedPtr* pPtr;

		protected ulong _gcPressure;

		[SecurityCritical]
		[SecurityTreatAsSafe]
		public unsafe BrushControllerHandle()
			: base(ownsHandle: true)
		{
			this.pPtr = null;
			this._gcPressure = 0;
		}

		public unsafe BrushControllerHandle(BrushControllerSharedPtr* ptr)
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
					Module1.DeleteBrushControllerPtr(pPtr, 1u);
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

		/// <summary>
		/// Replaces rather than adds: calling with 50 and then 30 leaves 30 reported to the GC, and
		/// 0 leaves none.
		/// </summary>
		public void SetGCPressure(ulong gcPressure)
		{
			RemoveGCPressure();
			_gcPressure = gcPressure;
			if (gcPressure > 0)
				GC.AddMemoryPressure((long)gcPressure);
		}

		[SpecialName]
		[SecurityCritical]
		public unsafe BrushController* op_MemberSelection()
		{
			BrushController* result = Module1.ReadBrushController((IBrushControllerHolder*)this.pPtr);
			GC.KeepAlive(this);
			return result;
		}
	}
}
