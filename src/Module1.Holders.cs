/*
 * Static helpers for a managed layer that works directly on native memory owned by the caller.
 * Most of them read the first pointer-sized field of an opaque holder, return their argument
 * unchanged, or pass a range and the container (reinterpreted as its own allocator) on to a native
 * routine. A group of functions manages single-pointer ownership slots: construct, replace,
 * move-assign, exchange and release, with freeing done through ruw. An owning slot must be
 * constructed (zeroed or set) before replace, move-assign or release reads it, because those read
 * the old value as a pointer. GetOptionalDataKind is the one purely managed entry point: it maps
 * boxed optional data onto OptionalDataEnum.
 */
using global::System;
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.Diagnostics;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

internal partial class Module1 {
    /// <summary>
    /// Returns the operand unchanged and never reads the holder. Across the holder types below,
    /// only the operand type that matches a holder (IOperandPointer for Bul, IFloatOperand for Buk,
    /// IPointerOperand for Buj) yields a non-null result; every other pairing returns null, so
    /// overload resolution alone decides whether a caller gets a pointer back.
    /// </summary>
    internal static unsafe IOperandPointer* ReturnFirstOperand(VariantHolderBul* holder, IOperandPointer* operand) { return operand; }
    internal static unsafe IFloatOperand* ReturnSecondOperand(VariantHolderBuk* holder, IFloatOperand* operand) { return operand; }
    internal static unsafe IPointerOperand* ReturnPointerOperand(VariantHolderBuj* holder, IPointerOperand* operand) { return operand; }
    /// <summary>
    /// For holder type Buj, any operand that is not an IPointerOperand gives null; only
    /// ReturnPointerOperand returns a value for this holder.
    /// </summary>
    internal static unsafe IPointerOperand* NullFromFloatOperand(VariantHolderBuj*  holder, IFloatOperand* operand) { return null; }
    internal static unsafe IPointerOperand* NullFromOperand(VariantHolderBuj*  holder, IOperandPointer* operand) { return null; }
    internal static unsafe IPointerOperand* NullFromOperandTag(VariantHolderBuj*  holder, IOperandTag* operand) { return null; }
    /// <summary>
    /// For holder type Buk, every operand type except IFloatOperand maps to null, whatever the
    /// operand points at.
    /// </summary>
    internal static unsafe IFloatOperand* NullFromIntegerOperand(VariantHolderBuk*  holder, IPointerOperand* operand) { return null; }
    internal static unsafe IFloatOperand* NullFromOperandAlt(VariantHolderBuk*  holder, IOperandPointer* operand) { return null; }
    internal static unsafe IFloatOperand* NullFromOperandTagAlt(VariantHolderBuk*  holder, IOperandTag* operand) { return null; }
    /// <summary>
    /// For holder type Bul, every operand type except IOperandPointer maps to null, regardless of
    /// the holder's contents.
    /// </summary>
    internal static unsafe IOperandPointer* NullFromFloatSource(VariantHolderBul*  holder, IFloatOperand* operand) { return null; }
    internal static unsafe IOperandPointer* NullFromPointerSource(VariantHolderBul*  holder, IPointerOperand* operand) { return null; }
    internal static unsafe IOperandPointer* NullFromTagSource(VariantHolderBul*  holder, IOperandTag* operand) { return null; }
    internal static unsafe IOperandPointer* ReturnOperandPointer(IOperandPointer* o) { return o; }
    internal static unsafe IFloatOperand* ReturnFloatPointer(IFloatOperand* o) { return o; }
    internal static unsafe IPointerOperand* ReturnPointerValue(IPointerOperand* o) { return o; }
    /// <summary>
    /// Placement form: it allocates nothing and returns _Where as given, so the object is built in
    /// memory the caller already owns. The size argument is ignored, and the tag only selects this
    /// overload among the PlacementTags variants repeated through the class.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where, PlacementTagsAn.__clr_placement_new_t _Tag) { return _Where; }
    /// <summary>
    /// Pairs with the placement form above. Placement new allocated nothing, so nothing is freed
    /// here, and the memory at where stays with its owner.
    /// </summary>
    internal static unsafe void delete(void*  pointer, void*  where, PlacementTagsAn.__clr_placement_new_t  tag) {}

    /// <summary>
    /// Tests in a fixed order: an exact List&lt;float&gt; gives ArrayReal, a string gives String,
    /// and a List of Tuple&lt;string, Dictionary&lt;string, float&gt;&gt; gives ArrayParameter.
    /// Anything else gives the enum value 0. For example, a List&lt;double&gt; or a null argument
    /// both end up as 0, because the is and as tests fail on them.
    /// </summary>
    internal static CyraTo.OptionalDataEnum GetOptionalDataKind(object data) {
        return (data is List<float>) ? CyraTo.OptionalDataEnum.ArrayReal : ((data as string != null) ? CyraTo.OptionalDataEnum.String : ((data is List<Tuple<string, Dictionary<string, float>>>) ? CyraTo.OptionalDataEnum.ArrayParameter : (CyraTo.OptionalDataEnum) ((data as string != null) ? 4 : 0)));
    }

