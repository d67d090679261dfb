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
    }
}
