/*
 * Converts a nullable int to a native-sized integer for AutoMapper. Null becomes zero, so null and
 * 0 give the same result.
 */
using AutoMapper;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Mappers.TypeConverters
{
    public class NullableIntToIntPtrTypeConverter : ITypeConverter<int?, nint>
    {
        public nint Convert(int? source, nint destination, ResolutionContext context)
        {
            if (!source.HasValue)
            {
                return nint.Zero;
            }

            return new nint(source.Value);
        }
    }
}
