/*
 * Wraps the engine's image-reader error code in a struct that compares by that code and converts
 * implicitly to and from it. This lets results of Module1.OpenImage be stored and compared
 * directly.
 */
namespace CyraTo
{
  public struct MiplReaderErrorCode
  {
    private readonly Layout.ImageReaderErrorCode _code;

    /// <summary>
    /// Each property builds a fresh value; two values are equal whenever their codes are equal, so
    /// a comparison such as == IR_OK works.
    /// </summary>
    public static MiplReaderErrorCode IR_OK
    {
      get
      {
        return new MiplReaderErrorCode(Layout.ImageReaderErrorCode.IR_OK);
      }
    }

    public static MiplReaderErrorCode IR_NOT_SUPPORTED_FORMAT
    {
      get
      {
        return new MiplReaderErrorCode(Layout.ImageReaderErrorCode.IR_NOT_SUPPORTED_FORMAT);
      }
    }

    public static MiplReaderErrorCode IR_FILE_NOT_EXIST
    {
      get
      {
        return new MiplReaderErrorCode(Layout.ImageReaderErrorCode.IR_FILE_NOT_EXIST);
      }
    }

    public static MiplReaderErrorCode IR_NOT_SUPPORTED_IMAGE_SIZE
    {
      get
      {
        return new MiplReaderErrorCode(Layout.ImageReaderErrorCode.IR_NOT_SUPPORTED_IMAGE_SIZE);
      }
    }

    public static MiplReaderErrorCode IR_FALSE
    {
      get
      {
        return new MiplReaderErrorCode(Layout.ImageReaderErrorCode.IR_FALSE);
      }
    }

    /// <summary>
    /// Lets a native code returned by the engine be assigned straight to a MiplReaderErrorCode
    /// field or property.
    /// </summary>
    public static implicit operator MiplReaderErrorCode(Layout.ImageReaderErrorCode code)
    {
      return new MiplReaderErrorCode(code);
    }

    public static implicit operator Layout.ImageReaderErrorCode (MiplReaderErrorCode code)
    {
      return code._code;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool operator !=(MiplReaderErrorCode first, MiplReaderErrorCode second)
    {
      return first._code != second._code;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool operator ==(MiplReaderErrorCode first, MiplReaderErrorCode second)
    {
      return first._code == second._code;
    }

    /// <summary>
    /// Private, so values come only from the static properties or the implicit conversion.
    /// </summary>
    private MiplReaderErrorCode(Layout.ImageReaderErrorCode code)
    {
      this._code = code;
    }
  } // struct
}
