using System.Collections.Generic;

namespace Dratanor.ConnectionManager.Core.ViewModels.Navigation
{
    /// <summary>
    /// Column values of a grid row. A column the entity has no value for reads as null.
    /// </summary>
    public class ColumnValueCollection
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string key]
        {
            get => key != null && values.TryGetValue(key, out var value) ? value : null;
            set => values[key] = value;
        }

        public IEnumerable<string> Keys => values.Keys;

        public void Clear()
        {
            values.Clear();
        }
    }
}
