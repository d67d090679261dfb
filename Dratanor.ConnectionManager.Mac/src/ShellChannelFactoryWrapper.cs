using Rebex.Net;
using Rebex.TerminalEmulation;
using Rebex.TerminalEmulation.Logging;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// ShellChannelFactoryWrapper and <see cref="RebexWrapper"/> are required 
    /// because we will be unable to access the protected constructor of 
    /// <see cref="ShellChannel"/> because
    /// By default Mono does not retain manually built objects.
    /// For example, when creating a <c>Lazy&lt;T&gt;</c> instance for an object implementing <c>INativeObject</c>, 
    /// the result of the builder function is not retained. This causes <c>ObjectDisposedException</c> 
    /// exceptions on mac as it is only releasing backing NS object
    /// </summary>
    internal sealed class ShellChannelFactoryWrapper : IShellChannelFactory
    {
        Ssh ssh;

        public ShellChannelFactoryWrapper(Ssh ssh)
        {
            this.ssh = ssh;
        }

        public ShellChannel CreateShellChannel(TerminalOptions options, int columns, int rows)
        {
            // The call is made through the interface, so the Ssh object's own implementation
            // creates the channel with the requested size.
            return ((IShellChannelFactory)ssh).CreateShellChannel(options, columns, rows);
        }
    }
}
