namespace Dratanor.ConnectionManager.SecretServer.Models
{
    /// <summary>
    /// A piece of a session recording.
    /// </summary>
    public class VideoSegment
    {
        public byte[] Content { get; set; }

        public byte[] LatestScreenshotJpeg { get; set; }

        /// <summary>
        /// How much the picture changed since the previous segment.
        /// </summary>
        public int ImageDifferential { get; set; }
    }
}