    /// <summary>
    /// Takes the holder's first pointer-sized field as the Parameter pointer. The holder must point
    /// at readable memory, because the dereference has no null check.
    /// </summary>
    internal static unsafe Layout.Parameter* ReadParameterPointer(IParameterRef*  holder) { return *((Layout.Parameter**) holder); }
    internal static unsafe void CopyElementRange(IOperandPointer*  vector, IElementPointer*  first, IElementPointer*  last) {}
    internal static unsafe void CopyFloatRange(IFloatOperand*  vector, float*  first, float*  last) {}
    internal static unsafe IFloatAllocator* ReturnAllocatorPointer(IFloatAllocator* allocator) { return allocator; }
    internal static unsafe float* ReturnFloatArg(float* _Arg) { return _Arg; }
    /// <summary>
    /// Copies one float from value into _Ptr. The allocator argument is never read, and both
    /// pointers must be valid.
    /// </summary>
    internal static unsafe void AssignFloatValue(IFloatAllocator* _Al, float*  _Ptr, float*  value) { *_Ptr = *value; }
    /// <summary>
    /// Reinterprets the vector itself as its element allocator and passes the range from _First to
    /// _Last to nme, which copies it into _Dest. Whatever nme returns is discarded.
    /// </summary>
    internal static unsafe void CopyElementsToAllocator(IOperandPointer* vector, IElementPointer* _First, IElementPointer* _Last, IElementPointer* _Dest) { nme(_First, _Last, _Dest, (IElementAllocator*) vector); }
    /// <summary>
    /// Same hand-off as the copy above, but through pop, and pop's result is returned so the caller
    /// gets the position it reports.
    /// </summary>
    internal static unsafe IElementPointer* MoveElementsToAllocator(IOperandPointer* vector, IElementPointer* _First, IElementPointer* _Last, IElementPointer* _Dest) { return pop(_First, _Last, _Dest, (IElementAllocator*) vector); }
    /// <summary>
    /// Returns one fixed cap without reading the vector, so every vector of this type reports the
    /// same limit. MaxElementCountAlt returns the same value through the allocator view.
    /// </summary>
    internal static unsafe ulong MaxElementCount(IOperandPointer* vector) { return 384307168202282325L; }
    internal static unsafe IElementAllocator* ReturnElementAllocator(IElementAllocator* allocator) { return allocator; }
    /// <summary>
    /// Float counterpart of the element copy: the vector is treated as an IFloatAllocator, and
    /// poq's result is dropped. MoveFloatsToAllocator makes the same call and returns the result
    /// instead.
    /// </summary>
    internal static unsafe void CopyFloatsToAllocator(IFloatOperand* vector, float* _First, float* _Last, float* _Dest) { poq(_First, _Last, _Dest, (IFloatAllocator*) vector); }
    internal static unsafe float* MoveFloatsToAllocator(IFloatOperand* vector, float* _First, float* _Last, float* _Dest) { return poq(_First, _Last, _Dest, (IFloatAllocator*) vector); }
    /// <summary>
    /// Fixed float cap, independent of the vector and different from the element cap above.
    /// MaxFloatCountAlt repeats it for the allocator view.
    /// </summary>
    internal static unsafe ulong MaxFloatCount(IFloatOperand* vector) { return 4611686018427387903L; }
    /// <summary>
    /// The tag parameter only distinguishes this overload; the work is identical to
    /// CopyElementsToAllocator.
    /// </summary>
    internal static unsafe void CopyElementsWithTag(IOperandPointer* vector, IElementPointer* _First, IElementPointer* _Last, IElementPointer* _Dest, IAllocatorTag tag) { nme(_First, _Last, _Dest, (IElementAllocator*) vector); }
    internal static unsafe ulong MaxElementCountAlt(IElementAllocator*  allocator) { return 384307168202282325L; }
    internal static unsafe void CopyFloatsWithTag(IFloatOperand* vector, float* _First, float* _Last, float* _Dest, IAllocatorTagAlt tag) { poq(_First, _Last, _Dest, (IFloatAllocator*) vector); }
    internal static unsafe ulong MaxFloatCountAlt(IFloatAllocator*  allocator) { return 4611686018427387903L; }
    internal static unsafe bool* ReturnBoolPointer(bool* _Arg) { return _Arg; }
    internal static unsafe sbyte** ReturnSBytePointerPointer(sbyte** _Arg) { return _Arg; }
    internal static unsafe IBtsRef* ReturnBtsPointer(IBtsRef* _Arg) { return _Arg; }
    internal static unsafe IKzRef* ReturnKzPointer(IKzRef* _Arg) { return _Arg; }
    internal static unsafe std._Zero_then_variadic_args_t* ReturnZeroThenVariadicArgs(std._Zero_then_variadic_args_t* _Arg) { return _Arg; }
    internal static unsafe IComparableLeft* ReturnVwPointer(IComparableLeft* _Arg) { return _Arg; }
    /// <summary>
    /// Writes source into the record's first pointer-sized slot and returns the record; the tag is
    /// never read. Any pointer already in that slot is overwritten without being released.
    /// </summary>
    internal static unsafe IPointerRecord* SetPointerValue(IPointerRecord* record, IPointerSource* source, IAllocationTag* tag) { *((IPointerSource**) record) = source; return record; }
    internal static unsafe IPointerRecordAlt* SetPointerValueAlt(IPointerRecordAlt* record, IPointerSource* source, IAllocationTag* tag) { *((IPointerSource**) record) = source; return record; }
    /// <summary>
    /// Passes dest to wuq as an operand pointer, then returns the constant 2 whatever wuq did.
    /// </summary>
    internal static unsafe int ApplyOperandToDestination(void* dest, IOperandPointer* operand) { wuq((IOperandPointer*) dest, operand); return 2; }
    /// <summary>
    /// Same shape as the call above, through wus, and it always returns 0.
    /// </summary>
    internal static unsafe int ApplyFloatOperandToDestination(void* dest, IFloatOperand* operand) { wus((IFloatOperand*) dest, operand); return 0; }
    internal static unsafe IUintPointer* ReturnUintPointer(IUintPointer* pointer) { return pointer; }
    internal static unsafe IElementPointer* ReturnElementPointer(IElementPointer* _Arg) { return _Arg; }
    internal static unsafe float* ReturnFloatPointerArg(float* _Arg) { return _Arg; }
    /// <summary>
    /// Reinterprets the holder for nnp, which does all of the release work.
    /// </summary>
    internal static unsafe void ReleaseBufferHolder(IBufferHolder* holder) { nnp((std.aji*) holder); }
    /// <summary>
    /// Fixed limit that does not depend on the key; UintLimit returns the identical value.
    /// </summary>
    internal static unsafe ulong HashKeyLimit(IHashKey*  key) { return 256204778801521550L; }
    internal static unsafe ulong UintLimit(IUintPointer*  pointer) { return 256204778801521550L; }
    internal static unsafe IPointerOperand* CastValueToPointer(IValueCarrier*  _Val) { return (IPointerOperand*) _Val; }
    internal static unsafe IPointerRecord* ReturnBtyPointer(IPointerRecord* _Arg) { return _Arg; }
    internal static unsafe bool* ReturnBoolPointerArg(bool* _Arg) { return _Arg; }
    internal static unsafe IElementPointer* ReturnElementPointerAlt(IElementPointer* _Arg) { return _Arg; }
    /// <summary>
    /// Delegates to wut to put value into _Ptr; the allocator argument is unused.
    /// </summary>
    internal static unsafe void AssignElementValue(IElementAllocator* _Al, IElementPointer*  _Ptr, IElementPointer*  value) { wut(_Ptr, value); }
    /// <summary>
    /// Strict ordering: true only when pms reports a negative result, so two operands for which pms
    /// gives 0 compare false in both directions. U1 marshals the bool as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessThanComparison(IComparableLeft*  comparer, IPointerOperand*  _Left, IPointerOperand*  _Right) { return pms(_Left, _Right) < 0; }
    internal static unsafe IPointerSource** ReturnAchPointerPointer(IPointerSource** _Arg) { return _Arg; }
    /// <summary>
    /// Same test as LessThanComparison without the comparer argument, which that function ignores
    /// anyway.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessThanPointers(IPointerOperand*  _Left, IPointerOperand*  _Right) { return pms(_Left, _Right) < 0; }
    /// <summary>
    /// Another placement new and delete pair for a different tag type, with the same return-_Where
    /// and do-nothing behaviour.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where, PlacementTagsG.__clr_placement_new_t _Tag) { return _Where; }
    internal static unsafe void delete(void*  pointer, void*  where, PlacementTagsG.__clr_placement_new_t  tag) {}
    /// <summary>
    /// Dereferences the holder's first field as a Parameter pointer, like ReadParameterPointer but
    /// for this holder type.
    /// </summary>
    internal static unsafe Layout.Parameter* ReadParameter(IParameterHolder*  holder) { return *((Layout.Parameter**) holder); }
    internal static unsafe IBhkRef* ReturnBhkPointer(IBhkRef* _Arg) { return _Arg; }
    internal static unsafe Layout.Parameter* ReturnParameterPointer(Layout.Parameter* _Val) { return _Val; }
    /// <summary>
    /// Hands the object to run; the memory that holds it is not freed here.
    /// </summary>
    internal static unsafe void DestroyParameter(Layout.Parameter* _Obj) { run(_Obj); }
    /// <summary>
    /// Forwards both objects to ruo, which writes value into _Obj.
    /// </summary>
    internal static unsafe void AssignParameter(Layout.Parameter*  _Obj, Layout.Parameter*  value) { ruo(_Obj, value); }
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where, PlacementTagsAc.__clr_placement_new_t _Tag) { return _Where; }
    internal static unsafe void delete(void*  pointer, void*  where, PlacementTagsAc.__clr_placement_new_t  tag) {}
    /// <summary>
    /// Treats the sequence's first field as the start of its bytes and adds _Pos. For example, with
    /// a start s and _Pos 5 the result is s + 5. Nothing checks _Pos against the sequence's length.
    /// </summary>
    internal static unsafe byte* GetBytePointerAtOffset(IByteSequence*  sequence, ulong _Pos) { return *(byte**) sequence + _Pos; }
    /// <summary>
    /// Forwards the sequence and the byte pointer to prx unchanged.
    /// </summary>
    internal static unsafe void SetByteValue(IByteSequence* sequence, byte* _Val) { prx(sequence, _Val); }
    internal static unsafe Layout.cad* ReadCadPointer(ICadHolder*  holder) { return *((Layout.cad**) holder); }
    internal static unsafe Layout.MaskImage* ReadMaskImagePointer(IMaskHolderLeft*  holder) { return *((Layout.MaskImage**) holder); }
    internal static unsafe Layout.MaskImage* ReadMaskImagePointerAlt(IMaskHolderAlt*  holder) { return *((Layout.MaskImage**) holder); }
    /// <summary>
    /// Returns true when the holder's first eight bytes are non-zero, that is, when it holds a
    /// pointer. The second argument is never read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasNonNullBio(IBoolHolderLeft*  _Left, void* _Null) { return *((long*) _Left) != 0; }
    internal static unsafe IBoolHolderLeft* ReturnBioPointer(IBoolHolderLeft* _Arg) { return _Arg; }
    internal static unsafe byte* ReturnBytePointer(byte* _Arg) { return _Arg; }
    /// <summary>
    /// Copies a single byte; the allocator argument is ignored.
    /// </summary>
    internal static unsafe void AssignByteValue(IByteAllocator* _Al, byte* _Ptr, byte* value) { *_Ptr = *value; }
    internal static unsafe Layout.MaskImage* ReadMaskImageFromHolder(IMaskHolder*  holder) { return *((Layout.MaskImage**) holder); }
    /// <summary>
    /// Uses the sequence as its byte allocator and returns whatever pbi reports after copying the
    /// range into _Dest.
    /// </summary>
    internal static unsafe byte* CopyBytesWithAllocator(IByteSequence* sequence, byte* _First, byte* _Last, byte* _Dest) { return pbi(_First, _Last, _Dest, (IByteAllocator*) sequence); }
    internal static unsafe Layout.MaskImage* ReturnMaskImagePointer(Layout.MaskImage* _Val) { return _Val; }
    internal static unsafe void* MaskImageToVoidPointer(Layout.MaskImage*  _It) { return _It; }
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where, PlacementTagsAw.__clr_placement_new_t _Tag) { return _Where; }
    internal static unsafe void delete(void*  pointer, void*  where, PlacementTagsAw.__clr_placement_new_t  tag) {}
    /// <summary>
    /// Reads the owned FloatBlock pointer without taking ownership; the slot keeps it.
    /// </summary>
    internal static unsafe FloatBlock* ReadAntPointer(IOwnedPointer*  owner) { return *((FloatBlock**) owner); }
    /// <summary>
    /// Frees through ruw only when the slot is non-null, so releasing an empty owner does nothing.
    /// The slot keeps its value afterwards, so a second call would pass the same pointer to ruw
    /// again.
    /// </summary>
    internal static unsafe void ReleaseOwnedPointer(IOwnedPointer*  owner) { void* _Ptr = *((void**) owner); if (_Ptr != null) { ruw(_Ptr); } }
    internal static unsafe IOwnedPointerPointer* CastToCcy(IOwnedPointerWrapper*  wrapper) { return (IOwnedPointerPointer*) wrapper; }
    internal static unsafe Layout.ccv* ReadCcvPointer(IPointerNullCheck*  holder) { return *((Layout.ccv**) holder); }
    /// <summary>
    /// True when the slot is zero; this is the opposite test to HasNonNullBio.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNullNn(IOwnedNullCheck*  _Left, void* _Null) { return *((long*) _Left) == 0; }
    internal static unsafe Layout.cad* ReadCadFromNn(IOwnedNullCheck*  holder) { return *((Layout.cad**) holder); }
    /// <summary>
    /// True when the slot holds a non-zero value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasNonNullFk2(IBoolCheckLeft*  _Left, void* _Null) { return *((long*) _Left) != 0; }
    /// <summary>
    /// Zeroes the slot without freeing it. Any previous pointer is dropped rather than released, so
    /// ownership must already have been taken out, for example with ReleaseOwnedPointerValue.
    /// </summary>
    internal static unsafe IOwnedPointer* ResetOwnedPointer(IOwnedPointer* owner, void*  nullValue) { *((long*) owner) = 0; return owner; }
    /// <summary>
    /// Takes _Right's pointer, zeroes _Right, stores the pointer in owner, and only then frees
    /// owner's previous pointer through ruw. For example, if owner holds A and _Right holds B, the
    /// result is owner B, _Right 0, and A freed. When both arguments are the same slot nothing
    /// happens, which keeps the pointer from being freed while it is still held.
    /// </summary>
    internal static unsafe IOwnedPointer* MoveAssignOwnedPointer(IOwnedPointer* owner, IOwnedPointer*  _Right) { void* _Old; if (owner != _Right) { long _Tmp; _Tmp = *((long*) _Right); *((long*) _Right) = 0; _Old = (void*) *((long*) owner); *((long*) owner) = _Tmp; if (_Old != null) { ruw(_Old); } } return owner; }
    /// <summary>
    /// Passes the source, the destination block and size to pvy unchanged.
    /// </summary>
    internal static unsafe void CopyMaskToAnt(Point3*  src, FloatBlock*  dst, ulong size) { pvy(src, dst, size); }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNullBhc(IPointerNullCheck*  _Left, void* _Null) { return *((long*) _Left) == 0; }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNullBhg(ICcuHolder*  _Left, void* _Null) { return *((long*) _Left) == 0; }
    internal static unsafe Layout.ccu* ReadCcuFromBhg(ICcuHolder*  holder) { return *((Layout.ccu**) holder); }
    /// <summary>
    /// True when the mask holder's first field is zero; HasNonNullAzl tests the same holder type
    /// and gives the opposite answer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNullAzl(IMaskHolderLeft*  _Left, void* _Null) { return *((long*) _Left) == 0; }
    internal static unsafe void CopyFloatsToAnt(float*  src, FloatBlock*  dst, ulong size) { pvz(src, dst, size); }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasNonNullAzl(IMaskHolderLeft*  _Left, void* _Null) { return *((long*) _Left) != 0; }
    internal static unsafe void CopyFloatsToPo(float*  src, Layout.po*  dst, ulong size) { pwa(src, dst, size); }
    /// <summary>
    /// Frees _Ptr through ruw with no null check. The owner argument is never read, so any slot
    /// that still holds _Ptr is left pointing at it.
    /// </summary>
    internal static unsafe void ReleaseOwnedAnt(IOwnedPointerPointer*  owner, FloatBlock*  _Ptr) { ruw(_Ptr); }
    internal static unsafe IPointerNullCheck* ReturnBhcPointer(IPointerNullCheck* _Arg) { return _Arg; }
    internal static unsafe IOwnedNullCheck* ReturnNnPointer(IOwnedNullCheck* _Arg) { return _Arg; }
    /// <summary>
    /// Plain three-step swap of two ccv pointers through a temporary.
    /// </summary>
    internal static unsafe void SwapCcvPointers(Layout.ccv** _Left, Layout.ccv** _Right) { Layout.ccv* _Tmp; _Tmp = *_Left; *_Left = *_Right; *_Right = _Tmp; }
    /// <summary>
    /// Hands ownership out: it reads the value, zeroes the slot and returns the pointer. The caller
    /// then has to free it or give it to another owner, because the slot no longer frees it.
    /// </summary>
    internal static unsafe FloatBlock* ReleaseOwnedPointerValue(IOwnedPointer*  owner) { long _Value; _Value = *((long*) owner); *((long*) owner) = 0; return (FloatBlock*) _Value; }
    internal static unsafe Layout.ccu* ReadCcuFromBiw(IHistogramHolder*  holder) { return *((Layout.ccu**) holder); }
    internal static unsafe Layout.ccv* ReadCcvFromCcw(IColorHolder*  holder) { return *((Layout.ccv**) holder); }
    internal static unsafe Layout.cad* ReadCadFromUs(ILayerHolder*  holder) { return *((Layout.cad**) holder); }
    internal static unsafe Layout.ccv* ReturnCcvPointer(Layout.ccv* _Val) { return _Val; }
    /// <summary>
    /// Zero-initialises a fresh wrapper, which makes later release and replace calls on it no-ops
    /// until a pointer is stored.
    /// </summary>
    internal static unsafe IOwnedPointerWrapper* ConstructZeroOwnedPointer(IOwnedPointerWrapper* wrapper, std._Zero_then_variadic_args_t  tag) { *((long*) wrapper) = 0; return wrapper; }
    /// <summary>
    /// Stores _Ptr directly without checking or freeing what was there before, so it is only for
    /// slots that are uninitialised or already empty.
    /// </summary>
    internal static unsafe IOwnedPointer* ConstructOwnedPointer(IOwnedPointer* owner, FloatBlock*  _Ptr) { *((void**) owner) = _Ptr; return owner; }
    internal static unsafe IOwnedPointer* ReturnOwnedPointer(IOwnedPointer* _Val) { return _Val; }
    /// <summary>
    /// Reads the old pointer, stores _Ptr, then frees the old one if it was non-null. For example,
    /// if the slot holds A and is replaced by B, it ends up holding B and A is freed; an empty slot
    /// replaced by B frees nothing.
    /// </summary>
    internal static unsafe void ReplaceOwnedPointer(IOwnedPointer* owner, FloatBlock*  _Ptr) { void* _Old; _Old = (void*) *((long*) owner); *((void**) owner) = _Ptr; if (_Old != null) { ruw(_Old); } }
    internal static unsafe IOwnedPointerPointer* ReturnCcyPointer(IOwnedPointerPointer* _Arg) { return _Arg; }
    internal static unsafe Layout.ccv** ReturnCcvPointerPointer(Layout.ccv** _Arg) { return _Arg; }
    /// <summary>
    /// Returns the previous pointer and stores the one that _New_val points at, read as void* and
    /// cast; nothing is freed, so the caller owns the old value.
    /// </summary>
    internal static unsafe FloatBlock* ExchangeAntPointer(FloatBlock** _Val, void** _New_val) { FloatBlock* _Old_val; _Old_val = *_Val; *_Val = (FloatBlock*) *_New_val; return _Old_val; }
    /// <summary>
    /// Copies the raw pointer from source and leaves source unchanged, so both places refer to the
    /// same block until one of them is cleared.
    /// </summary>
    internal static unsafe IOwnedPointerWrapper* ConstructOwnedPointerFromAnt(IOwnedPointerWrapper* wrapper, std._Zero_then_variadic_args_t _Tag, FloatBlock**  source) { *((long*) wrapper) = *((long*) source); return wrapper; }
    /// <summary>
    /// Typed form of the exchange above: it returns the old value and writes the new one, with no
    /// freeing.
    /// </summary>
    internal static unsafe FloatBlock* ExchangeAntPointerAlt(FloatBlock** _Val, FloatBlock** _New_val) { FloatBlock* _Old_val; _Old_val = *_Val; *_Val = *_New_val; return _Old_val; }
    internal static unsafe void* CcvIteratorToVoid(Layout.ccv*  _It) { return _It; }
    internal static unsafe FloatBlock** ReturnAntPointerPointer(FloatBlock** _Arg) { return _Arg; }
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where, PlacementTagsAy.__clr_placement_new_t _Tag) { return _Where; }
    internal static unsafe void delete(void*  pointer, void*  where, PlacementTagsAy.__clr_placement_new_t  tag) {}
    /// <summary>
    /// Reads HistogramColors through the holder's first field; ReadImageHistogram below does the
    /// same for ImageHistogram.
    /// </summary>
    internal static unsafe Layout.HistogramColors* ReadHistogramColors(IHistogramColorsHolder*  holder) { return *((Layout.HistogramColors**) holder); }
    internal static unsafe Layout.ImageHistogram* ReadImageHistogram(IImageHistogramHolder*  holder) { return *((Layout.ImageHistogram**) holder); }
    internal static unsafe IHistogramRef* ReturnCfcPointer(IHistogramRef* _Arg) { return _Arg; }
    internal static unsafe IHistogramRefAlt* ReturnCfbPointer(IHistogramRefAlt* _Arg) { return _Arg; }
    internal static unsafe void DestroyCfj(IHistogramDestroyer*  holder) {}
    internal static unsafe void DestroyCfl(IHistogramDestroyerAlt*  holder) {}
    internal static unsafe Layout.ImageHistogram* ReturnImageHistogramPointer(Layout.ImageHistogram* _Val) { return _Val; }
    internal static unsafe Layout.HistogramColors* ReturnHistogramColorsPointer(Layout.HistogramColors* _Val) { return _Val; }
    internal static unsafe void DestroyHistogramColors(Layout.HistogramColors*  _Obj) {}
    internal static unsafe void DestroyImageHistogram(Layout.ImageHistogram*  _Obj) {}
    /// <summary>
    /// Forwards the histogram to see; it returns nothing.
    /// </summary>
    internal static unsafe void SeeImageHistogram(Layout.ImageHistogram* _Obj) { see(_Obj); }
    internal static unsafe void* ImageHistogramToVoid(Layout.ImageHistogram*  _It) { return _It; }
    internal static unsafe void* HistogramColorsToVoid(Layout.HistogramColors*  _It) { return _It; }
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where, PlacementTagsAj.__clr_placement_new_t _Tag) { return _Where; }
    internal static unsafe void delete(void*  pointer, void*  where, PlacementTagsAj.__clr_placement_new_t  tag) {}
    /// <summary>
    /// Passes the vector and the value to pzc; ClearPenVector below likewise hands the whole vector
    /// to pzs.
    /// </summary>
    internal static unsafe void InsertPenValue(IPenVectorBase* vector, Layout.PointFloat* _Val) { pzc(vector, _Val); }
    internal static unsafe void ClearPenVector(IPenVectorBase* vector) { pzs(vector); }
    /// <summary>
    /// The vector's own address is reused as its pen allocator, so no separate allocator object is
    /// looked up.
    /// </summary>
    internal static unsafe IPenAllocator* CastPenVectorToAllocator(IPenVectorBase*  vector) { return (IPenAllocator*) vector; }
    internal static unsafe void ErasePenRange(IPenVectorBase*  vector, Layout.PointFloat*  first, Layout.PointFloat*  last) {}
    /// <summary>
    /// Reads the BrushSetting through the holder's first pointer-sized field; the next line does
    /// the same for BrushController.
    /// </summary>
    internal static unsafe Layout.BrushSetting* ReadBrushSetting(IBrushHolder*  holder) { return *((Layout.BrushSetting**) holder); }
    internal static unsafe Layout.BrushController* ReadBrushController(IBrushControllerHolder*  holder) { return *((Layout.BrushController**) holder); }
    internal static unsafe IPenAllocator* CastPenAllocatorAlt(IPenAllocatorAlt*  allocator) { return (IPenAllocator*) allocator; }
    internal static unsafe void EraseBrushRange(IPenVectorBase* vector, Layout.PointFloat*  _First, Layout.PointFloat*  _Last) {}
    internal static unsafe Layout.BrushSetting* ReadBrushSettingFromCgz(IBrushSettingRef*  holder) { return *((Layout.BrushSetting**) holder); }
    /// <summary>
    /// True when the base-layer reference holds zero; ReadBaseLayer then dereferences the same
    /// field.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNullBgs(IBaseLayerRef*  _Left, void* _Null) { return *((long*) _Left) == 0; }
    internal static unsafe Layout.BaseLayer* ReadBaseLayer(IBaseLayerRef*  holder) { return *((Layout.BaseLayer**) holder); }
    internal static unsafe Layout.PointFloat* ReturnPenPointer(Layout.PointFloat* _Arg) { return _Arg; }
    internal static unsafe Layout.PointFloat* ReturnPenPointerAlt(Layout.PointFloat* _Ptr) { return _Ptr; }
    /// <summary>
    /// Delegates to ConstructPointFloat to build the pen value at _Ptr from value; the allocator is
    /// unused.
    /// </summary>
    internal static unsafe void ConstructPenValue(IPenAllocator* _Al, Layout.PointFloat*  _Ptr, Layout.PointFloat*  value) { ConstructPointFloat(_Ptr, value); }
    internal static unsafe IBrushSettingRef* ReturnBrushSettingRef(IBrushSettingRef* _Arg) { return _Arg; }
    internal static unsafe IBrushSettingRefAlt* ReturnBrushSettingRefAlt(IBrushSettingRefAlt* _Arg) { return _Arg; }
    internal static unsafe IBaseLayerRef* ReturnBgsPointer(IBaseLayerRef* _Arg) { return _Arg; }
    internal static unsafe void DestroyPenRange(Layout.PointFloat*  _First, Layout.PointFloat*  _Last, IPenAllocator*  _Al) {}
    internal static unsafe void DestroyPenVectorAlt(IPenVectorAlt*  vector) {}
    /// <summary>
    /// Copies a pen range through qcl with the vector acting as allocator, and discards the result.
    /// </summary>
    internal static unsafe void CopyPenRange(IPenVectorBase*  vector, Layout.PointFloat*  _First, Layout.PointFloat*  _Last, Layout.PointFloat*  _Dest) { qcl(_First, _Last, _Dest, (IPenAllocator*) vector); }
    /// <summary>
    /// Same range hand-off through qci, returning the position it reports.
    /// </summary>
    internal static unsafe Layout.PointFloat* MovePenRange(IPenVectorBase*  vector, Layout.PointFloat*  _First, Layout.PointFloat*  _Last, Layout.PointFloat*  _Dest) { return qci(_First, _Last, _Dest, (IPenAllocator*) vector); }
    /// <summary>
    /// Fixed cap for pen vectors; PenMaxCountAlt gives the same value through the allocator view.
    /// </summary>
    internal static unsafe ulong PenMaxCount(IPenVectorBase*  vector) { return 2305843009213693951L; }
    /// <summary>
    /// Calls lyq first when _Count exceeds the cap, then sizes the request at 8 bytes per element.
    /// Requests of 4096 bytes or more go to mwv, smaller non-zero ones go to new, and zero gives
    /// null. For example, 512 elements need 4096 bytes and take the mwv path, while 100 elements
    /// need 800 bytes and use new.
    /// </summary>
    internal static unsafe Layout.PointFloat* AllocatePenBuffer(IPenAllocator*  allocator, ulong _Count) { void* _Ptr; ulong _Bytes; if (_Count > 2305843009213693951L) { lyq(); } _Bytes = _Count * /*elemSize*/ 8; if (_Bytes >= 4096) { _Ptr = mwv(_Bytes); } else if (_Bytes != 0) { _Ptr = @new(_Bytes); } else { _Ptr = null; } return (Layout.PointFloat*) _Ptr; }
    internal static unsafe IPenAllocator* ReturnPenAllocator(IPenAllocator* allocator) { return allocator; }
    internal static unsafe Layout.BaseLayer* ReadBaseLayerHolder(IBaseLayerHolder*  holder) { return *((Layout.BaseLayer**) holder); }
    internal static unsafe IPenAllocator* CastPenVectorToAllocatorAlt(IPenVectorBase*  vector) { return (IPenAllocator*) vector; }
    internal static unsafe void CopyPenRangeWithTag(IPenVectorBase* vector, Layout.PointFloat* _First, Layout.PointFloat* _Last, Layout.PointFloat* _Dest, IAllocatorTag tag) { qcl(_First, _Last, _Dest, (IPenAllocator*) vector); }
    internal static unsafe ulong PenMaxCountAlt(IPenAllocator*  allocator) { return 2305843009213693951L; }
    internal static unsafe IPenAllocator* CastPenAllocatorAltAlt(IPenAllocatorAlt*  allocator) { return (IPenAllocator*) allocator; }
    internal static unsafe IBaseLayerRef* ReturnBgsPointerAlt(IBaseLayerRef* _Arg) { return _Arg; }
    internal static unsafe Layout.BrushController* ReturnBrushControllerPointer(Layout.BrushController* _Val) { return _Val; }
    internal static unsafe Layout.BrushSetting* ReturnBrushSettingPointer(Layout.BrushSetting* _Val) { return _Val; }
    internal static unsafe IBaseLayerRef* ReturnBgsPointerAlt2(IBaseLayerRef* _Arg) { return _Arg; }
    internal static unsafe void* PenIteratorToVoid(Layout.PointFloat*  _It) { return _It; }
    internal static unsafe void DestroyBrushSetting(Layout.BrushSetting*  _Obj) {}
    internal static unsafe Layout.PointFloat* ReadPenIterator(Layout.PointFloat** _It) { return *_It; }
    /// <summary>
    /// Applies the same cap check and 8-byte sizing as AllocatePenBuffer without allocating
    /// anything; for example, 3 elements give 24.
    /// </summary>
    internal static ulong PenAllocationSize(ulong _Count) { if (_Count > 2305843009213693951L) { lyq(); } return _Count * /*elemSize*/ 8; }
    internal static unsafe void DestroyPenVectorTag(IPenVectorTag*  vector) {}
    internal static unsafe Layout.PointFloat* ReturnPenPointerAlt2(Layout.PointFloat* _Arg) { return _Arg; }
    internal static unsafe void* BrushControllerToVoid(Layout.BrushController*  _It) { return _It; }
    internal static unsafe void* BrushSettingToVoid(Layout.BrushSetting*  _It) { return _It; }
    internal static unsafe Layout.PointFloat* ReturnPenPointerAlt3(Layout.PointFloat* _Arg) { return _Arg; }
    /// <summary>
    /// Repeats the ConstructPointFloat construction; the allocator argument is ignored here too.
    /// </summary>
    internal static unsafe void ConstructPenValueAlt(IPenAllocator* _Al, Layout.PointFloat*  _Ptr, Layout.PointFloat*  value) { ConstructPointFloat(_Ptr, value); }
    internal static unsafe Layout.PointFloat* ReturnPenPointerAlt4(Layout.PointFloat* _Arg) { return _Arg; }
    internal static unsafe void ConstructPenValueAlt2(IPenAllocator* _Al, Layout.PointFloat*  _Ptr, Layout.PointFloat*  value) { ConstructPointFloat(_Ptr, value); }
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where, PlacementTagsBd.__clr_placement_new_t _Tag) { return _Where; }
    internal static unsafe void delete(void*  pointer, void*  where, PlacementTagsBd.__clr_placement_new_t  tag) {}
    /// <summary>
    /// Reinterprets the block for qeg, which releases it; ReleaseVectorFloatAlt makes the same call
    /// on an already-typed pointer.
    /// </summary>
    internal static unsafe void ReleaseVectorFloat(NativeBlock64* vector) { qeg((IVectorFloatAlt*) vector); }
    internal static unsafe void DestroyVectorBase(IVectorBase*  vector, IPointerOperand*  first, IPointerOperand*  last) {}
    internal static unsafe void ReleaseVectorFloatAlt(IVectorFloatAlt* vector) { qeg(vector); }
    /// <summary>
    /// Pointer arithmetic on float* scales _Pos by the float size, so _Pos 3 lands 12 bytes past
    /// the vector's first stored pointer. Nothing checks the bounds.
    /// </summary>
    internal static unsafe float* GetFloatAtOffset(IFloatOperand*  vector, ulong _Pos) { return *((float**) vector) + _Pos; }
    internal static unsafe IPointerOperand* ReturnIyPointer(IPointerOperand* _Arg) { return _Arg; }
    internal static unsafe NativeBlock64* ReturnVectorFloatPointer(NativeBlock64* _Arg) { return _Arg; }
    internal static unsafe IPointerOperand* ReturnIyPointerAlt(IPointerOperand* _Arg) { return _Arg; }
    /// <summary>
    /// Range copy through qfh with the vector as allocator; MoveVectorRange returns qfh's result
    /// rather than dropping it.
    /// </summary>
    internal static unsafe void CopyVectorRange(IVectorBase* vector, IPointerOperand* _First, IPointerOperand* _Last, IPointerOperand* _Dest) { qfh(_First, _Last, _Dest, (IVectorAllocator*) vector); }
    internal static unsafe IPointerOperand* MoveVectorRange(IVectorBase* vector, IPointerOperand* _First, IPointerOperand* _Last, IPointerOperand* _Dest) { return qfh(_First, _Last, _Dest, (IVectorAllocator*) vector); }
    /// <summary>
    /// Fixed cap for this vector type, repeated for the allocator view in VectorMaxCountAlt.
    /// </summary>
    internal static unsafe ulong VectorMaxCount(IVectorBase*  vector) { return 576460752303423487L; }
    internal static unsafe IVectorAllocator* ReturnVectorAllocator(IVectorAllocator* allocator) { return allocator; }
    internal static unsafe void CopyVectorRangeWithTag(IVectorBase* vector, IPointerOperand* _First, IPointerOperand* _Last, IPointerOperand* _Dest, IAllocatorTagAlt tag) { qfh(_First, _Last, _Dest, (IVectorAllocator*) vector); }
    internal static unsafe ulong VectorMaxCountAlt(IVectorAllocator*  allocator) { return 576460752303423487L; }
    /// <summary>
    /// Frees 16 bytes at deleter only when _Dealloc is true; otherwise the memory stays with the
    /// caller.
    /// </summary>
    internal static unsafe void DeleteVectorIfRequested(IVectorDeleter* deleter, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) { if (_Dealloc) { delete(deleter, 16); } }
    internal static unsafe Layout.HDRMergingPhaseName* ReturnHdrMergingPhaseName(Layout.HDRMergingPhaseName*  _Arg) { return _Arg; }
    internal static unsafe IVectorRef* ReturnCkjPointer(IVectorRef* vector) { return vector; }
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where, PlacementTagsAa.__clr_placement_new_t _Tag) { return _Where; }
    internal static unsafe void delete(void*  pointer, void*  where, PlacementTagsAa.__clr_placement_new_t  tag) {}
    /// <summary>
    /// Swaps two ml pointers through a temporary; ownership moves with the values and nothing is
    /// freed.
    /// </summary>
    internal static unsafe void SwapImageDataPointers(Layout.ImageData** _Left, Layout.ImageData** _Right) { Layout.ImageData* _Tmp; _Tmp = *_Left; *_Left = *_Right; *_Right = _Tmp; }
    internal static unsafe Layout.ImageData** ReturnImageDataPointerPointer(Layout.ImageData** _Arg) { return _Arg; }
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where, PlacementTagsAo.__clr_placement_new_t _Tag) { return _Where; }
    internal static unsafe void delete(void*  pointer, void*  where, PlacementTagsAo.__clr_placement_new_t  tag) {}
    /// <summary>
    /// Lets mfz fill the path from the string, then returns the path so calls can be chained.
    /// </summary>
    internal static unsafe FilePath* SetPathFromString(FilePath* path, char*  s) { mfz((IPathBase*) path, s); return path; }
    /// <summary>
    /// Goes through AssignPathBase, so it shares that function's self-assignment check.
    /// </summary>
    internal static unsafe FilePath* AssignPath(FilePath* path, FilePath*  p) { AssignPathBase((IPathBase*) path, (IPathBase*) p); return path; }
    internal static unsafe IPathBase* ReturnPathBase(FilePath*  path) { return (IPathBase*) path; }
    /// <summary>
    /// Reinterprets the iterator as its core and releases it through qhr; the next two helpers do
    /// the same through qht and qid.
    /// </summary>
    internal static unsafe void ReleaseDirectoryIterator(boost.filesystem.directory_iterator* iterator) { qhr((IDirectoryIteratorCore*) iterator); }
    internal static unsafe void ReleaseDirectoryIteratorHolder(IDirectoryIteratorHolder* holder) { qht((IDirectoryIteratorBase*) holder); }
    /// <summary>
    /// Calls qid only when the wrapper's stored pointer is non-null, so an empty wrapper is left
    /// alone.
    /// </summary>
    internal static unsafe void ReleaseDirectoryIteratorWrapper(IDirectoryIteratorWrapper* wrapper) { void* _Ptr = *((void**) wrapper); if (_Ptr != null) { qid(_Ptr); } }
    internal static unsafe void ReleaseDirectoryIteratorBase(IDirectoryIteratorBase*  iterator) { qht(iterator); }
    /// <summary>
    /// When the two paths are the same object, it skips both steps; otherwise it calls mjs on the
    /// target, then mjv with the source. The check keeps a self-assignment from running mjs on the
    /// object that mjv is about to read.
    /// </summary>
    internal static unsafe IPathBase* AssignPathBase(IPathBase* path, IPathBase*  _Right) { if (path != _Right) { mjs(path); mjv(path, _Right); } return path; }
    /// <summary>
    /// Runs the same mjs-then-mjv sequence without the self-assignment check; the allocator tag
    /// only selects this overload.
    /// </summary>
    internal static unsafe void AssignPathWithAllocators(IPathBase*  path, IPathBase*  _Right, std._Equal_allocators _Tag) { mjs(path); mjv(path, _Right); }
    internal static unsafe IDirectoryIteratorRef* CastDirectoryIteratorBase(IDirectoryIteratorBase*  iterator) { return (IDirectoryIteratorRef*) iterator; }
    internal static unsafe IDirectoryIteratorRef* CastDirectoryIteratorRef(IDirectoryIteratorRefAlt*  iterator) { return (IDirectoryIteratorRef*) iterator; }
    internal static unsafe IPathBase* ReturnPathPointer(IPathBase* _Val) { return _Val; }
    internal static unsafe boost.filesystem.directory_iterator* ReturnDirectoryIteratorPointer(boost.filesystem.directory_iterator*  _Ptr) { return _Ptr; }
    internal static unsafe void ComparePairs(IDirectoryPair*  _Left, IDirectoryPair*  _Right) {}
    /// <summary>
    /// Releases the iterator core behind _Ptr through qhr; the first argument is never read.
    /// </summary>
    internal static unsafe void ReleaseDirectoryIteratorRef(IDirectoryIteratorRef* _Al, boost.filesystem.directory_iterator*  _Ptr) { qhr((IDirectoryIteratorCore*) _Ptr); }
    /// <summary>
    /// Always runs qhr, and also frees 8 bytes at the iterator when bit 0 of flags is set. For
    /// example, flags 1 or 3 free the memory and flags 0 or 2 do not. The original address is
    /// returned in every case.
    /// </summary>
    internal static unsafe void* DestroyDirectoryIterator(boost.filesystem.directory_iterator* iterator, uint flags) { qhr((IDirectoryIteratorCore*) iterator); if ((flags & 1U) != 0U) { delete(iterator, 8); } return iterator; }
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where, PlacementTagsAq.__clr_placement_new_t _Tag) { return _Where; }
    internal static unsafe void delete(void*  pointer, void*  where, PlacementTagsAq.__clr_placement_new_t  tag) {}
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where, PlacementTagsBf.__clr_placement_new_t _Tag) { return _Where; }
    internal static unsafe void delete(void*  pointer, void*  where, PlacementTagsBf.__clr_placement_new_t  tag) {}
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where, PlacementTagsBh.__clr_placement_new_t _Tag) { return _Where; }
    internal static unsafe void delete(void*  pointer, void*  where, PlacementTagsBh.__clr_placement_new_t  tag) {}
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where, PlacementTagsAd.__clr_placement_new_t _Tag) { return _Where; }
    internal static unsafe void delete(void*  pointer, void*  where, PlacementTagsAd.__clr_placement_new_t  tag) {}
    /// <summary>
    /// roundf rounds halfway values away from zero, so 2.5 gives 3 and -2.5 gives -3.
    /// </summary>
    internal static float round(float _Xx) { return roundf(_Xx); }
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where, PlacementTagsQ.__clr_placement_new_t _Tag) { return _Where; }
    internal static unsafe void delete(void*  pointer, void*  where, PlacementTagsQ.__clr_placement_new_t  tag) {}
    /// <summary>
    /// Dereferences the wrapper and steps 16 bytes past the address it holds; it does not check
    /// that the result is a valid operand.
    /// </summary>
    internal static unsafe IPointerOperand* GetPointerOffset16(IPointerWrapper*  wrapper) { return (IPointerOperand*) (*((byte**) wrapper) + 16); }
    /// <summary>
    /// Compares the two stored 64-bit values, so two wrappers are equal only when they hold the
    /// same address.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualPointers(IPointerWrapperCompare*  left, IPointerWrapperCompare*  _Right) { return *((long*) left) != *((long*) _Right); }
    /// <summary>
    /// Copies the source's stored pointer into target and returns target; source keeps its value.
    /// </summary>
    internal static unsafe IPointerWrapper* CopyPointerWrapper(IPointerWrapperSource*  source, IPointerWrapper* target) { *((IPointerWrapperArg**) target) = *((IPointerWrapperArg**) source); return target; }
    /// <summary>
    /// Hands the source wrapper to qli for release.
    /// </summary>
    internal static unsafe void ReleasePointerWrapper(IPointerWrapperSource* source) { qli(source); }
    /// <summary>
    /// Stores value as the wrapper's pointer and returns the wrapper; the tag is never read.
    /// </summary>
    internal static unsafe IPointerWrapper* SetPointerWrapperValue(IPointerWrapper* wrapper, IPointerWrapperArg*  value, IPointerWrapperArgAlt*  tag) { *((IPointerWrapperArg**) wrapper) = value; return wrapper; }
}
