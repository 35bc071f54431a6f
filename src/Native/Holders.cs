// Native holder and placement-tag types of the module class: opaque blocks that are only
// reached through pointers, and the tag types that select placement new and delete.

public struct _Mbstatet { }
/// <summary>
/// _iobuf and _RTL_CRITICAL_SECTION, like _Mbstatet above, declare no fields. Managed code
/// therefore cannot read or size their contents, and sizeof reports one byte for each. Any real
/// layout stays on the native side, and these types only give pointers a distinct type.
/// </summary>
public struct _iobuf { }
public struct _RTL_CRITICAL_SECTION { }

/// <summary>
/// Every holder, reference, allocator and tag struct from here on is also fieldless. Each is still
/// its own type, so a pointer to one cannot be passed where a pointer to another is expected
/// without an explicit cast.
/// </summary>
public struct FilePath { }
public struct FloatBlock { }
public struct IAllocationTag { }
public struct IAllocatorTag { }
public struct IAllocatorTagAlt { }
public struct IBaseLayerHolder { }
public struct IBaseLayerRef { }
public struct IBhkRef { }
public struct IBoolCheckLeft { }
public struct IBoolHolderLeft { }
public struct IBrushControllerHolder { }
public struct IBrushHolder { }
public struct IBrushSettingRef { }
public struct IBrushSettingRefAlt { }
public struct IBtsRef { }
public struct IBufferHolder { }
public struct IByteAllocator { }
public struct IByteSequence { }
public struct ICadHolder { }
public struct ICcuHolder { }
public struct IColorHolder { }
public struct IComparableLeft { }
public struct IDirectoryIteratorBase { }
public struct IDirectoryIteratorCore { }
public struct IDirectoryIteratorHolder { }
public struct IDirectoryIteratorRef { }
public struct IDirectoryIteratorRefAlt { }
public struct IDirectoryIteratorWrapper { }
public struct IDirectoryPair { }
public struct IElementAllocator { }
public struct IElementPointer { }
public struct IFloatAllocator { }
public struct IFloatOperand { }
public struct IHashKey { }
public struct IHistogramColorsHolder { }
public struct IHistogramDestroyer { }
public struct IHistogramDestroyerAlt { }
public struct IHistogramHolder { }
public struct IHistogramRef { }
public struct IHistogramRefAlt { }
public struct IImageHistogramHolder { }
public struct IKzRef { }
public struct ILayerHolder { }
public struct IMaskHolder { }
/// <summary>
/// IMaskHolder, IMaskHolderAlt and IMaskHolderLeft are three unrelated types even though they have
/// the same empty shape. Code written against one does not accept the others.
/// </summary>
public struct IMaskHolderAlt { }
public struct IMaskHolderLeft { }
public struct IOperandPointer { }
public struct IOperandTag { }
public struct IOwnedNullCheck { }
public struct IOwnedPointer { }
public struct IOwnedPointerPointer { }
public struct IOwnedPointerWrapper { }
public struct IParameterHolder { }
public struct IParameterRef { }
public struct IPathBase { }
public struct IPenAllocator { }
public struct IPenAllocatorAlt { }
public struct IPenVectorAlt { }
public struct IPenVectorBase { }
public struct IPenVectorTag { }
public struct IPointerNullCheck { }
public struct IPointerOperand { }
public struct IPointerRecord { }
public struct IPointerRecordAlt { }
public struct IPointerSource { }
public struct IPointerWrapper { }
public struct IPointerWrapperArg { }
public struct IPointerWrapperArgAlt { }
public struct IPointerWrapperCompare { }
public struct IPointerWrapperSource { }
public struct IUintPointer { }
public struct IValueCarrier { }
public struct IVectorAllocator { }
public struct IVectorBase { }
public struct IVectorDeleter { }
public struct IVectorFloatAlt { }
public struct IVectorRef { }
/// <summary>
/// NativeBlock64 holds no fields, so its managed size is one byte. Pointer arithmetic on a
/// NativeBlock64* advances by sizeof(NativeBlock64), one byte per step.
/// </summary>
public struct NativeBlock64 { }
/// <summary>
/// Point3 carries no coordinate fields here. default(Point3) is its only value, and copying one
/// moves no data.
/// </summary>
public struct Point3 { }
public struct VariantHolderBuj { }
public struct VariantHolderBuk { }
public struct VariantHolderBul { }

/// <summary>
/// Each PlacementTags struct contains only a nested empty __clr_placement_new_t. Nested types are
/// qualified by their outer struct, so PlacementTagsAa.__clr_placement_new_t and
/// PlacementTagsAc.__clr_placement_new_t are different types. An overload taking one will not
/// accept the other.
/// </summary>
public struct PlacementTagsAa { public struct __clr_placement_new_t { } }
public struct PlacementTagsAc { public struct __clr_placement_new_t { } }
public struct PlacementTagsAd { public struct __clr_placement_new_t { } }
public struct PlacementTagsAj { public struct __clr_placement_new_t { } }
public struct PlacementTagsAn { public struct __clr_placement_new_t { } }
public struct PlacementTagsAo { public struct __clr_placement_new_t { } }
public struct PlacementTagsAq { public struct __clr_placement_new_t { } }
public struct PlacementTagsAw { public struct __clr_placement_new_t { } }
public struct PlacementTagsAy { public struct __clr_placement_new_t { } }
public struct PlacementTagsBd { public struct __clr_placement_new_t { } }
public struct PlacementTagsBf { public struct __clr_placement_new_t { } }
public struct PlacementTagsBh { public struct __clr_placement_new_t { } }
public struct PlacementTagsG { public struct __clr_placement_new_t { } }
public struct PlacementTagsQ { public struct __clr_placement_new_t { } }
/// <summary>
/// The short-named structs from ae down to z repeat the same shape: one nested empty
/// __clr_placement_new_t and nothing else. The nested name appears many times without clashing
/// because each sits inside a different outer type.
/// </summary>
public struct ae { public struct __clr_placement_new_t { } }
public struct ag { public struct __clr_placement_new_t { } }
public struct ah { public struct __clr_placement_new_t { } }
public struct ai { public struct __clr_placement_new_t { } }
public struct al { public struct __clr_placement_new_t { } }
public struct am { public struct __clr_placement_new_t { } }
public struct ap { public struct __clr_placement_new_t { } }
public struct av { public struct __clr_placement_new_t { } }
public struct ax { public struct __clr_placement_new_t { } }
public struct az { public struct __clr_placement_new_t { } }
public struct ba { public struct __clr_placement_new_t { } }
public struct k { public struct __clr_placement_new_t { } }
public struct r { public struct __clr_placement_new_t { } }
public struct u { public struct __clr_placement_new_t { } }
public struct v { public struct __clr_placement_new_t { } }
/// <summary>
/// Adding a further tag struct means declaring a new outer struct with its own nested type. Reusing
/// an existing outer name would duplicate the type.
/// </summary>
public struct z { public struct __clr_placement_new_t { } }
