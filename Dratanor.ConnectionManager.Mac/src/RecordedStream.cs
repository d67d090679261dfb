/*
 * A stream that stores no bytes and instead records each write, seek, set-length and flush call as
 * a queued operation. It keeps its own position and length so that later writes and end-relative
 * seeks can be worked out. GetRecordedOperations drains the queue under a lock, merging
 * neighbouring operations where the compressor allows, so each call returns only what was recorded
 * since the last one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac {
    [Register("CMRecordedStream")]
    public class RecordedStream : ConnectionManagerUIBinding.RecordedStream {
        long length;
        long position;

        readonly object syncRoot = new object();

        readonly RecordedOperationCompressor compressor = new RecordedOperationCompressor();
        readonly Queue<RecordedStreamOperation> queue = new Queue<RecordedStreamOperation>();

        /// <summary>
        /// The inner loop keeps folding the next queued operation into the current one until
        /// TryCompress refuses. The merged result is then emitted and the outer loop starts again
        /// from the operation that was refused.
        /// </summary>
        public List<RecordedStreamOperation> GetRecordedOperations() {
            List<RecordedStreamOperation> operations = new List<RecordedStreamOperation>();

            lock (syncRoot) {
                while (queue.Count > 0) {
                    RecordedStreamOperation op = queue.Dequeue();

                    while (queue.Count > 0) {
                        RecordedStreamOperation nextOp = queue.Peek();

                        if (!compressor.TryCompress(op, nextOp, out RecordedStreamOperation compressedOp)) {
                            break;
                        }

                        queue.Dequeue();
                        op = compressedOp;
                    }

                    operations.Add(op);
                }
            }

            return operations;
        }

        void EnqueueFlushOp() {
            lock (syncRoot) {
                RecordedStreamOperation op = new RecordedStreamOperation() {
                    Type = StreamOpType.Flush
                };
                queue.Enqueue(op);
            }
        }

        /// <summary>
        /// Flushing also moves the position to the end.
        /// </summary>
        public void Flush() {
            this.position = this.length;
            EnqueueFlushOp();
        }

        void EnqueueSeekOp(long offset, SeekOrigin origin) {
            lock (syncRoot) {
                RecordedStreamOperation op = new RecordedStreamOperation() {
                    Type = StreamOpType.Seek,
                    Offset = offset,
                    SeekOrigin = origin
                };

                this.queue.Enqueue(op);
            }
        }

        [Export("seek:")]
        public void Seek(nint offset) {
            this.Seek(offset, SeekOrigin.Begin);
        }

        /// <summary>
        /// With a length of 100, Seek(-10, SeekOrigin.End) sets the position to 90. The operation
        /// is queued before the position is updated, and the new position is returned.
        /// </summary>
        long Seek(long offset, SeekOrigin origin) {
            EnqueueSeekOp(offset, origin);

            if (origin == SeekOrigin.Begin) {
                this.position = offset;
            }

            if (origin == SeekOrigin.End) {
                this.position = this.length + offset;
            }

            if (origin == SeekOrigin.Current) {
                this.position += offset;
            }

            return this.position;
        }

        void EnqueueSetLengthOp(long value) {
            lock (syncRoot) {
                RecordedStreamOperation op = new RecordedStreamOperation() {
                    Type = StreamOpType.SetLength,
                    Offset = value
                };

                queue.Enqueue(op);
            }
        }

        /// <summary>
        /// The new length is stored in the operation's Offset field.
        /// </summary>
        public void SetLength(long value) {
            EnqueueSetLengthOp(value);

            this.length = value;
        }

        void EnqueueWriteOp(byte[] buffer) {
            lock (syncRoot) {
                RecordedStreamOperation op = new RecordedStreamOperation() {
                    Type = StreamOpType.Write,
                    Data = buffer
                };

                queue.Enqueue(op);
            }
        }

        [Export("writeByte:")]
        public void Write(nint Byte) {
            Write(new[] { (byte)Byte }, 1);
        }

        [Export("writeData:")]
        public void Write(NSData buffer) {
            // The bytes are copied into a new array, and the count is the data's full length.
            Write(buffer.ToArray(), (int)buffer.Length);
        }

        /// <summary>
        /// Writing past the end grows the length. At position 95 with a length of 100, a 10-byte
        /// write leaves both the position and the length at 105.
        /// </summary>
        void Write(byte[] buffer, int count) {
            EnqueueWriteOp(buffer);

            this.position += count;
            if (this.position > this.length) {
                this.length = this.position;
            }
        }
    }
}
