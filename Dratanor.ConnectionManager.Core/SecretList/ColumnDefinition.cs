namespace SecretList
{
    /// <summary>
    /// A column of the secrets grid. UnequalName is the key of the row's column values.
    /// </summary>
    public class ColumnDefinition
    {
        public ColumnDefinition(string unequalName, string displayName, int defaultColumnWidth)
        {
            UnequalName = unequalName;
            DisplayName = displayName;
            DefaultColumnWidth = defaultColumnWidth;
        }

        public string UnequalName { get; }

        public string DisplayName { get; }

        public int DefaultColumnWidth { get; }

        public override string ToString() => UnequalName;

        /// <summary>
        /// Columns with the same key are the same column: the explorer's column tables, made once
        /// per process, find the columns of a provider made later.
        /// </summary>
        public override bool Equals(object obj) => obj is ColumnDefinition other && other.UnequalName == UnequalName;

        public override int GetHashCode() => UnequalName?.GetHashCode() ?? 0;
    }
}
