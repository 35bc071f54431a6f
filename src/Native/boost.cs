// Declarations of the boost library's types that the module's template helpers name: opaque blocks
// reached through pointers, and the tag types that select an overload.
namespace boost
{
    public struct gv
    {
        public struct has_fallback_type_ { }
        public struct move_assigner { }
    }

    /// <summary>
    /// none_t nests its tag, so the C# name reads none_t.init_tag, as the qualified boost name
    /// does. An empty C# struct takes one byte, as an empty C++ class does, so tag types like this
    /// one match their native size.
    /// </summary>
    public struct none_t
    {
        public struct init_tag { }
    }
}

namespace boost.asio
{
    /// <summary>
    /// For the types here that are not tags, that one byte is not the native size, so sizeof,
    /// arrays or copies of them would not match the library's objects.
    /// </summary>
    public struct execution_context
    {
        public struct id { }
    }

    public struct system_context { }
}

namespace boost.asio.detail
{
    public struct doa { }
    public struct dob { }
    public struct doc { }
    public struct noncopyable { }
    public struct null_reactor { }
    public struct thread_group { }
    public struct win_mutex { }
}

namespace boost.detail.variant
{
    public struct agv { }
    public struct ahp { }
    public struct apply_visitor_unrolled { }
    public struct blw { }
    public struct blz { }
    public struct move_storage { }
}

namespace boost.filesystem
{
    public struct directory_iterator { }
}

namespace boost.mpl
{
    public struct agu { }
    public struct aqc { }
    public struct gw { }
    public struct ha { }
}

namespace boost.multi_index.detail
{
    public struct scope_guard_impl_base { }
    public struct unbounded_helper { }
}

namespace boost.optional_ns
{
    public struct in_place_init_t
    {
        public struct init_tag { }
    }

    /// <summary>
    /// The two init_tag types share an inner name but have different outer structs, so they are
    /// distinct C# types and pointers to them don't convert into each other.
    /// </summary>
    public struct in_place_init_if_t
    {
        public struct init_tag { }
    }
}

namespace boost.serialization
{
    public struct collection_size_type { }
    public struct version_type { }
}

namespace boost.system
{
    public struct error_category { }
    public struct error_code { }
    public struct error_condition { }
}

namespace boost.system.detail
{
    public struct generic_error_category { }
    public struct local_free { }
    public struct system_error_category { }
}
