/*
 * Helpers for Module1 that work at the raw-pointer level on native objects. They turn element
 * counts into checked byte sizes and allocate and free native arrays. They tear objects down and
 * free them when a flag bit says so, read or overwrite the pointer kept in the first 8 bytes of
 * holder and iterator structures, and dispatch a variant move over its alternatives. The
 * allocators check the count against an overflow limit before multiplying, and each Delete* helper
 * runs the object's teardown before it may release the block. Most other members hand their
 * argument straight back or reinterpret it as another pointer type, so callers can mix these types
 * freely.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe std.vv* ForwardVvPointer(std.vv* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The limit is ulong.MaxValue divided by 80 and rounded down, the largest count whose product
    /// with 80 still fits in 64 bits; larger counts call lyq before the multiply. For example, a
    /// count of 3 returns 240.
    /// </summary>
    internal static ulong ByteSizeFor80(ulong _Count)
    {
        if (_Count > 230584300921369395uL)
            lyq();
        return _Count * 80;
    }

    /// <summary>
    /// The limit is ulong.MaxValue / 64 rounded down, so the largest accepted count yields 2^64 -
    /// 64 bytes; a count of 10 returns 640, and anything above the limit calls lyq first.
    /// </summary>
    internal static ulong ByteSizeFor64(ulong _Count)
    {
        if (_Count > 288230376151711743uL)
            lyq();
        return _Count * 64;
    }

    /// <summary>
    /// Swaps the two pointer values held in the slots, not the objects they point at; passing the
    /// same slot twice leaves it unchanged.
    /// </summary>
    internal static unsafe void SwapAcfPointers(std.acf** _Left, std.acf** _Right)
    {
        std.acf* _Tmp = *_Left;
        *_Left = *_Right;
        *_Right = _Tmp;
    }

    internal static unsafe std.nd* ForwardNdPointer(std.nd* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Treats the first 8 bytes of the holder as a stored Transformation pointer and returns it
    /// without checking for null; the other Load* helpers below read their holders the same way.
    /// </summary>
    internal static unsafe Layout.Transformation* LoadTransformation(std.avr* _Holder)
    {
        return *(Layout.Transformation**)_Holder;
    }

    /// <summary>
    /// Allocates room for _Count elements of 88 bytes each and returns it uninitialised; the byte
    /// size is computed here the same way ByteSizeFor88 does it.
    /// </summary>
    internal static unsafe std.acf* AllocateAcfArray(std.vv* _Alloc, ulong _Count)
    {
        // ulong.MaxValue / 88 rounded down; counts above it call lyq before the multiply could
        // wrap.
        if (_Count > 209622091746699450uL)
            lyq();
        ulong bytes = _Count * 88;
        void* ptr;
        // Large blocks go to mwv and smaller non-empty ones to @new, while zero bytes gives null
        // with no call. For example, 46 elements is 4048 bytes and uses @new, 47 elements is 4136
        // bytes and uses mwv, and a count of 0 returns null.
        if (bytes >= 4096)
            ptr = mwv(bytes);
        else if (bytes != 0)
        {
            ptr = @new(bytes);
        }
        else
            ptr = null;
        return (std.acf*)ptr;
    }

    /// <summary>
    /// Same pointer-slot swap as SwapAcfPointers; the objects themselves do not move.
    /// </summary>
    internal static unsafe void SwapAcfHandles(std.acf** _Left, std.acf** _Right)
    {
        std.acf* _Tmp = *_Left;
        *_Left = *_Right;
        *_Right = _Tmp;
    }

    internal static unsafe std._Generic_error_category* ForwardGenericErrorCategory(std._Generic_error_category* _Val)
    {
        return _Val;
    }

    internal static unsafe std._System_error_category* ForwardSystemErrorCategory(std._System_error_category* _Val)
    {
        return _Val;
    }

    internal static unsafe std.avh* ForwardAvhPointer(std.avh* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.avf* ForwardAvfPointer(std.avf* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.avy* ForwardAvyPointer(std.avy* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Layout.EditInfo** ForwardEditInfoHandle(Layout.EditInfo** _Arg)
    {
        return _Arg;
    }

    internal static unsafe Layout.EditInfo* DereferenceEditInfo(Layout.EditInfo** _It)
    {
        return *_It;
    }

    internal static unsafe std.awa* ForwardAwaPointer(std.awa* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ByteVector** ForwardByteVectorHandle(std.ByteVector** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ByteVector* DereferenceByteVector(std.ByteVector** _It)
    {
        return *_It;
    }

    internal static unsafe std.awc* ForwardAwcPointer(std.awc* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Layout.ExtLayerInfo** ForwardExtLayerHandle(Layout.ExtLayerInfo** _Arg)
    {
        return _Arg;
    }

    internal static unsafe Layout.ExtLayerInfo* DereferenceExtLayerInfo(Layout.ExtLayerInfo** _It)
    {
        return *_It;
    }

    internal static unsafe std.vv* ForwardVvAddress(std.vv* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void FreeAcfBlock(std.vv* _Al, std.acf* _Ptr)
    {
        @delete(_Ptr, 88);
    }

    internal static unsafe Layout.ParameterDefinition* ForwardParameterDefinition(Layout.ParameterDefinition* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Runs nwv on the object in place and leaves its storage allocated, unlike
    /// DeleteParameterDefinition with bit 0 set.
    /// </summary>
    internal static unsafe void DestroyParameterDefinition(std.awe* _Alloc, Layout.ParameterDefinition* _Ptr)
    {
        nwv(_Ptr);
    }

    internal static unsafe Layout.EditInfo* ForwardEditInfo(Layout.EditInfo* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Tears the EditInfo down with rvr but does not free its 80-byte block; DeleteEditInfo is the
    /// variant that can also free it.
    /// </summary>
    internal static unsafe void DestroyEditInfo(std.avy* _Alloc, Layout.EditInfo* _Ptr)
    {
        rvr(_Ptr);
    }

    internal static unsafe std.ByteVector* ForwardByteVector(std.ByteVector* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void DestroyByteVector(std.awa* _Alloc, std.ByteVector* _Ptr)
    {
        // Only destructs the ByteVector in place; memory is kept, whereas DeleteByteVector with
        // bit 0 set also releases 24 bytes.
        DestructByteVector(_Ptr);
    }

    internal static unsafe Layout.ExtLayerInfo* ForwardExtLayerInfo(Layout.ExtLayerInfo* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe Layout.EffectMaskInfo* ForwardEffectMaskInfo(Layout.EffectMaskInfo* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void DestroyEffectMaskInfo(std.ye* _Alloc, Layout.EffectMaskInfo* _Ptr)
    {
        rvw(_Ptr);
    }

    /// <summary>
    /// Copies the pointer value from _Val into _Obj; both slots then refer to the same acf, so only
    /// one owner should free it.
    /// </summary>
    internal static unsafe void AssignAcfHandle(std.acf** _Obj, std.acf** _Val)
    {
        *_Obj = *_Val;
    }

    internal static unsafe std.rd* ForwardRdPointer(std.rd* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same reinterpretation as ReinterpretAeuAsLong: the aeu address is viewed as a long so its
    /// first 8 bytes can be read or written as an integer.
    /// </summary>
    internal static unsafe long* CastToLongPointer(std.aeu* _Source)
    {
        return (long*)_Source;
    }

    internal static unsafe long* ReinterpretAeuAsLong(std.aeu* _Source)
    {
        return (long*)_Source;
    }

    /// <summary>
    /// Reads the 8 bytes at _Source as a signed value, so a stored value above long.MaxValue comes
    /// back negative.
    /// </summary>
    internal static unsafe long ReadLongFromUlongPointer(ulong* _Source)
    {
        return *(long*)_Source;
    }

    /// <summary>
    /// Same overflow guard as the allocator above: ulong.MaxValue / 88 rounded down, so a count of
    /// 5 returns 440 and larger-than-limit counts call lyq first.
    /// </summary>
    internal static ulong ByteSizeFor88(ulong _Count)
    {
        if (_Count > 209622091746699450uL)
            lyq();
        return _Count * 88uL;
    }

    /// <summary>
    /// Always runs nwv first and frees the 112-byte block only when bit 0 of _Flags is set. The
    /// returned _This is the same address either way, so after a freeing call it must not be
    /// dereferenced.
    /// </summary>
    internal static unsafe void* DeleteParameterDefinition(Layout.ParameterDefinition* _This, uint _Flags)
    {
        nwv(_This);
        // Only bit 0 matters here: flags 1 or 3 release the block, while flags 0 or 2 leave it
        // allocated after teardown.
        if ((_Flags & 1u) != 0)
            @delete(_This, 112);
        return _This;
    }

    internal static unsafe void* DeleteEditInfo(Layout.EditInfo* _This, uint _Flags)
    {
        // Teardown via rvr comes before the optional 80-byte release, so the object is never torn
        // down after its memory is gone.
        rvr(_This);
        if ((_Flags & 1u) != 0)
            @delete(_This, 80);
        return _This;
    }

    internal static unsafe void* DeleteByteVector(std.ByteVector* _This, uint _Flags)
    {
        DestructByteVector(_This);
        // With bit 0 set, the 24-byte ByteVector block is released after DestructByteVector runs.
        if ((_Flags & 1u) != 0)
            @delete(_This, 24);
        return _This;
    }

    internal static unsafe void* DeleteEffectMaskInfo(Layout.EffectMaskInfo* _This, uint _Flags)
    {
        // Runs rvw first, then frees 72 bytes only if bit 0 is set; _This is returned unchanged in
        // both cases.
        rvw(_This);
        if ((_Flags & 1u) != 0)
            @delete(_This, 72);
        return _This;
    }

    internal static unsafe std.vu* CastToVuPointer(std.lp* _Al)
    {
        return (std.vu*)_Al;
    }

    internal static unsafe std.acf** ForwardAcfHandle(std.acf** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Writes the new pointer into _Val and returns what was there before, so the caller gets back
    /// the previous owner's pointer and must handle it.
    /// </summary>
    internal static unsafe std.acf* ExchangeAcfHandle(std.acf** _Val, std.acf** _New_val)
    {
        std.acf* _Old_val = *_Val;
        *_Val = *_New_val;
        return _Old_val;
    }

    internal static unsafe void ResetAcfHandle(std.acf** _Obj)
    {
    }

    internal static unsafe std.acf** ForwardAcfHandleSlot(std.acf** _Val)
    {
        return _Val;
    }

    internal static unsafe void* AcfHandleAsVoid(std.acf** _It)
    {
        return _It;
    }

    internal static unsafe std.acf** ForwardAcfHandleArg(std.acf** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.vu* ForwardVuPointer(std.vu* _Val)
    {
        return _Val;
    }

    internal static unsafe Layout.EditInfo* ForwardEditInfoArg(Layout.EditInfo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void RelocateEditInfo(std.avy* _Alloc, Layout.EditInfo* _Ptr, Layout.EditInfo* _Source)
    {
        rvs(_Ptr, _Source);
    }

    internal static unsafe std.ByteVector* ForwardByteVectorArg(std.ByteVector* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void RelocateByteVector(std.awa* _Alloc, std.ByteVector* _Ptr, std.ByteVector* _Source)
    {
        mfv(_Ptr, _Source);
    }

    internal static unsafe Layout.ExtLayerInfo* ForwardExtLayerArg(Layout.ExtLayerInfo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void RelocateExtLayerInfo(std.awc* _Alloc, Layout.ExtLayerInfo* _Ptr, Layout.ExtLayerInfo* _Source)
    {
        nwy(_Ptr, _Source);
    }

    /// <summary>
    /// Reads the first 8 bytes of _Al as a long and passes it, together with _Al reinterpreted as a
    /// vv pointer, to ogv, which produces the returned acf.
    /// </summary>
    internal static unsafe std.acf* CreateAcfFromLp(std.lp* _Al, std.ahl* _Val, std.lp._Copy_tag _CopyTag, std.fn _Tag)
    {
        long _Off1 = *(long*)_Al;
        return ogv((std.vv*)_Al, _Off1, _Val);
    }

    internal static unsafe std.ahl* ForwardAhlPointer(std.ahl* _Val)
    {
        return _Val;
    }

    internal static unsafe void NoOpVuRelease(std.vu* _Alloc, std.acf* _Ptr)
    {
    }

    internal static unsafe void* EditInfoAsVoid(Layout.EditInfo* _It)
    {
        return _It;
    }

    internal static unsafe void* ByteVectorAsVoid(std.ByteVector* _It)
    {
        return _It;
    }

    internal static unsafe void* ExtLayerInfoAsVoid(Layout.ExtLayerInfo* _It)
    {
        return _It;
    }

    /// <summary>
    /// Same path as CreateAcfFromLp: the first 8 bytes of _Al become the offset argument to ogv.
    /// </summary>
    internal static unsafe std.acf* ConstructAcfFromLp(std.lp* _Al, std.ahl* _Val)
    {
        long _Off1 = *(long*)_Al;
        return ogv((std.vv*)_Al, _Off1, _Val);
    }

    internal static unsafe std.ahl* ForwardAhlArg(std.ahl* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void RelocateAhl(std.vv* _Alloc, std.ahl* _Ptr, std.ahl* _Source)
    {
        // Delegates the move of one ahl from _Source into _Ptr to ohe; the allocator argument
        // plays no part.
        ohe(_Ptr, _Source);
    }

    internal static unsafe void CopyAcfHandle(std.acf** _Obj, std.acf** _Val)
    {
        *_Obj = *_Val;
    }

    /// <summary>
    /// Like ExchangeAcfHandle, but the incoming value is read as an untyped pointer and cast to acf
    /// before being stored.
    /// </summary>
    internal static unsafe std.acf* ExchangeAcfWithVoid(std.acf** _Val, void** _New_val)
    {
        std.acf* _Old_val = *_Val;
        *_Val = (std.acf*)*_New_val;
        return _Old_val;
    }

    internal static unsafe void* AhlAsVoid(std.ahl* _It)
    {
        return _It;
    }

    internal static unsafe std.acf** ForwardAcfHandleRef(std.acf** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void* @new(ulong _Size, void* _Where, ap.__clr_placement_new_t _Tag)
    {
        return _Where;
    }

    internal static unsafe void @delete(void* _Ptr, void* _Where, ap.__clr_placement_new_t _Tag)
    {
    }

    /// <summary>
    /// Calls ryy, then frees 112 bytes only when bit 0 of _Flags is set; _This comes back either
    /// way.
    /// </summary>
    internal static unsafe void* DeletePreviewComposer(Layout.PreviewComposer* _This, uint _Flags)
    {
        ryy(_This);
        if ((_Flags & 1u) != 0)
            @delete(_This, 112);
        return _This;
    }

    internal static unsafe void* @new(ulong _Size, void* _Where, ba.__clr_placement_new_t _Tag)
    {
        return _Where;
    }

    internal static unsafe void @delete(void* _Ptr, void* _Where, ba.__clr_placement_new_t _Tag)
    {
    }

    internal static unsafe void* @new(ulong _Size, void* _Where, v.__clr_placement_new_t _Tag)
    {
        return _Where;
    }

    internal static unsafe void @delete(void* _Ptr, void* _Where, v.__clr_placement_new_t _Tag)
    {
    }

    internal static unsafe void* @new(ulong _Size, void* _Where, r.__clr_placement_new_t _Tag)
    {
        return _Where;
    }

    internal static unsafe void @delete(void* _Ptr, void* _Where, r.__clr_placement_new_t _Tag)
    {
    }

    internal static unsafe void* @new(ulong _Size, void* _Where, am.__clr_placement_new_t _Tag)
    {
        return _Where;
    }

    internal static unsafe void @delete(void* _Ptr, void* _Where, am.__clr_placement_new_t _Tag)
    {
    }

    /// <summary>
    /// Reads the AdjustmentLayer pointer stored at the start of the holder; a null result means the
    /// holder is empty.
    /// </summary>
    internal static unsafe Layout.AdjustmentLayer* LoadAdjustmentLayer(std.AdjustmentLayerPtrBase* _Holder)
    {
        return *(Layout.AdjustmentLayer**)_Holder;
    }

    internal static int ReturnMinusOne()
    {
        return -1;
    }

    /// <summary>
    /// Compares the ints the pointers refer to, not the addresses, so two distinct slots both
    /// holding 7 compare equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IntPointersEqual(int* _Left, int* _Right)
    {
        return *_Left == *_Right;
    }

    /// <summary>
    /// Tests only the first 8 bytes of the shared pointer for zero; _Null is not read, so the
    /// answer depends on the stored pointer alone.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNullMaskImageSharedPtr(std.MaskImageSharedPtr* _Left, void* _Null)
    {
        return *(long*)_Left == 0L;
    }

    internal static unsafe Layout.MaskImage* LoadMaskImage(std.MaskImageSharedPtr* _Holder)
    {
        return *(Layout.MaskImage**)_Holder;
    }

    internal static unsafe std.bhm* ForwardBhmPointer(std.bhm* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.EffectSharedPtr* ForwardEffectSharedPtr(std.EffectSharedPtr* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.MaskImageSharedPtr* ForwardMaskImageSharedPtr(std.MaskImageSharedPtr* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.azl* ForwardAzlPointer(std.azl* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Layout.MaskImage* LoadMaskImageFromPtrBase(std.MaskImagePtrBase* _Holder)
    {
        return *(Layout.MaskImage**)_Holder;
    }

    internal static unsafe Layout.AdjustmentLayer* ForwardAdjustmentLayer(Layout.AdjustmentLayer* _Val)
    {
        return _Val;
    }

    internal static unsafe int* ForwardIntPointer(int* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void* AdjustmentLayerAsVoid(Layout.AdjustmentLayer* _It)
    {
        return _It;
    }

    internal static unsafe void* PlacementNew(ulong _Size, void* _Where, ag.__clr_placement_new_t _Tag)
    {
        return _Where;
    }

    internal static unsafe void @delete(void* _Ptr, void* _Where, ag.__clr_placement_new_t _Tag)
    {
    }

    /// <summary>
    /// Stores rhs_storage in the first pointer slot of _This and returns _This, so the visitor
    /// records where the source value lives.
    /// </summary>
    internal static unsafe boost.detail.variant.move_storage* StoreMoveStorage(boost.detail.variant.move_storage* _This, void* rhs_storage)
    {
        *(void**)_This = rhs_storage;
        return _This;
    }

    internal static unsafe Layout.ImageLayer* LoadImageLayer(std.ImageLayerPtrBase* _Holder)
    {
        return *(Layout.ImageLayer**)_Holder;
    }

    internal static unsafe Layout.Image* LoadImage(std.ImagePtrBase* _Holder)
    {
        return *(Layout.Image**)_Holder;
    }

    internal static unsafe Layout.Image* LoadImageFromSharedPtr(std.ImageSharedPtr* _Holder)
    {
        return *(Layout.Image**)_Holder;
    }

    /// <summary>
    /// Delegates the assignment of rhs into the variant to opy and returns _This so calls can be
    /// chained.
    /// </summary>
    internal static unsafe boost.gv* AssignAffineTransform(boost.gv* _This, Layout.AffineTransform* rhs)
    {
        opy(_This, rhs);
        return _This;
    }

    internal static unsafe std.blm* ForwardBlmPointer(std.blm* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ImageSharedPtr* ForwardImageSharedPtr(std.ImageSharedPtr* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Layout.ImageLayer* ForwardImageLayer(Layout.ImageLayer* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Keeps the address of rhs, not a copy, so rhs must outlive any use of _This.
    /// </summary>
    internal static unsafe boost.detail.variant.blw* StoreAffineTransform(boost.detail.variant.blw* _This, Layout.AffineTransform* rhs)
    {
        *(Layout.AffineTransform**)_This = rhs;
        return _This;
    }

    internal static unsafe boost.gv* ForwardGvPointer(boost.gv* t)
    {
        return t;
    }

    /// <summary>
    /// Saves the visitor's address in _This; the visitor must outlive this wrapper.
    /// </summary>
    internal static unsafe boost.detail.variant.blz* StoreVisitor(boost.detail.variant.blz* _This, boost.detail.variant.blw* visitor)
    {
        *(boost.detail.variant.blw**)_This = visitor;
        return _This;
    }

    internal static unsafe void* ImageLayerAsVoid(Layout.ImageLayer* _It)
    {
        return _It;
    }

    /// <summary>
    /// Dispatches on logical_which: alternative 0 is handled by orl on the storage viewed as an
    /// AffineTransform, and every other value ends in a run of ngv calls.
    /// </summary>
    internal static unsafe void DispatchMoveAssign(int internal_which, int logical_which, boost.gv.move_assigner* visitor, void* storage)
    {
        int remaining;
        switch (logical_which)
        {
            // Alternative 0 goes to orl with flag 1 and returns at once, so no ngv call follows.
            case 0:
                orl(visitor, (Layout.AffineTransform*)storage, 1);
                return;
            case 1:
                // Alternative 1 makes 20 ngv calls, the top of the countdown used for 2 through
                // 19.
                remaining = 20;
                break;
            default:
                // For 2 through 19 the count is 21 minus the index, so 2 gives 19 calls, 5 gives
                // 16 and 19 gives 2. Negative values and values of 20 or more give a single call.
                remaining = logical_which >= 2 && logical_which <= 19 ? 21 - logical_which : 1;
                break;
        }
        // Each call counted above is made in turn; orl is never reached on this path.
        for (int i = 0; i < remaining; i++)
            ngv();
    }

    internal static unsafe std.ImageSharedPtr* ForwardImageSharedPtrArg(std.ImageSharedPtr* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Follows exactly the same case table as DispatchMoveAssign: 0 goes to orl, 1 gives 20 ngv
    /// calls, 2 through 19 give 21 minus the index, and anything else gives one call.
    /// </summary>
    internal static unsafe void DispatchMoveAssignFull(int internal_which, int logical_which, boost.gv.move_assigner* visitor, void* storage, boost.mpl.gw _Step, boost.gv.has_fallback_type_ no_backup_flag, boost.mpl.agu* _First, boost.detail.variant.agv* _Last)
    {
        int remaining;
        switch (logical_which)
        {
            case 0:
                orl(visitor, (Layout.AffineTransform*)storage, 1);
                return;
            case 1:
                remaining = 20;
                break;
            default:
                remaining = logical_which >= 2 && logical_which <= 19 ? 21 - logical_which : 1;
                break;
        }
        for (int i = 0; i < remaining; i++)
            ngv();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ReturnFalse()
    {
        return false;
    }

    /// <summary>
    /// Makes exactly one ngv call whatever the index or storage.
    /// </summary>
    internal static unsafe void DispatchNoOpUnrolled(int _Which, boost.detail.variant.move_storage* _Visitor, void* _Storage, boost.detail.variant.apply_visitor_unrolled* _Unrolled, boost.gv.has_fallback_type_ _NoBackup, int _Index)
    {
        ngv();
    }

    internal static unsafe void DispatchNoOpFull(int _InternalWhich, int _LogicalWhich, boost.detail.variant.move_storage* _Visitor, void* _Storage, boost.mpl.ha _Step, boost.gv.has_fallback_type_ _NoBackup, boost.mpl.aqc* _First, boost.detail.variant.ahp* _Last)
    {
        ngv();
    }

    internal static unsafe void DispatchNoOpMove(int _Which, boost.gv.move_assigner* _Visitor, void* _Storage, boost.detail.variant.apply_visitor_unrolled* _Unrolled, boost.gv.has_fallback_type_ _NoBackup, int _Index)
    {
        ngv();
    }

    internal static unsafe void DispatchNoOpMoveFull(int _InternalWhich, int _LogicalWhich, boost.gv.move_assigner* _Visitor, void* _Storage, boost.mpl.ha _Step, boost.gv.has_fallback_type_ _NoBackup, boost.mpl.aqc* _First, boost.detail.variant.ahp* _Last)
    {
        ngv();
    }

    /// <summary>
    /// Always yields false after calling ReturnFalse; the visitor and storage are never touched.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DispatchCheckUnrolled(int _Which, boost.detail.variant.blz* _Visitor, void* _Storage, boost.detail.variant.apply_visitor_unrolled* _Unrolled, boost.gv.has_fallback_type_ _NoBackup, int _Index)
    {
        ReturnFalse();
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DispatchCheckFull(int _InternalWhich, int _LogicalWhich, boost.detail.variant.blz* _Visitor, void* _Storage, boost.mpl.ha _Step, boost.gv.has_fallback_type_ _NoBackup, boost.mpl.aqc* _First, boost.detail.variant.ahp* _Last)
    {
        ReturnFalse();
        return false;
    }

    internal static unsafe void* @new(ulong _Size, void* _Where, k.__clr_placement_new_t _Tag)
    {
        return _Where;
    }

    internal static unsafe void @delete(void* _Ptr, void* _Where, k.__clr_placement_new_t _Tag)
    {
    }

    /// <summary>
    /// Passes the path, reinterpreted as an iz, to mfz and returns the same path pointer for
    /// chaining.
    /// </summary>
    internal static unsafe std.filesystem.path* NormalizePath(std.filesystem.path* _Path)
    {
        mfz((std.iz*)_Path);
        return _Path;
    }

    internal static unsafe int ReturnZero(std.boj* _This)
    {
        return 0;
    }

    /// <summary>
    /// A fixed value of 6, returned without reading _This.
    /// </summary>
    internal static unsafe int ReturnSix(std.boj* _This)
    {
        return 6;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReturnFalseBoj(std.boj* _This)
    {
        return false;
    }

    internal static unsafe int ConvertMultibyteChars(std.boj* _This, _Mbstatet* _State, sbyte* _First1, sbyte* _Last1, ulong _Count)
    {
        // Passes every argument straight through to ouc and returns its result.
        return ouc(_This, _State, _First1, _Last1, _Count);
    }

    /// <summary>
    /// Sets *_Mid2 to _First2, so the reported midpoint is the start of the range and no characters
    /// count as consumed, then returns the fixed code 3.
    /// </summary>
    internal static unsafe int ComputeMidPosition(std.boj* _This, _Mbstatet* _State, sbyte* _First2, sbyte* _Last2, sbyte** _Mid2)
    {
        *_Mid2 = _First2;
        return 3;
    }

    /// <summary>
    /// Hands the stored buffer to the caller and nulls the slot, so ownership moves out. A later
    /// FreeCharBuffer on the same holder then passes null to ruw instead of the old buffer.
    /// </summary>
    internal static unsafe sbyte* ReleaseCharBufferPointer(msclr.interop.details.char_buffer* _Holder)
    {
        sbyte* buffer = *(sbyte**)_Holder;
        *(sbyte**)_Holder = null;
        return buffer;
    }

    internal static unsafe sbyte* ReadCharBufferPointer(msclr.interop.details.char_buffer* _Holder)
    {
        return *(sbyte**)_Holder;
    }

    internal static unsafe void FreeCharBuffer(msclr.interop.details.char_buffer* _Holder)
    {
        // Passes the stored buffer pointer to ruw but leaves the slot unchanged, so the holder
        // still points at it afterwards.
        ruw(*(sbyte**)_Holder);
    }

    /// <summary>
    /// Stores rvf's result in the first slot of _This and overwrites any pointer already held there
    /// without releasing it.
    /// </summary>
    internal static unsafe msclr.interop.details.char_buffer* AllocateCharBuffer(msclr.interop.details.char_buffer* _This, ulong _size)
    {
        *(sbyte**)_This = rvf(_size);
        return _This;
    }

    internal static unsafe void NoOpSbyteRange(sbyte** _First, sbyte** _Last)
    {
    }

    /// <summary>
    /// Compares the pointed-to values and returns the pointer to the smaller one; on a tie the left
    /// wins. For example, 7 and 3 return _Right, and 5 and 5 return _Left.
    /// </summary>
    internal static unsafe long* MinPointer(long* _Left, long* _Right)
    {
        return *_Right >= *_Left ? _Left : _Right;
    }

    internal static unsafe std.iz* ForwardIzPointer(std.iz* _Val)
    {
        return _Val;
    }

    internal static unsafe std.iy* ForwardIyPointer(std.iy* _Val)
    {
        return _Val;
    }

    internal static unsafe void NoOpRcPair(std.rc* _Left, std.rc* _Right)
    {
    }

    internal static unsafe void NoOpRdPair(std.rd* _Left, std.rd* _Right)
    {
    }

    /// <summary>
    /// Swaps which Image each slot refers to; the Image objects themselves stay where they are.
    /// </summary>
    internal static unsafe void SwapImageHandles(Layout.Image** _Left, Layout.Image** _Right)
    {
        Layout.Image* _Tmp = *_Left;
        *_Left = *_Right;
        *_Right = _Tmp;
    }

    internal static unsafe Layout.Image** ForwardImageHandle(Layout.Image** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void* @new(ulong _Size, void* _Where, ax.__clr_placement_new_t _Tag)
    {
        return _Where;
    }

    internal static unsafe void @delete(void* _Ptr, void* _Where, ax.__clr_placement_new_t _Tag)
    {
    }

    internal static unsafe void ResetBqpContainer(std.bqp* _This)
    {
        // Views the same container both as a bqu and as a bqv and hands both views to oxu;
        // ResetBqmContainer does the same for a bqm.
        oxu((std.bqu*)_This, (std.bqv*)_This);
    }

    /// <summary>
    /// Adds 136 to the address stored in the iterator, so it steps over one 136-byte element.
    /// Starting at 1000, one call leaves 1136 and LoadParameter then reads that address as a
    /// Parameter.
    /// </summary>
    internal static unsafe std.bqq* AdvanceBqqPointer(std.bqq* _This)
    {
        *(long*)_This += 136L;
        return _This;
    }

    internal static unsafe Layout.Parameter* LoadParameter(std.bqq* _Holder)
    {
        return *(Layout.Parameter**)_Holder;
    }

    /// <summary>
    /// Two bqr iterators differ exactly when their stored addresses differ; EqualBqr is the inverse
    /// test.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NotEqualBqr(std.bqr* _This, std.bqr* _Right)
    {
        return *(long*)_This != *(long*)_Right;
    }

    internal static unsafe void ResetBqmContainer(std.bqm* _This)
    {
        oxu((std.bqu*)_This, (std.bqv*)_This);
    }

    internal static unsafe Layout.Effect* LoadEffect(std.EffectPtrBase* _Holder)
    {
        return *(Layout.Effect**)_Holder;
    }

    /// <summary>
    /// Copies the 8-byte stored address from the nb into _Dest and returns _Dest.
    /// </summary>
    internal static unsafe std.bqq* CopyBqqFromNb(std.nb* _This, std.bqq* _Dest)
    {
        *(long*)_Dest = *(long*)_This;
        return _Dest;
    }

    /// <summary>
    /// Reads the base address from the first 8 bytes and adds _Pos times 12, the Point3 stride. For
    /// example, position 3 from base 1000 yields 1036; _Pos is not range-checked.
    /// </summary>
    internal static unsafe Layout.Point3* ElementAtNl(std.nl* _This, ulong _Pos)
    {
        return (Layout.Point3*)(*(long*)_This + (long)_Pos * 12L);
    }

    internal static unsafe void ReleaseNl(std.nl* _This)
    {
        miu(_This);
    }

    internal static unsafe byte* LoadBytePointer(std.ByteVector* _This)
    {
        return *(byte**)_This;
    }

    internal static unsafe std.pc* ForwardPcPointer(std.pc* _This)
    {
        return _This;
    }

    /// <summary>
    /// Stores the Parameter's address as the iterator position; _Pvector is not recorded.
    /// </summary>
    internal static unsafe std.bqq* StoreParameterInBqq(std.bqq* _This, Layout.Parameter* _Parg, std._Container_base0* _Pvector)
    {
        *(Layout.Parameter**)_This = _Parg;
        return _This;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualBqr(std.bqr* _This, std.bqr* _Right)
    {
        return *(long*)_This == *(long*)_Right;
    }

    /// <summary>
    /// Advances by one 136-byte element, matching AdvanceBqqPointer, so both iterator kinds walk
    /// the same stride.
    /// </summary>
    internal static unsafe std.bqr* AdvanceBqrPointer(std.bqr* _This)
    {
        *(long*)_This += 136L;
        return _This;
    }

    internal static unsafe std.bqr* StoreParameterInBqr(std.bqr* _This, Layout.Parameter* _Parg, std._Container_base0* _Pvector)
    {
        *(Layout.Parameter**)_This = _Parg;
        return _This;
    }

    internal static unsafe std.bqu* CastToBquPointer(std.bqm* _Container)
    {
        return (std.bqu*)_Container;
    }

    internal static unsafe std.bqv* CastToBqvPointer(std.bqm* _Container)
    {
        return (std.bqv*)_Container;
    }

    internal static unsafe std.bqv* ReinterpretBqmAsBqv(std.bqm* _Container)
    {
        return (std.bqv*)_Container;
    }

    /// <summary>
    /// Returns _This unchanged; the allocator argument is not used.
    /// </summary>
    internal static unsafe std.bqv* ForwardBqvWithAllocator(std.bqv* _This, std.bqv* _Al)
    {
        return _This;
    }

    internal static unsafe void NoOpBqrCopy(std.bqr* _This, std.bqr* _Right)
    {
    }

    internal static unsafe std.bqv* CastToBqvFromBqx(std.bqx* _Container)
    {
        return (std.bqv*)_Container;
    }

    internal static unsafe std.bqv* ReinterpretBqxAsBqv(std.bqx* _Container)
    {
        return (std.bqv*)_Container;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNullColorProfileSharedPtr(std.ColorProfileSharedPtr* _Left, void* _Null)
    {
        // True when the first 8 bytes of the shared pointer are zero; _Null is not read.
        return *(long*)_Left == 0L;
    }

    internal static unsafe Layout.ColorProfile* LoadColorProfile(std.ColorProfileSharedPtr* _Holder)
    {
        return *(Layout.ColorProfile**)_Holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasNonNullFl(std.fl* _Left, void* _Null)
    {
        // Inverse of the null checks above: true when the first 8 bytes hold any non-zero address.
        return *(long*)_Left != 0L;
    }

    internal static unsafe Layout.ImageData* LoadImageData(std.fl* _Holder)
    {
        return *(Layout.ImageData**)_Holder;
    }

    internal static unsafe Layout.ImageLayer* LoadImageLayerFromBlm(std.blm* _Holder)
    {
        return *(Layout.ImageLayer**)_Holder;
    }

    internal static unsafe Layout.EffectParametersContext* LoadEffectParametersContext(std.bqs* _Holder)
    {
        return *(Layout.EffectParametersContext**)_Holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNullEffectSharedPtr(std.EffectSharedPtr* _Left, void* _Null)
    {
        return *(long*)_Left == 0L;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareIyWithSbyte(std.iy* _Left, sbyte* _Right)
    {
        // Delegates the comparison to ozf and returns its result unchanged.
        return ozf(_Left, _Right);
    }

    internal static unsafe Layout.ImageMetadata* LoadImageMetadata(std.kh* _Holder)
    {
        return *(Layout.ImageMetadata**)_Holder;
    }

    internal static unsafe Layout.ImageMetadata* LoadImageMetadataFromKh(std.kh* _Holder)
    {
        return *(Layout.ImageMetadata**)_Holder;
    }

    internal static unsafe std.ll* ForwardLlPointer(std.ll* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.lv* ForwardLvPointer(std.lv* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.adn* ForwardAdnPointer(std.adn* _Val)
    {
        return _Val;
    }

    internal static unsafe std.wl* ForwardWlPointer(std.wl* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the untyped new value as a Parameter pointer and returns the previous one, which the
    /// caller then owns.
    /// </summary>
    internal static unsafe Layout.Parameter* ExchangeParameterHandle(Layout.Parameter** _Val, void** _New_val)
    {
        Layout.Parameter* _Old_val = *_Val;
        *_Val = (Layout.Parameter*)*_New_val;
        return _Old_val;
    }

    internal static unsafe byte* ForwardBytePointer(byte* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.bqu* ForwardBquPointer(std.bqu* _Val)
    {
        return _Val;
    }

    internal static unsafe Layout.EffectParametersContext* LoadEffectParametersContextFromBqt(std.bqt* _Holder)
    {
        return *(Layout.EffectParametersContext**)_Holder;
    }

    internal static unsafe std.vw* ForwardVwWithBqm(std.bqm* _This, std.vw* _Result)
    {
        return _Result;
    }

    internal static unsafe Layout.ImageMetadata* LoadImageMetadataFromUt(std.ut* _Holder)
    {
        return *(Layout.ImageMetadata**)_Holder;
    }

    internal static unsafe void NoOpByteVectorCopy(std.ByteVector* _This, byte* _First, byte* _Last)
    {
    }

    internal static unsafe byte* FillBytesFromPah(std.ByteVector* _This, byte* _Dest, ulong _Count, std._Value_init_tag _Tag)
    {
        // Hands the destination, count and the vector viewed as a pc to pah and returns pah's
        // result.
        return pah(_Dest, _Count, (std.pc*)_This);
    }

    internal static unsafe std.vw* CastToVwPointer(std.bqm* _Container)
    {
        return (std.vw*)_Container;
    }

    internal static unsafe ulong MaxByteVectorSize(std.ByteVector* _This)
    {
        // Reports 2^63 - 1 as the largest size, half of what MaxPcSize reports (ulong.MaxValue).
        return long.MaxValue;
    }

    internal static unsafe std.vw* CastToVwFromBri(std.bri* _Container)
    {
        return (std.vw*)_Container;
    }

    internal static unsafe ulong MaxPcSize(std.pc* _This)
    {
        return ulong.MaxValue;
    }

    internal static unsafe Layout.ImageMetadata* ForwardImageMetadata(Layout.ImageMetadata* _Val)
    {
        return _Val;
    }

    internal static unsafe Layout.EffectParametersContext* ForwardEffectParametersContext(Layout.EffectParametersContext* _Val)
    {
        return _Val;
    }

    internal static unsafe std.bqv* ForwardBqvPointer(std.bqv* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void FreeBrjBlock(std.bqv* _Al, std.brj* _Ptr)
    {
        // Releases the block with a fixed size of 128, the per-element size AllocateBrjArray uses.
        @delete(_Ptr, 128);
    }

    internal static unsafe Layout.Parameter** ForwardParameterHandle(Layout.Parameter** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ResetEffectParametersContext(Layout.EffectParametersContext* _Obj)
    {
        // Passes 0 as the flag to paj; in the Delete* pattern in this class, bit 0 clear means
        // teardown without freeing.
        paj(_Obj, 0U);
    }

    internal static unsafe void ResetImageMetadata(Layout.ImageMetadata* _Obj)
    {
        rzg(_Obj);
    }

    internal static unsafe std.bqs* ForwardBqsPointer(std.bqs* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void* DeleteImageMetadata(Layout.ImageMetadata* _This, uint _Flags)
    {
        // Runs rzg before the optional release of the 608-byte block; bit 0 of _Flags alone
        // decides whether that release happens.
        rzg(_This);
        if ((_Flags & 1u) != 0)
            @delete(_This, 608);
        return _This;
    }

    internal static unsafe std.bqu* ReinterpretBqmAsBqu(std.bqm* _Container)
    {
        return (std.bqu*)_Container;
    }

    /// <summary>
    /// Allocates _Count uninitialised 128-byte elements; the limit is ulong.MaxValue / 128 rounded
    /// down (2^57 - 1), and counts above it call lyq first.
    /// </summary>
    internal static unsafe std.brj* AllocateBrjArray(std.bqv* _This, ulong _Count)
    {
        if (_Count > 144115188075855871uL)
            lyq();
        ulong bytes = _Count * 128;
        void* ptr;
        // 31 elements is 3968 bytes and uses @new, 32 elements is exactly 4096 bytes and goes to
        // mwv, and a count of 0 returns null without any call.
        if (bytes >= 4096)
            ptr = mwv(bytes);
        else if (bytes != 0)
        {
            ptr = @new(bytes);
        }
        else
            ptr = null;
        return (std.brj*)ptr;
    }

    internal static unsafe void CopyBytesRange(std.ByteVector* _This, byte* _First, byte* _Last, byte* _Dest)
    {
        // Hands the half-open range from _First to _Last and the destination to pbi, with the
        // vector viewed as a pc.
        pbi(_First, _Last, _Dest, (std.pc*)_This);
    }

    internal static unsafe void CopyBytesRangeWithTag(std.ByteVector* _This, byte* _First, byte* _Last, byte* _Dest, std.gq _Tag)
    {
        pbi(_First, _Last, _Dest, (std.pc*)_This);
    }

    /// <summary>
    /// Installs the new brj pointer and returns the old one; nothing is freed here.
    /// </summary>
    internal static unsafe std.brj* ExchangeBrjHandle(std.brj** _Val, std.brj** _New_val)
    {
        std.brj* _Old_val = *_Val;
        *_Val = *_New_val;
        return _Old_val;
    }

    internal static unsafe void ResetBrjHandle(std.brj** _Obj)
    {
    }

    internal static unsafe void AssignBrjHandle(std.brj** _Obj, std.brj** _Val)
    {
        *_Obj = *_Val;
    }

    internal static unsafe std.bqu* ForwardBquArg(std.bqu* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Same overflow guard as AllocateBrjArray: a count of 4 returns 512, and a count above 2^57 -
    /// 1 calls lyq first.
    /// </summary>
    internal static ulong ByteSizeFor128(ulong _Count)
    {
        if (_Count > 144115188075855871uL)
            lyq();
        return _Count * 128UL;
    }

    internal static unsafe void* ImageMetadataAsVoid(Layout.ImageMetadata* _It)
    {
        return _It;
    }

    internal static unsafe void* EffectParametersContextAsVoid(Layout.EffectParametersContext* _It)
    {
        return _It;
    }
}
