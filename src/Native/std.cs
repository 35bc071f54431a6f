// Declarations of the C++ runtime's types that the engine's interface passes around: opaque
// blocks reached through pointers, a shared pointer's holder among them (its first field points
// at the object it holds).
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>A wide string the engine fills: its first field is the characters, the second the length.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct NativeString { }
    public struct lp { public struct _Copy_tag { } }
    /// <summary>A byte vector: its start, its end and the end of its storage.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    public struct ByteVector { }
    /// <summary>
    /// Each Ptr type and its PtrBase partner are unrelated empty C# types, so a pointer to one
    /// becomes a pointer to the other only through an explicit cast. sizeof on them gives one byte,
    /// not the holder's native size.
    /// </summary>
    public struct AdjustmentLayerPtr { }
    public struct AdjustmentLayerPtrBase { }
    /// <summary>
    /// CreateBrushController, CreateBrushSetting and CreateBrushLayer fill these three holders, and
    /// DeleteBrushControllerPtr, DeleteBrushSettingPtr and DeleteBrushLayerPtr let them go. A
    /// controller's holder is filled from the other two, so those two have to be filled first.
    /// </summary>
    public struct BrushControllerSharedPtr { }
    public struct BrushLayerSharedPtr { }
    public struct BrushSettingSharedPtr { }
    public struct ColorProfileSharedPtr { }
    public struct EffectPtrBase { }
    /// <summary>
    /// GetToolEffect fills this holder with null when the session holds no layer with the given id,
    /// so a caller has to check it before use.
    /// </summary>
    public struct EffectSharedPtr { }
    public struct FileDataSharedPtr { }
    public struct HistogramColorsSharedPtr { }
    public struct ImageDataSharedPtr { }
    public struct ImageHistogramSharedPtr { }
    public struct ImageLayerPtr { }
    public struct ImageLayerPtrBase { }
    public struct ImagePtrBase { }
    public struct ImageSharedPtr { }
    /// <summary>
    /// GetFullMask puts the same mask object into a MaskDataSharedPtr and a MaskImageSharedPtr, so
    /// a change made through one holder shows through the other. Each holder is let go on its own,
    /// by DeleteMaskDataPtr or DeleteMaskImagePtr.
    /// </summary>
    public struct MaskDataSharedPtr { }
    public struct MaskImagePtrBase { }
    public struct MaskImageSharedPtr { }
    public struct ParameterSharedPtr { }
    /// <summary>
    /// The underscore names follow the runtime's internal type names as they stand. The tag types
    /// among them, such as _Value_init_tag and _Zero_then_variadic_args_t, carry no data and only
    /// steer which overload is called.
    /// </summary>
    public struct _Container_base0 { }
    public struct _Equal_allocators { }
    public struct _Facet_base { }
    public struct _Generic_error_category { }
    public struct _System_error_category { }
    public struct _Value_init_tag { }
    public struct _Zero_then_variadic_args_t { }
    public struct abe { }
    public struct abz { }
    public struct acf { }
    public struct adc { }
    public struct adn { }
    public struct adz { }
    public struct aea { }
    public struct aeu { }
    public struct agz { }
    public struct ahl { }
    public struct ahn { }
    public struct aji { }
    public struct ava { }
    public struct avb { }
    public struct avf { }
    public struct avg { }
    public struct avh { }
    public struct avr { }
    public struct avs { }
    public struct avy { }
    public struct awa { }
    public struct awc { }
    public struct awe { }
    public struct azl { }
    public struct bhc { }
    public struct bhm { }
    public struct bit { }
    public struct blm { }
    public struct boj { }
    public struct bqm { }
    public struct bqp { }
    public struct bqq { }
    public struct bqr { }
    public struct bqs { }
    public struct bqt { }
    public struct bqu { }
    public struct bqv { }
    public struct bqx { }
    public struct bri { }
    public struct brj { }
    public struct bty { }
    public struct btz { }
    public struct cop { }
    public struct czd { }
    public struct cze { }
    public struct czn { }
    public struct czo { }
    public struct czp { }
    public struct czs { }
    public struct dbj { }
    public struct dbu { }
    public struct dbv { }
    public struct ddy { }
    public struct dfw { }
    public struct dfx { }
    public struct dfy { }
    public struct dgb { }
    public struct die { }
    public struct dif { }
    public struct dig { }
    public struct dih { }
    public struct dii { }
    public struct dij { }
    public struct dik { }
    public struct dil { }
    public struct dim { }
    public struct dks { }
    public struct dmn { }
    public struct dnf { }
    public struct drc { }
    public struct drd { }
    public struct dre { }
    public struct drg { }
    public struct fl { }
    public struct fn { }
    public struct fr { }
    public struct go { }
    public struct gq { }
    public struct hi { }
    public struct hj { }
    public struct iy { }
    public struct iz { }
    public struct jk { }
    public struct kh { }
    public struct lg { }
    public struct ll { }
    public struct lv { }
    public struct nb { }
    public struct nd { }
    public struct nf { }
    public struct nl { }
    public struct pc { }
    public struct qj { }
    public struct rc { }
    public struct rd { }
    public struct ut { }
    public struct vu { }
    public struct vv { }
    public struct vw { }
    public struct wf { }
    public struct wg { }
    public struct wl { }
    public struct ye { }
}

namespace std.filesystem
{
    /// <summary>
    /// path sits in std.filesystem, so its C# name matches the runtime's std::filesystem::path and
    /// stays apart from the types in boost.filesystem.
    /// </summary>
    public struct path { }
}
