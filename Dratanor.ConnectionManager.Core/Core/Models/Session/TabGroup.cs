using System.Collections.Generic;

namespace Dratanor.ConnectionManager.Core.Models.Session
{
    /// <summary>
    /// The secret a session was opened for.
    /// </summary>
    public interface ISessionSecret
    {
        string Id { get; }

        string Name { get; }
    }

    /// <summary>
    /// A group of sessions shown together (for example an SSH group); the master tab's Tag equals
    /// the group Id.
    /// </summary>
    public class TabGroup
    {
        public TabGroup(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public List<ISessionSecret> Secrets { get; } = new List<ISessionSecret>();
    }
}
