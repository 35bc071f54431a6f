namespace msclr.interop.details
{
    /// <summary>
    /// A native character buffer's holder; its first field is the buffer.
    /// </summary>
    public struct char_buffer { }
}
