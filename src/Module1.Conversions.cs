/*
 * Helpers that let managed code work with native engine objects by reading and writing their raw
 * memory. Most handles, iterators and optional slots are used only through their first 8 bytes,
 * read as a pointer or as a 64-bit value. Equality, HasValue and GetPointer test or return that
 * word. Construct stores a node address there, and Dereference adds a fixed offset to it to reach
 * the stored value. Other members free fixed-size blocks, do byte I/O through the C runtime, and
 * turn managed export, brush, blend and geometry settings into engine values. Many members return
 * their argument or do nothing, and the placement-new overloads hand back the address they are
 * given.
 */
using System;
using Common.ImageProcessing;
using Common.ImageProcessing.Primitives;
using System.Runtime.InteropServices;

using IMiplBlendMode = Common.ImageProcessing.Primitives.IMiplBlendMode;
using ImageBrushMode = Common.ImageProcessing.Primitives.BrushModesEnum;
using RotationCenterType = Common.ImageProcessing.Primitives.RotationCenterEnum;
using MiplBlendMode = CyraTo.MiplBlendMode;
using IntSize = Common.ImageProcessing.Primitives.IntSize;
using IntRect = Common.ImageProcessing.Primitives.IntRect;
using IntPoint = Common.ImageProcessing.Primitives.IntPoint;
using ColorSimple = Common.ImageProcessing.Primitives.Color;
using Offset = Common.ImageProcessing.Primitives.Offset;
using CyraToExceptionEnum = Common.ImageProcessing.Primitives.ImageProcessingExceptionType;
using System.Runtime.CompilerServices;

internal partial class Module1
{
	/// <summary>
	/// Two iterators are equal when their first 8 bytes, read as 64-bit values, match. Nothing else
	/// in them is compared.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorEquals(std.czd* a, std.czd* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Reads the node address from the iterator's first word and adds 16 bytes, so the value sits
	/// 16 bytes into the node. A node at 1000 yields 1016.
	/// </summary>
	internal unsafe static std.iy* Dereference(std.czd* a)
	{
		return (std.iy*)(*(long*)a + 16L);
	}

	/// <summary>
	/// Only the node pointer is stored. _Plist is ignored, so IteratorEquals and Dereference work
	/// from that one word.
	/// </summary>
	internal unsafe static std.czd* Construct(std.czd* a, std.czn* _Pnode, std.czo* _Plist)
	{
		*(long*)a = (long)_Pnode;
		return a;
	}

	/// <summary>
	/// The container's own address is reinterpreted as the allocator, with no field offset.
	/// </summary>
	internal unsafe static std.czp* GetAllocator(std.cze* a)
	{
		return (std.czp*)a;
	}

	/// <summary>
	/// Same reinterpretation as the overload above, for a different container type.
	/// </summary>
	internal unsafe static std.czp* GetAllocator(std.czs* a)
	{
		return (std.czp*)a;
	}

	/// <summary>
	/// Frees exactly 48 bytes, so every node passed here must have come from a 48-byte allocation.
	/// </summary>
	internal unsafe static void Deallocate(std.czp* _Al, std.czn* _Ptr)
	{
		Module1.delete(_Ptr, 48UL);
	}

