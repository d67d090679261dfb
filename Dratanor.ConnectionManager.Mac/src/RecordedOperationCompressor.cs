/*
 * Merges two recorded write operations into one write whose data is the first operation's bytes
 * followed by the second's.
 */
using System;

namespace Dratanor.ConnectionManager.Mac;

public class RecordedOperationCompressor
{
    public bool TryCompress(RecordedStreamOperation a, RecordedStreamOperation b, out RecordedStreamOperation result)
    {
        result = null;
        // Both must be writes; otherwise the result stays null and nothing is merged.
        if (a.Type != b.Type || a.Type != StreamOpType.Write)
            return false;

        var newData = new byte[a.Data.Length + b.Data.Length];
        Buffer.BlockCopy(a.Data, 0, newData, 0, a.Data.Length);
        Buffer.BlockCopy(b.Data, 0, newData, a.Data.Length, b.Data.Length);

        result = new RecordedStreamOperation { Type = StreamOpType.Write, Data = newData };
        return true;
    }
}
