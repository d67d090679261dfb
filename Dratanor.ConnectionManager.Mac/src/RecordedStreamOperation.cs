/*
 * Protocol Buffers contract for one recorded stream operation, where the member numbers fix the
 * wire layout and Offset also carries SetLength's new length.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using ProtoBuf;

namespace Dratanor.ConnectionManager.Mac {
    [ProtoContract]
    public class RecordedStreamOperation {
        [ProtoMember(1)]
        public StreamOpType Type { get; set; }

        [ProtoMember(2)]
        public SeekOrigin? SeekOrigin { get; set; }

        [ProtoMember(3)]
        public long Offset { get; set; }

        [ProtoMember(4)]
        public byte[] Data { get; set; }
    }
}
