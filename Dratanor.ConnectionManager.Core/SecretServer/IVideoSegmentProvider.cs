using System;
using Dratanor.ConnectionManager.SecretServer.Models;

namespace Dratanor.ConnectionManager.SecretServer
{
    /// <summary>
    /// Turns the screenshots of a recorded session into video segments for Secret Server.
    /// </summary>
    public interface IVideoSegmentProvider : IDisposable
    {
        VideoSegment CreateVideoSegment(object screenshotBitmap, long elapsedMs);

        VideoSegment CreateLastVideoSegment();
    }
}
