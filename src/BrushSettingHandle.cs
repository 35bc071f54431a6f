/*
 * Owns one native shared pointer to a brush setting as a SafeHandle, using the pointer as the
 * handle value. ReleaseHandle deletes it through Module1 and withdraws reported memory pressure.
 * op_MemberSelection hands the pointer to Module1 as a brush holder and returns the setting read
 * from it, keeping the handle alive through that call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using Microsoft.Win32.SafeHandles;
using Layout;
using std;

namespace CyraTo
{
	public class BrushSettingHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		protected unsafe BrushSettingSharedPtr* pPtr;

		protected ulong _gcPressure;

		[SecurityCritical]
		[SecurityTreatAsSafe]
		public unsafe BrushSettingHandle()
			: base(ownsHandle: true)
		{
			this.pPtr = null;
			this._gcPressure = 0;
		}

		public unsafe BrushSettingHandle(BrushSettingSharedPtr* ptr)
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
					Module1.DeleteBrushSettingPtr(pPtr, 1u);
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
			// Stored before AddMemoryPressure so that a later ReleaseHandle or SetGCPressure
			// removes exactly this amount; 0 stores nothing to remove.
			_gcPressure = gcPressure;
			if (gcPressure > 0)
				GC.AddMemoryPressure((long)gcPressure);
		}

		[SpecialName]
		[SecurityCritical]
		public unsafe BrushSetting* op_MemberSelection()
		{
			BrushSetting* result = Module1.ReadBrushSetting((IBrushHolder*)this.pPtr);
			GC.KeepAlive(this);
			return result;
		}
	}
}
