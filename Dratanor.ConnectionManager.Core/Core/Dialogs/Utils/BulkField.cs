using System.Collections.Generic;

namespace Dratanor.ConnectionManager.Core.Dialogs.Utils
{
    /// <summary>
    /// One field of a dialog that edits several items at once. Value is what the dialog will
    /// write (null for "leave as it is" when T is a reference or nullable type), PlaceHolder the
    /// text shown while the field is empty (the value the items share, or a "multiple values"
    /// text), CanEdit whether the field takes part in the save.
    /// </summary>
    public class BulkField<T>
    {
        private readonly T originalValue;

        public BulkField(T value = default, string placeHolder = null)
        {
            originalValue = value;
            Value = value;
            PlaceHolder = placeHolder;
        }

        public T Value { get; set; }

        public string PlaceHolder { get; set; }

        public bool CanEdit { get; set; }

        /// <summary>
        /// True when Value differs from the value the field started with.
        /// </summary>
        public bool HasChanges => !EqualityComparer<T>.Default.Equals(Value, originalValue);
    }
}
