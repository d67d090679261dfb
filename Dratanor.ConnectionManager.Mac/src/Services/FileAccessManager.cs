/*
 * Grants write permission to user, group and others on a file by running /bin/chmod a+w and
 * waiting for it to exit. A null path is passed as an empty argument.
 */
using Dratanor.ConnectionManager.Common.Interfaces;
using System.Diagnostics;

namespace Dratanor.ConnectionManager.Mac.Services;

public class FileAccessManager : IFileAccessManager
{
    public void GrantFullFileAccess(string filePath)
    {
        var psi = new ProcessStartInfo
        {
            FileName = "/bin/chmod",
            RedirectStandardOutput = true,
            UseShellExecute = false,
            CreateNoWindow = true
        };
        psi.ArgumentList.Add("a+w");
        psi.ArgumentList.Add(filePath ?? string.Empty);

        var process = new Process { StartInfo = psi };
        process.Start();
        process.WaitForExit();
    }
}
