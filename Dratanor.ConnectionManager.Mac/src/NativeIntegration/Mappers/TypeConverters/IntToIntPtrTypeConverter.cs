/*
 * Widens an int to a native-sized integer for AutoMapper, ignoring the destination argument.
 */
using AutoMapper;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Mappers.TypeConverters
{
    public class IntToIntPtrTypeConverter : ITypeConverter<int, nint>
    {
        public nint Convert(int source, nint destination, ResolutionContext context)
        {
            return new nint(source);
        }
    }
}
