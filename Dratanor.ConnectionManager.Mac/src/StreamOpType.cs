namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// Kind of a recorded stream operation (RecordedStreamOperation.Type); the values are part of
    /// the serialized segment format and must stay fixed.
    /// </summary>
    public enum StreamOpType
    {
        Write = 0,
        Flush = 1,
        Seek = 2,
        SetLength = 3
    }
}
