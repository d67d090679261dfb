using System;
using System.Collections.Generic;

namespace Dratanor.ConnectionManager.Core.Structures
{
    /// <summary>
    /// A value read and written through V that tells its owner when it changes, and stands for
    /// its value where a T is expected.
    /// </summary>
    public class Observable<T>
    {
        private readonly Action changed;
        private T value;

        public Observable(T value = default, Action changed = null)
        {
            this.value = value;
            this.changed = changed;
        }

        public T V
        {
            get => value;
            set
            {
                if (!EqualityComparer<T>.Default.Equals(this.value, value))
                {
                    this.value = value;
                    changed?.Invoke();
                }
            }
        }

        public static implicit operator T(Observable<T> observable)
        {
            return observable.V;
        }
    }

    /// <summary>
    /// The choice of one of several named presets: V is the preset's number counted from 1, 0
    /// when none is chosen (custom values).
    /// </summary>
    public class Preset : Observable<int>
    {
        public Preset(List<string> values, Action changed) : base(0, changed)
        {
            Values = values;
        }

        /// <summary>
        /// The names of the presets, in the order of their numbers.
        /// </summary>
        public List<string> Values { get; }

        /// <summary>
        /// The name of the chosen preset; null when none is chosen.
        /// </summary>
        public override string ToString()
        {
            return V > 0 && V <= Values.Count ? Values[V - 1] : null;
        }
    }
}
