// Stand-in for the C++ runtime's and Win32's functions that only the module's template helpers
// call (containers, iterators, strings, paths, boost internals, the C stdio and critical sections).
// None of the library's public members reaches them, so each one throws NotSupportedException.
using System;

internal partial class Module1
{
    internal static unsafe void _atexit_m(delegate*<void> _A0)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Unlike Win32's EnterCriticalSection, which waits until the calling thread owns the critical
    /// section and then returns, this one throws on every call.
    /// </summary>
    internal static unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* _A0)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Unlike the C runtime's fgetc, which returns the stream's next character as an int, or EOF at
    /// end of file or on error, this one throws.
    /// </summary>
    internal static unsafe int fgetc(_iobuf* _A0)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Unlike the C runtime's fputc, which writes the character to the stream and returns it, or
    /// EOF on error, this one throws.
    /// </summary>
    internal static unsafe int fputc(int _A0, _iobuf* _A1)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Unlike Win32's LeaveCriticalSection, which releases the calling thread's ownership of the
    /// critical section, this one throws.
    /// </summary>
    internal static unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* _A0)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Unlike Win32's LocalFree, which frees the local memory object the handle names, this one
    /// throws and frees nothing.
    /// </summary>
    internal static unsafe void LocalFree(IntPtr _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void lyq()
    {
        throw new NotSupportedException();
    }

    internal static unsafe void mfv(std.ByteVector* _A0, std.ByteVector* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void mfz(IPathBase* _A0, char* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void mfz(std.iz* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void miu(std.nl* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void mjs(IPathBase* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void mjv(IPathBase* _A0, IPathBase* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void mkc(std.iy* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void mkh(std.iy* _A0, std.iy* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void* mrl(std.wg* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void* mwv(ulong _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void ngv()
    {
        throw new NotSupportedException();
    }

    internal static unsafe void nme(IElementPointer* _A0, IElementPointer* _A1, IElementPointer* _A2, IElementAllocator* _A3)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void nnp(std.aji* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void nwv(Layout.ParameterDefinition* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void nwy(Layout.ExtLayerInfo* _A0, Layout.ExtLayerInfo* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe std.iy* nye(std.iy* _A0, std.iy* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe std.acf* ogv(std.vv* _A0, long _A1, std.ahl* _A2)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void ohe(std.ahl* _A0, std.ahl* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void opy(boost.gv* _A0, Layout.AffineTransform* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void orl(boost.gv.move_assigner* _A0, Layout.AffineTransform* _A1, int _A2)
    {
        throw new NotSupportedException();
    }

    internal static unsafe int ouc(std.boj* _A0, _Mbstatet* _A1, sbyte* _A2, sbyte* _A3, ulong _A4)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void oxu(std.bqu* _A0, std.bqv* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe bool ozf(std.iy* _A0, sbyte* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe byte* pah(byte* _A0, ulong _A1, std.pc* _A2)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void paj(Layout.EffectParametersContext* _A0, uint _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe byte* pbi(byte* _A0, byte* _A1, byte* _A2, std.pc* _A3)
    {
        throw new NotSupportedException();
    }

    internal static unsafe byte* pbi(byte* _A0, byte* _A1, byte* _A2, IByteAllocator* _A3)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void pep(std.hi* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe int pms(IPointerOperand* _A0, IPointerOperand* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe IElementPointer* pop(IElementPointer* _A0, IElementPointer* _A1, IElementPointer* _A2, IElementAllocator* _A3)
    {
        throw new NotSupportedException();
    }

    internal static unsafe float* poq(float* _A0, float* _A1, float* _A2, IFloatAllocator* _A3)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void prx(IByteSequence* _A0, byte* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void pvy(Point3* _A0, FloatBlock* _A1, ulong _A2)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void pvz(float* _A0, FloatBlock* _A1, ulong _A2)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void pwa(float* _A0, Layout.po* _A1, ulong _A2)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void pzc(IPenVectorBase* _A0, Layout.PointFloat* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void pzs(IPenVectorBase* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe Layout.PointFloat* qci(Layout.PointFloat* _A0, Layout.PointFloat* _A1, Layout.PointFloat* _A2, IPenAllocator* _A3)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void qcl(Layout.PointFloat* _A0, Layout.PointFloat* _A1, Layout.PointFloat* _A2, IPenAllocator* _A3)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void qdz(std.nf* _A0, std.iy* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void qeg(IVectorFloatAlt* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe IPointerOperand* qfh(IPointerOperand* _A0, IPointerOperand* _A1, IPointerOperand* _A2, IVectorAllocator* _A3)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void qhr(IDirectoryIteratorCore* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void qht(IDirectoryIteratorBase* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void qid(void* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void qli(IPointerWrapperSource* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe sbyte* qpc(sbyte* _A0, ulong _A1, std.rd* _A2)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void qpn(std.dbj* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void qpv(sbyte* _A0, sbyte* _A1, sbyte* _A2, std.rd* _A3)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void qqv(std.fr* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe bool qrg(std.fr* _A0, std.fr* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void qtl(std.dfw* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe sbyte* rfu(int _A0, sbyte* _A1, ulong _A2)
    {
        throw new NotSupportedException();
    }

    internal static unsafe sbyte* rfz(int _A0, sbyte* _A1, ulong _A2)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void rgc(boost.system.error_condition* _A0, int _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void rgx(long _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void rhu(boost.asio.detail.thread_group* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void rhx(boost.asio.system_context* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void rnc(std.avg* _A0, Layout.ParameterDefinition* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void rob(std.jk* _A0, float* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void rol(std.drg* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void ron(std.go* _A0, std.go* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void run(Layout.Parameter* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void ruo(Layout.Parameter* _A0, Layout.Parameter* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void ruw(void* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe sbyte* rvf(ulong _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void rvr(Layout.EditInfo* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void rvs(Layout.EditInfo* _A0, Layout.EditInfo* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void rvw(Layout.EffectMaskInfo* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void ryy(Layout.PreviewComposer* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void rzg(Layout.ImageMetadata* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void see(Layout.ImageHistogram* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void shq(Layout.ColorProfile* _A0)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void sht(Layout.ColorProfile* _A0, Layout.Blob* _A1)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Unlike the C runtime's ungetc, which pushes the character back so that the stream's next
    /// read returns it, this one throws.
    /// </summary>
    internal static unsafe int ungetc(byte _A0, _iobuf* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void wuq(IOperandPointer* _A0, IOperandPointer* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void wus(IFloatOperand* _A0, IFloatOperand* _A1)
    {
        throw new NotSupportedException();
    }

    internal static unsafe void wut(IElementPointer* _A0, IElementPointer* _A1)
    {
        throw new NotSupportedException();
    }
}