	internal unsafe static std.iy* Forward(std.iy* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Empty: a stored node pointer needs no cleanup of its own.
	/// </summary>
	internal unsafe static void Destroy(std.czn** _Obj)
	{
	}

	/// <summary>
	/// No memory is allocated: _Where comes back unchanged, and _Size and the tag are ignored.
	/// </summary>
	internal unsafe static void* PlacementNew(ulong _Size, void* _Where, ah.__clr_placement_new_t _Tag)
	{
		return _Where;
	}

	internal unsafe static void PlacementDelete(void* _Ptr, void* _Where, ah.__clr_placement_new_t _Tag)
	{
	}

	/// <summary>
	/// fgetc returns -1 at end of file or on error, and then *_Byte is left untouched and false is
	/// returned. Any other value is narrowed to sbyte, so 200 is stored as -56.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ReadChar(sbyte* _Byte, _iobuf* _File)
	{
		int ch = Module1.fgetc(_File);
		bool result;
		if (ch == -1)
		{
			result = false;
		}
		else
		{
			*_Byte = (sbyte)ch;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Succeeds unless fputc reports -1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool WriteChar(sbyte _Byte, _iobuf* _File)
	{
		return Module1.fputc(_Byte, _File) != -1;
	}

	/// <summary>
	/// Converting through byte sends a stored -1 as 255, so it is pushed back as a character rather
	/// than being taken as the end-of-file value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool UngetChar(sbyte* _Byte, _iobuf* _File)
	{
		return Module1.ungetc((byte)*_Byte, _File) != -1;
	}

	/// <summary>
	/// The first word is taken as the character pointer.
	/// </summary>
	internal unsafe static sbyte* GetPointer(std.dbj* a)
	{
		return (sbyte*)(*(long*)a);
	}

	/// <summary>
	/// Keeps only the low 8 bits of the int, so 300 becomes 44.
	/// </summary>
	internal unsafe static sbyte ToChar(int* _Meta)
	{
		return (sbyte)(*_Meta);
	}

	/// <summary>
	/// Maps -1 to 0 and returns every other value unchanged, so the result is never -1. An input of
	/// 0 also gives 0, so the two cases can't be told apart from the result.
	/// </summary>
	internal unsafe static int NotEof(int* _Meta)
	{
		int meta = *_Meta;
		int result;
		if (meta == -1)
		{
			result = 0;
		}
		else
		{
			result = meta;
		}
		return result;
	}

	/// <summary>
	/// Going through byte puts the result in 0..255, so -56 becomes 200. This undoes ToChar for
	/// values in that range.
	/// </summary>
	internal unsafe static int ToInt(sbyte* _Ch)
	{
		return (byte)*_Ch;
	}

	/// <summary>
	/// The first word is taken as the pointer to the shared object.
	/// </summary>
	internal unsafe static std.dbj* GetPointer(std.FileDataSharedPtr* a)
	{
		return (std.dbj*)(*(long*)a);
	}

	internal unsafe static sbyte* Unfancy(sbyte* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static std.FileDataSharedPtr* AddressOf(std.FileDataSharedPtr* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.qj* Forward(std.qj* _Val)
	{
		return _Val;
	}

	internal unsafe static std.cop* Forward(std.cop* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Returns the held pointer and zeroes the slot. The slot no longer refers to the object, and
	/// the caller takes it over.
	/// </summary>
	internal unsafe static std._Facet_base* Release(std.adc* a)
	{
		long ptr = *(long*)a;
		*(long*)a = 0L;
		return (std._Facet_base*)ptr;
	}

	internal unsafe static void DestroyChars(std.dbj* a, sbyte* _First, sbyte* _Last)
	{
	}

	internal unsafe static void DestroyRange(std.dbj* a, sbyte* _First, sbyte* _Last)
	{
	}

	/// <summary>
	/// Forwards to qpc, with the same address viewed as std.rd*. The tag is not used.
	/// </summary>
	internal unsafe static sbyte* ValueInitialize(std.dbj* a, sbyte* _Dest, ulong _Count, std._Value_init_tag _Tag)
	{
		return Module1.qpc(_Dest, _Count, (std.rd*)a);
	}

	internal unsafe static std.dbj* GetPointer(std.bit* a)
	{
		return (std.dbj*)(*(long*)a);
	}

	internal unsafe static std.aea* GetFirst(std.adz* a)
	{
		return (std.aea*)a;
	}

	internal unsafe static std.rd* GetAllocator(std.dbj* a)
	{
		return (std.rd*)a;
	}

	internal unsafe static std.rd* GetAllocator(std.dbu* a)
	{
		return (std.rd*)a;
	}

	/// <summary>
	/// Stores _Ptr as the first word.
	/// </summary>
	internal unsafe static std.adc* Construct(std.adc* a, std._Facet_base* _Ptr)
	{
		*(ulong*)((void*)a) = (ulong)_Ptr;
		return a;
	}

	internal unsafe static std.dbj* Forward(std.dbj* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Cleanup goes through qpn, as in Tidy and DeletingDestructor.
	/// </summary>
	internal unsafe static void Destroy(std.dbj* _Obj)
	{
		Module1.qpn(_Obj);
	}

	/// <summary>
	/// Copies 8 bytes from _New_val into the slot and returns what the slot held before.
	/// </summary>
	internal unsafe static std._Facet_base* Exchange(std._Facet_base** _Val, void** _New_val)
	{
		long ptr = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std._Facet_base*)ptr;
	}

	internal unsafe static void DestroyRange(sbyte* _First, sbyte* _Last, std.rd* _Al)
	{
	}

	/// <summary>
	/// Bit 0 of _Flags chooses whether storage is freed after cleanup: with it set the 24-byte object
	/// is deleted, without it only qpn runs. The pointer is returned in both cases, so after a
	/// delete it must not be used.
	/// </summary>
	internal unsafe static void* DeletingDestructor(std.dbj* a, uint _Flags)
	{
		Module1.qpn(a);
		void* result;
		if ((_Flags & 1U) != 0U)
		{
			Module1.delete(a, 24UL);
			result = a;
		}
		else
		{
			result = a;
		}
		return result;
	}

	internal unsafe static void Destroy(std.dbv* a)
	{
	}

	/// <summary>
	/// Passes [_First, _Last) and _Dest to qpv, with this object reinterpreted as std.rd*.
	/// </summary>
	internal unsafe static void CopyChars(std.dbj* a, sbyte* _First, sbyte* _Last, sbyte* _Dest)
	{
		Module1.qpv(_First, _Last, _Dest, (std.rd*)a);
	}

	/// <summary>
	/// Returns 2^63-1 whatever the object holds.
	/// </summary>
	internal unsafe static ulong MaxSize(std.dbj* a)
	{
		return long.MaxValue;
	}

	/// <summary>
	/// Same call as Destroy, so Tidy and Destroy leave the object in the same state.
	/// </summary>
	internal unsafe static void Tidy(std.dbj* a)
	{
		Module1.qpn(a);
	}

	internal unsafe static std.rd* GetAllocatorConst(std.dbj* a)
	{
		return (std.rd*)a;
	}

	/// <summary>
	/// Same as the overload without a tag; _Tag is ignored.
	/// </summary>
	internal unsafe static void CopyChars(std.dbj* a, sbyte* _First, sbyte* _Last, sbyte* _Dest, std.gq _Tag)
	{
		Module1.qpv(_First, _Last, _Dest, (std.rd*)a);
	}

	internal unsafe static std.rd* GetAllocatorConst(std.dbu* a)
	{
		return (std.rd*)a;
	}

	/// <summary>
	/// Copies the 8-byte pointer from b into the first word. The tag only selects this overload.
	/// </summary>
	internal unsafe static std.adz* Construct(std.adz* a, std._Zero_then_variadic_args_t _Tag, std._Facet_base** b)
	{
		*(ulong*)((void*)a) = *(ulong*)((void*)b);
		return a;
	}

	/// <summary>
	/// Unlike the other Forward overloads, this one dereferences its argument and returns the inner
	/// pointer.
	/// </summary>
	internal unsafe static sbyte* Forward(sbyte** _Val)
	{
		return *_Val;
	}

	internal unsafe static sbyte* Unwrap(sbyte** _It)
	{
		return *_It;
	}

	internal unsafe static std._Facet_base** AddressOf(std._Facet_base** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* Voidify(std.dbj* _It)
	{
		return _It;
	}

	internal unsafe static sbyte* AddressOf(sbyte* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* Voidify(sbyte* _It)
	{
		return _It;
	}

	internal unsafe static sbyte* AddressOfChar(sbyte* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies a single byte; _Al is not used.
	/// </summary>
	internal unsafe static void Construct(std.rd* _Al, sbyte* _Ptr, sbyte* a)
	{
		*_Ptr = *a;
	}

	internal unsafe static void* PlacementNew(ulong _Size, void* _Where, u.__clr_placement_new_t _Tag)
	{
		return _Where;
	}

	internal unsafe static void PlacementDelete(void* _Ptr, void* _Where, u.__clr_placement_new_t _Tag)
	{
	}

	/// <summary>
	/// Advances in place through qqv and returns the same pointer, so calls can be chained.
	/// </summary>
	internal unsafe static std.fr* Increment(std.fr* a)
	{
		Module1.qqv(a);
		return a;
	}

	internal unsafe static Layout.ColorProfile* GetPointer(std.ColorProfileSharedPtr* a)
	{
		return (Layout.ColorProfile*)(*(long*)a);
	}

	internal unsafe static std.fr* Unwrap(std.fr* _It)
	{
		return _It;
	}

	/// <summary>
	/// Equality is decided by qrg; IteratorNotEquals below negates the same call, so the two always
	/// disagree.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorEquals(std.fr* _Left, std.fr* _Right)
	{
		return Module1.qrg(_Left, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorNotEquals(std.fr* _Left, std.fr* _Right)
	{
		return !Module1.qrg(_Left, _Right);
	}

	internal unsafe static void DestroyRange(std.fr* _First, std.fr* _Last)
	{
	}

	internal unsafe static Layout.Blob* AddressOf(Layout.Blob* _Arg)
	{
		return _Arg;
	}

	internal unsafe static Layout.ColorProfile* Forward(Layout.ColorProfile* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Cleanup runs through shq, the same call DeletingDestructor makes before it optionally frees
	/// storage.
	/// </summary>
	internal unsafe static void Destroy(Layout.ColorProfile* _Obj)
	{
		Module1.shq(_Obj);
	}

	/// <summary>
	/// Runs shq, and when bit 0 of _Flags is set also frees 48 bytes. The pointer is returned
	/// either way.
	/// </summary>
	internal unsafe static void* DeletingDestructor(Layout.ColorProfile* a, uint _Flags)
	{
		Module1.shq(a);
		void* result;
		if ((_Flags & 1U) != 0U)
		{
			Module1.delete(a, 48UL);
			result = a;
		}
		else
		{
			result = a;
		}
		return result;
	}

	/// <summary>
	/// Runs mkc on the held object only when the first word is nonzero. This method frees no
	/// storage.
	/// </summary>
	internal unsafe static void Destroy(std.ddy* a)
	{
		ulong pointer = *(ulong*)a;
		if (pointer != 0UL)
		{
			Module1.mkc((std.iy*)pointer);
		}
	}

	/// <summary>
	/// Forwards to sht, with _Obj as the target and a as the source.
	/// </summary>
	internal unsafe static void Construct(Layout.ColorProfile* _Obj, Layout.Blob* a)
	{
		Module1.sht(_Obj, a);
	}

	internal unsafe static void* Voidify(Layout.ColorProfile* _It)
	{
		return _It;
	}

	internal unsafe static void* PlacementNew(ulong _Size, void* _Where, az.__clr_placement_new_t _Tag)
	{
		return _Where;
	}

	/// <summary>
	/// The count is in UTF-16 chars, not bytes: 5 reads 10 bytes. It is checked before the cast
	/// because the string constructor takes an int, and 0 gives an empty string.
	/// </summary>
	internal unsafe static string ToManagedString(char* _src, ulong _count)
	{
		if (_count > int.MaxValue)
		{
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		}
		return new string(_src, 0, (int)_count);
	}

	/// <summary>
	/// Copies a string the engine filled, then frees the engine's copy.
	/// </summary>
	internal unsafe static string ToManagedString(std.NativeString* value)
	{
		string result = msclr.interop.marshal_context.StringMarshaler.marshal_as(value, null);
		// Runs only after marshal_as has copied the text, so value must not be used once this
		// returns.
		Module1.DestroyNativeString(value);
		return result;
	}

	internal unsafe static void* PlacementNew(ulong _Size, void* _Where, al.__clr_placement_new_t _Tag)
	{
		return _Where;
	}

	internal unsafe static void PlacementDelete(void* _Ptr, void* _Where, al.__clr_placement_new_t _Tag)
	{
	}

	/// <summary>
	/// RLE and LZV map by name. Any other value, including ones outside the enum, becomes LZW.
	/// </summary>
	internal static Layout.CompressionType ToNative(CyraTo.ExportCompressionTypeEnum compression)
	{
		Layout.CompressionType result;
		switch (compression)
		{
		case CyraTo.ExportCompressionTypeEnum.RLE:
			result = Layout.CompressionType.RLE;
			break;
		case CyraTo.ExportCompressionTypeEnum.LZV:
			result = Layout.CompressionType.LZV;
			break;
		default:
			result = Layout.CompressionType.LZW;
			break;
		}
		return result;
	}

	/// <summary>
	/// The seven named types map by name. Any other value falls through to TIFF.
	/// </summary>
	internal static Layout.ExportFileType ToNative(CyraTo.ExportFileTypeEnum filetype)
	{
		Layout.ExportFileType result;
		switch (filetype)
		{
		case CyraTo.ExportFileTypeEnum.GIF:
			result = Layout.ExportFileType.GIF;
			break;
		case CyraTo.ExportFileTypeEnum.JPEG:
			result = Layout.ExportFileType.JPEG;
			break;
		case CyraTo.ExportFileTypeEnum.JPG:
			result = Layout.ExportFileType.JPG;
			break;
		case CyraTo.ExportFileTypeEnum.JP2:
			result = Layout.ExportFileType.JP2;
			break;
		case CyraTo.ExportFileTypeEnum.PDF:
			result = Layout.ExportFileType.PDF;
			break;
		case CyraTo.ExportFileTypeEnum.PNG:
			result = Layout.ExportFileType.PNG;
			break;
		case CyraTo.ExportFileTypeEnum.PSD:
			result = Layout.ExportFileType.PSD;
			break;
		default:
			result = Layout.ExportFileType.TIFF;
			break;
		}
		return result;
	}

	/// <summary>
	/// Only DPC maps to DPC; any other value becomes DPI.
	/// </summary>
	internal static Layout.ResolutionUnits ToNative(CyraTo.ResolutionUnitsEnum units)
	{
		return (units == CyraTo.ResolutionUnitsEnum.DPC) ? Layout.ResolutionUnits.DPC : Layout.ResolutionUnits.DPI;
	}

	internal unsafe static void Destroy(std.dfw* a)
	{
		Module1.qtl(a);
	}

	/// <summary>
	/// The guard skips self-assignment. Without it, mkc would run on _Right itself before mkh reads
	/// from it.
	/// </summary>
	internal unsafe static std.iy* Assign(std.iy* a, std.iy* _Right)
	{
		if (a != _Right)
		{
			Module1.mkc(a);
			Module1.mkh(a, _Right);
		}
		return a;
	}

	/// <summary>
	/// Runs the same mkc then mkh pair as Assign but has no identity check, so a and _Right must
	/// differ.
	/// </summary>
	internal unsafe static void CopyAssign(std.iy* a, std.iy* _Right, std._Equal_allocators _Tag)
	{
		Module1.mkc(a);
		Module1.mkh(a, _Right);
	}

	internal unsafe static std.dfx* GetAllocator(std.dfw* a)
	{
		return (std.dfx*)a;
	}

	/// <summary>
	/// 576460752303423487 is 2^59-1, the largest count whose size in 32-byte elements fits in 64
	/// bits. Larger counts go to lyq first. Requests of 4096 bytes or more use mwv, smaller ones
	/// use new, and zero returns null: 100 elements (3200 bytes) use new, while 128 (4096) use mwv.
	/// </summary>
	internal unsafe static std.dfy* Allocate(std.dfx* a, ulong _Count)
	{
		if (_Count > 576460752303423487UL)
		{
			Module1.lyq();
		}
		ulong bytes = _Count * 32UL;
		void* result;
		if (bytes >= 4096UL)
		{
			result = Module1.mwv(bytes);
		}
		else if (bytes != 0UL)
		{
			result = Module1.@new(bytes);
		}
		else
		{
			result = null;
		}
		return (std.dfy*)result;
	}

	internal unsafe static std.dfx* GetAllocator(std.dgb* a)
	{
		return (std.dfx*)a;
	}

	internal unsafe static Layout.ImageData* GetPointer(std.ImageDataSharedPtr* a)
	{
		return (Layout.ImageData*)(*(long*)a);
	}

	internal unsafe static std.fl* AddressOf(std.fl* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void Construct(std.dfy** _Obj, std.dfy** a)
	{
		*(ulong*)((void*)_Obj) = *(ulong*)((void*)a);
	}

	/// <summary>
	/// Frees a fixed 32 bytes; _Al is not consulted.
	/// </summary>
	internal unsafe static void Deallocate(std.dfx* _Al, std.dfy* _Ptr)
	{
		Module1.delete(_Ptr, 32UL);
	}

	internal unsafe static void SwapAllocators(std.rd* _Left, std.rd* _Right)
	{
	}

	/// <summary>
	/// Exchanges the two pointer values through a temporary; the objects themselves stay where they
	/// are.
	/// </summary>
	internal unsafe static void Swap(Layout.ColorProfile** _Left, Layout.ColorProfile** _Right)
	{
		Layout.ColorProfile* value = *_Left;
		*(ulong*)((void*)_Left) = *(ulong*)((void*)_Right);
		*(ulong*)((void*)_Right) = (ulong)value;
	}

	/// <summary>
	/// Same limit that Allocate checks before multiplying by 32.
	/// </summary>
	internal unsafe static ulong MaxSize(std.dfw* a)
	{
		return 576460752303423487UL;
	}

	internal unsafe static std.dfx* SelectOnCopy(std.dfx* a)
	{
		return a;
	}

	internal unsafe static std.dfx* GetAllocatorConst(std.dfw* a)
	{
		return (std.dfx*)a;
	}

	internal unsafe static ulong MaxSize(std.dfx* a)
	{
		return 576460752303423487UL;
	}

	internal unsafe static std.dfx* GetAllocatorConst(std.dgb* a)
	{
		return (std.dfx*)a;
	}

	internal unsafe static std.dfy** Forward(std.dfy** _Val)
	{
		return _Val;
	}

	internal unsafe static void* Voidify(std.dfy** _It)
	{
		return _It;
	}

	internal unsafe static std.dfy** AddressOf(std.dfy** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void Destroy(std.dfy** _Obj)
	{
	}

	internal unsafe static Layout.ColorProfile** AddressOf(Layout.ColorProfile** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies the 8-byte pointer; no old value is released.
	/// </summary>
	internal unsafe static void Assign(std.dfy** _Obj, std.dfy** a)
	{
		*(ulong*)((void*)_Obj) = *(ulong*)((void*)a);
	}

	internal unsafe static std.ImageDataSharedPtr* Forward(std.ImageDataSharedPtr* _Val)
	{
		return _Val;
	}

	internal unsafe static std.dfy** Unwrap(std.dfy** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* Voidify(std.ImageDataSharedPtr* _It)
	{
		return _It;
	}

	internal unsafe static void* PlacementNew(ulong _Size, void* _Where, av.__clr_placement_new_t _Tag)
	{
		return _Where;
	}

	internal unsafe static void PlacementDelete(void* _Ptr, void* _Where, av.__clr_placement_new_t _Tag)
	{
	}

	/// <summary>
	/// The path object's address is reinterpreted directly; no conversion or copy is made.
	/// </summary>
	internal unsafe static std.iz* GetNativePath(std.filesystem.path* a)
	{
		return (std.iz*)a;
	}

	/// <summary>
	/// A nonzero first word means a value is present; the dif and dig overloads below test the same
	/// way.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasValue(std.die* a)
	{
		return *(long*)a != 0L;
	}

	internal unsafe static std.iy* GetPointer(std.die* a)
	{
		return (std.iy*)(*(long*)a);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasValue(std.dif* a)
	{
		return *(long*)a != 0L;
	}

	internal unsafe static int* GetPointer(std.dif* a)
	{
		return (int*)(*(long*)a);
	}

	/// <summary>
	/// Frees the 4-byte int only when the slot is nonzero.
	/// </summary>
	internal unsafe static void Destroy(std.dif* a)
	{
		ulong pointer = *(ulong*)a;
		if (pointer != 0UL)
		{
			Module1.delete((void*)pointer, 4UL);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasValue(std.dig* a)
	{
		return *(long*)a != 0L;
	}

	internal unsafe static double* GetPointer(std.dig* a)
	{
		return (double*)(*(long*)a);
	}

	/// <summary>
	/// Frees the 8-byte double only when the slot is nonzero.
	/// </summary>
	internal unsafe static void Destroy(std.dig* a)
	{
		ulong pointer = *(ulong*)a;
		if (pointer != 0UL)
		{
			Module1.delete((void*)pointer, 8UL);
		}
	}

	internal unsafe static std.dii* GetDeleter(std.dih* a)
	{
		return (std.dii*)a;
	}

	internal unsafe static std.dik* GetDeleter(std.dij* a)
	{
		return (std.dik*)a;
	}

	/// <summary>
	/// Uses the size of an int, matching what Destroy(std.dif*) frees.
	/// </summary>
	internal unsafe static void DeleteValue(std.dik* a, int* _Ptr)
	{
		Module1.delete(_Ptr, 4UL);
	}

	internal unsafe static std.dim* GetDeleter(std.dil* a)
	{
		return (std.dim*)a;
	}

	/// <summary>
	/// Uses the size of a double, matching Destroy(std.dig*).
	/// </summary>
	internal unsafe static void DeleteValue(std.dim* a, double* _Ptr)
	{
		Module1.delete(_Ptr, 8UL);
	}

	/// <summary>
	/// _Null is never read; the result depends only on _Left's first word.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualsNull(std.kh* _Left, void* _Null)
	{
		return *(long*)_Left != 0L;
	}

	internal unsafe static void* PlacementNew(ulong _Size, void* _Where, ai.__clr_placement_new_t _Tag)
	{
		return _Where;
	}

	internal unsafe static void PlacementDelete(void* _Ptr, void* _Where, ai.__clr_placement_new_t _Tag)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasValue(std.bhc* a)
	{
		return *(long*)a != 0L;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualsNull(std.bhc* _Left, void* _Null)
	{
		return *(long*)_Left != 0L;
	}

	/// <summary>
	/// Same pointer exchange as the ColorProfile overload.
	/// </summary>
	internal unsafe static void Swap(Layout.ImageData** _Left, Layout.ImageData** _Right)
	{
		Layout.ImageData* value = *_Left;
		*(ulong*)((void*)_Left) = *(ulong*)((void*)_Right);
		*(ulong*)((void*)_Right) = (ulong)value;
	}

	internal unsafe static void Destroy(std.dks* a)
	{
	}

	internal unsafe static bool* Forward(bool* _Val)
	{
		return _Val;
	}

	internal unsafe static Layout.ImageData** AddressOf(Layout.ImageData** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void Destroy(bool* _Obj)
	{
	}

	/// <summary>
	/// Copies the bool as one raw byte.
	/// </summary>
	internal unsafe static void Construct(bool* _Obj, bool* a)
	{
		*(sbyte*)_Obj = *(sbyte*)a;
	}

	internal unsafe static void* Voidify(bool* _It)
	{
		return _It;
	}

	internal unsafe static void* PlacementNew(ulong _Size, void* _Where, ae.__clr_placement_new_t _Tag)
	{
		return _Where;
	}

	internal unsafe static void PlacementDelete(void* _Ptr, void* _Where, ae.__clr_placement_new_t _Tag)
	{
	}

	/// <summary>
	/// These tag objects carry no state, so construction just returns the address.
	/// </summary>
	internal unsafe static boost.none_t* Construct(boost.none_t* a, boost.none_t.init_tag _Tag)
	{
		return a;
	}

	internal unsafe static boost.optional_ns.in_place_init_t* Construct(boost.optional_ns.in_place_init_t* a, boost.optional_ns.in_place_init_t.init_tag _Tag)
	{
		return a;
	}

	internal unsafe static boost.optional_ns.in_place_init_if_t* Construct(boost.optional_ns.in_place_init_if_t* a, boost.optional_ns.in_place_init_if_t.init_tag _Tag)
	{
		return a;
	}

	/// <summary>
	/// Sets the guard's first byte to 1.
	/// </summary>
	internal unsafe static void Dismiss(boost.multi_index.detail.scope_guard_impl_base* a)
	{
		*(sbyte*)a = 1;
	}

	/// <summary>
	/// Copies the flag, then sets the source's flag to 1, leaving the source in the state Dismiss
	/// produces. Only the new guard keeps the old flag.
	/// </summary>
	[SpecialName]
	internal unsafe static boost.multi_index.detail.scope_guard_impl_base* Construct(boost.multi_index.detail.scope_guard_impl_base* a, boost.multi_index.detail.scope_guard_impl_base* other)
	{
		*(sbyte*)a = *(sbyte*)other;
		*(sbyte*)other = 1;
		return a;
	}

	/// <summary>
	/// Copies the 4-byte value.
	/// </summary>
	[SpecialName]
	internal unsafe static boost.serialization.version_type* Construct(boost.serialization.version_type* a, boost.serialization.version_type* t_)
	{
		*(int*)a = *(int*)t_;
		return a;
	}

	/// <summary>
	/// Copies the 8-byte value.
	/// </summary>
	[SpecialName]
	internal unsafe static boost.serialization.collection_size_type* Construct(boost.serialization.collection_size_type* a, boost.serialization.collection_size_type* t_)
	{
		*(long*)a = *(long*)t_;
		return a;
	}

	[SpecialName]
	internal unsafe static boost.multi_index.detail.unbounded_helper* Construct(boost.multi_index.detail.unbounded_helper* a, boost.multi_index.detail.unbounded_helper* _Right)
	{
		return a;
	}

	internal unsafe static boost.asio.detail.noncopyable* Construct(boost.asio.detail.noncopyable* a)
	{
		return a;
	}

	internal unsafe static void Destroy(boost.asio.detail.noncopyable* a)
	{
	}

	/// <summary>
	/// The code is the first int; IsError treats any nonzero code as an error.
	/// </summary>
	internal unsafe static int Value(boost.system.error_code* a)
	{
		return *(int*)a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsError(boost.system.error_code* a)
	{
		return *(int*)a != 0;
	}

	/// <summary>
	/// The category is ignored; any nonzero ev counts as a failure.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool Failed(boost.system.error_category* a, int ev)
	{
		return ev != 0;
	}

	/// <summary>
	/// Text is produced by rfu into the caller's buffer of len bytes.
	/// </summary>
	internal unsafe static sbyte* Message(boost.system.detail.generic_error_category* a, int ev, sbyte* buffer, ulong len)
	{
		return Module1.rfu(ev, buffer, len);
	}

	/// <summary>
	/// Shifts s left 10 bits and ORs in p, keeping 16 bits: p=9 and s=1 give 1024|9 = 1033.
	/// </summary>
	internal static ushort MakeLangId(ushort p, ushort s)
	{
		return (ushort)(s << 10 | p);
	}

	internal static uint DefaultLangId()
	{
		return 0U;
	}

	/// <summary>
	/// Passes the stored handle to LocalFree without a zero check.
	/// </summary>
	internal unsafe static void Destroy(boost.system.detail.local_free* a)
	{
		Module1.LocalFree((IntPtr)(*(long*)a));
	}

	/// <summary>
	/// Fills the caller-supplied b through rgc and returns b; a is not used.
	/// </summary>
	internal unsafe static boost.system.error_condition* DefaultErrorCondition(boost.system.detail.system_error_category* a, boost.system.error_condition* b, int ev)
	{
		Module1.rgc(b, ev);
		return b;
	}

	internal unsafe static sbyte* Message(boost.system.detail.system_error_category* a, int ev, sbyte* buffer, ulong len)
	{
		return Module1.rfz(ev, buffer, len);
	}

	internal unsafe static boost.asio.execution_context.id* Construct(boost.asio.execution_context.id* a)
	{
		return a;
	}

	/// <summary>
	/// The mutex's address is used as a critical section. Under Windows rules, Unlock must be
	/// called by the same thread that called Lock.
	/// </summary>
	internal unsafe static void Lock(boost.asio.detail.win_mutex* a)
	{
		Module1.EnterCriticalSection((_RTL_CRITICAL_SECTION*)a);
	}

	internal unsafe static void Unlock(boost.asio.detail.win_mutex* a)
	{
		Module1.LeaveCriticalSection((_RTL_CRITICAL_SECTION*)a);
	}

	/// <summary>
	/// Hands the first word of the context to rgx.
	/// </summary>
	internal unsafe static void Shutdown(boost.asio.execution_context* a)
	{
		Module1.rgx(*(long*)a);
	}

	internal static void IgnoreSize(ulong _Size)
	{
	}

	internal unsafe static void Destroy(boost.asio.detail.null_reactor* a)
	{
	}

	internal unsafe static void Destroy(boost.asio.detail.thread_group* a)
	{
		Module1.rhu(a);
	}

	internal unsafe static std.iy* MoveAssign(std.iy* a, std.iy* _Right)
	{
		return Module1.nye(a, _Right);
	}

	internal unsafe static Layout.mipl_core* GetPointer(std.dmn* a)
	{
		return (Layout.mipl_core*)(*(long*)a);
	}

	internal unsafe static int* AsIntPointer(std.abz* _Source)
	{
		return (int*)_Source;
	}

	internal unsafe static Layout.mipl_core* GetPointer(std.dnf* a)
	{
		return (Layout.mipl_core*)(*(long*)a);
	}

	/// <summary>
	/// When the held pointer is non-null, runs rhx and frees 24 bytes, matching DeletingDestructor
	/// with bit 0 set.
	/// </summary>
	internal unsafe static void Destroy(boost.asio.detail.doa* a)
	{
		boost.asio.system_context* ptr = (boost.asio.system_context*)(*(long*)a);
		if (ptr != null)
		{
			Module1.rhx(ptr);
			Module1.delete(ptr, 24UL);
		}
	}

	/// <summary>
	/// Runs rhx, and frees 24 bytes only when bit 0 of _Flags is set.
	/// </summary>
	internal unsafe static void* DeletingDestructor(boost.asio.system_context* a, uint _Flags)
	{
		Module1.rhx(a);
		void* result;
		if ((_Flags & 1U) != 0U)
		{
			Module1.delete(a, 24UL);
			result = a;
		}
		else
		{
			result = a;
		}
		return result;
	}

	/// <summary>
	/// Registers FirstExitHandler with _atexit_m. Both handlers are empty, so registration only
	/// adds the entry.
	/// </summary>
	internal unsafe static void RegisterFirstExitHandler()
	{
		Module1._atexit_m((delegate*<void>)(&Module1.FirstExitHandler));
	}

	internal unsafe static void RegisterSecondExitHandler()
	{
		Module1._atexit_m((delegate*<void>)(&Module1.SecondExitHandler));
	}

	internal static void SecondExitHandler()
	{
	}

	internal static void FirstExitHandler()
	{
	}

	internal unsafe static boost.asio.detail.doc* Construct(boost.asio.detail.doc* a)
	{
		return a;
	}

	internal unsafe static void Destroy(boost.asio.detail.doc* a)
	{
	}

	internal unsafe static boost.asio.detail.dob* Construct(boost.asio.detail.dob* a)
	{
		return a;
	}

	internal unsafe static void Destroy(boost.asio.detail.dob* a)
	{
	}

	internal unsafe static void Destroy(boost.asio.execution_context.id* a)
	{
	}

	internal unsafe static void* PlacementNew(ulong _Size, void* _Where, z.__clr_placement_new_t _Tag)
	{
		return _Where;
	}

	internal unsafe static void PlacementDelete(void* _Ptr, void* _Where, z.__clr_placement_new_t _Tag)
	{
	}

	/// <summary>
	/// Keeps the numeric value and boxes it as CyraTo.MiplBlendMode behind the interface.
	/// </summary>
	internal static IMiplBlendMode ToManaged(Layout.BlendModeType blendMode)
	{
		return (CyraTo.MiplBlendMode)blendMode;
	}

	/// <summary>
	/// Fills caller-provided storage and returns the same pointer, so the call can be used inline,
	/// as in the PreviewContext conversion.
	/// </summary>
	internal unsafe static Layout.RectInt* ToNative(Layout.RectInt* a, IntRect rect)
	{
		Module1.ConstructRectInt(a, rect.X, rect.Y, rect.Width, rect.Height);
		return a;
	}

	/// <summary>
	/// Each coordinate is cast to float.
	/// </summary>
	internal unsafe static Layout.PointFloat* ToNative(Layout.PointFloat* a, Offset point)
	{
		Module1.ConstructPointFloat(a, (float)point.X, (float)point.Y);
		return a;
	}

	internal unsafe static Layout.PointInt* ToNative(Layout.PointInt* a, IntPoint point)
	{
		Module1.ConstructPointInt(a, point.X, point.Y);
		return a;
	}

	/// <summary>
	/// result starts as PIXEL, so a value outside the four cases maps to PIXEL. Big maps to BRUSH.
	/// </summary>
	internal static Layout.ComposerBrushMode ToNative(ImageBrushMode mode)
	{
		Layout.ComposerBrushMode result = Layout.ComposerBrushMode.PIXEL;
		switch (mode)
		{
		case ImageBrushMode.Pixels:
			result = Layout.ComposerBrushMode.PIXEL;
			break;
		case ImageBrushMode.Medium:
			result = Layout.ComposerBrushMode.MEDIUM_BRUSH;
			break;
		case ImageBrushMode.Rough:
			result = Layout.ComposerBrushMode.ROUGH_BRUSH;
			break;
		case ImageBrushMode.Big:
			result = Layout.ComposerBrushMode.BRUSH;
			break;
		}
		return result;
	}

	/// <summary>
	/// The engine's preview context for the area of the image the editor shows, at its scale.
	/// </summary>
	internal unsafe static Layout.PreviewContext ToNative(Common.ImageProcessing.Base.ImageContext imageContext)
	{
		// area is filled by ToNative and passed to ConstructPreviewContext within the same
		// expression.
		Layout.PreviewContext result;
		Layout.RectInt area;
		Module1.ConstructPreviewContext(&result, Module1.ToNative(&area, imageContext.VisibleArea), imageContext.Scale);
		return result;
	}

	internal unsafe static Layout.SizeInt* ToNative(Layout.SizeInt* a, IntSize size)
	{
		Module1.ConstructSizeInt(a, size.Width, size.Height);
		return a;
	}

	/// <summary>
	/// The unboxing cast requires the object to be a CyraTo.MiplBlendMode: another enum type throws
	/// InvalidCastException, and null throws NullReferenceException.
	/// </summary>
	internal static Layout.BlendModeType ToNative(IMiplBlendMode blendMode)
	{
		return (Layout.BlendModeType)(MiplBlendMode)blendMode;
	}

	/// <summary>
	/// Appends through rnc.
	/// </summary>
	internal unsafe static void PushBack(std.avg* a, Layout.ParameterDefinition* _Val)
	{
		Module1.rnc(a, _Val);
	}

	/// <summary>
	/// The nested casts reduce to a test that the first words differ.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorNotEquals(std.btz* a, std.btz* _Right)
	{
		return (byte)((byte)(*(long*)a == *(long*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	/// <summary>
	/// Advances through pep, with the same memory viewed as std.hi.
	/// </summary>
	internal unsafe static std.btz* Increment(std.btz* a)
	{
		Module1.pep((std.hi*)((void*)a));
		return a;
	}

	/// <summary>
	/// Here the value sits 32 bytes into the node, not 16 as for std.czd: a node at 2000 yields
	/// 2032.
	/// </summary>
	internal unsafe static std.ahn* Dereference(std.btz* a)
	{
		return (std.ahn*)(*(long*)a + 32L);
	}

	/// <summary>
	/// Same 32-byte offset as the std.btz overload.
	/// </summary>
	internal unsafe static std.ahl* Dereference(std.drc* a)
	{
		return (std.ahl*)(*(long*)a + 32L);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorNotEquals(std.drd* a, std.drd* _Right)
	{
		return (byte)((byte)(*(long*)a == *(long*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	/// <summary>
	/// Advances through rol, with the same memory viewed as std.drg.
	/// </summary>
	internal unsafe static std.drd* Increment(std.drd* a)
	{
		Module1.rol((std.drg*)((void*)a));
		return a;
	}

	/// <summary>
	/// Same 32-byte offset from the node address.
	/// </summary>
	internal unsafe static std.agz* Dereference(std.drd* a)
	{
		return (std.agz*)(*(long*)a + 32L);
	}

	internal unsafe static Layout.AffineTransformation* GetPointer(std.avs* a)
	{
		return (Layout.AffineTransformation*)(*(long*)a);
	}

	internal unsafe static Layout.EditInfo* GetPointer(std.ava* a)
	{
		return (Layout.EditInfo*)(*(long*)a);
	}

	internal unsafe static std.ByteVector* GetPointer(std.avb* a)
	{
		return (std.ByteVector*)(*(long*)a);
	}

	/// <summary>
	/// Copies through ron, with both sides viewed as std.go.
	/// </summary>
	internal unsafe static std.lg* Assign(std.lg* a, std.lg* _Right)
	{
		Module1.ron((std.go*)a, (std.go*)((void*)_Right));
		return a;
	}

	/// <summary>
	/// Copies a's first word into b and returns b.
	/// </summary>
	internal unsafe static std.dre* ToIterator(std.go* a, std.dre* b)
	{
		*(ulong*)((void*)b) = *(ulong*)((void*)a);
		return b;
	}

	/// <summary>
	/// Same word copy as the std.go overload.
	/// </summary>
	internal unsafe static std.bty* ToIterator(std.hj* a, std.bty* b)
	{
		*(ulong*)((void*)b) = *(ulong*)((void*)a);
		return b;
	}

	/// <summary>
	/// Appends through qdz.
	/// </summary>
	internal unsafe static void PushBack(std.nf* a, std.iy* _Val)
	{
		Module1.qdz(a, _Val);
	}

	/// <summary>
	/// Appends through rob.
	/// </summary>
	internal unsafe static void PushBack(std.jk* a, float* _Val)
	{
		Module1.rob(a, _Val);
	}

	/// <summary>
	/// Stores only the node pointer; _Plist is unused.
	/// </summary>
	internal unsafe static std.dre* Construct(std.dre* a, std.abe* _Pnode, std.wf* _Plist)
	{
		*(ulong*)a = (ulong)_Pnode;
		return a;
	}

	/// <summary>
	/// Same layout as std.dre: one node pointer.
	/// </summary>
	internal unsafe static std.drd* Construct(std.drd* a, std.abe* _Pnode, std.wf* _Plist)
	{
		*(ulong*)a = (ulong)_Pnode;
		return a;
	}

	/// <summary>
	/// Empty: the elements are not cleaned up here.
	/// </summary>
	internal unsafe static void DestroyRange(std.avg* a, Layout.ParameterDefinition* _First, Layout.ParameterDefinition* _Last)
	{
	}

	/// <summary>
	/// Compares the first words only.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorEquals(std.btz* a, std.btz* _Right)
	{
		return (byte)(*(long*)a == *(long*)_Right ? 1 : 0) != 0;
	}

	/// <summary>
	/// Stores only the node pointer; _Plist is unused.
	/// </summary>
	internal unsafe static std.drc* Construct(std.drc* a, std.acf* _Pnode, std.vu* _Plist)
	{
		*(long*)a = (long)_Pnode;
		return a;
	}

	/// <summary>
	/// Compares the first words only.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorEquals(std.drd* a, std.drd* _Right)
	{
		return (byte)(*(long*)a == *(long*)_Right ? 1 : 0) != 0;
	}

	/// <summary>
	/// Stores only the node pointer; _Plist is unused.
	/// </summary>
	internal unsafe static std.drg* Construct(std.drg* a, std.abe* _Pnode, std.wf* _Plist)
	{
		*(long*)a = (long)_Pnode;
		return a;
	}

	/// <summary>
	/// Calls mrl on the same memory viewed as std.wg and stores the returned pointer as the first
	/// word.
	/// </summary>
	internal unsafe static void InitHead(std.go* a)
	{
		*(long*)a = (long)Module1.mrl((std.wg*)((void*)a));
	}
}
