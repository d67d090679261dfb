/*
 * Exposes a SecStr's native pointer and length as a SecStrHandle for the UI binding, the inverse
 * of SecStrHandleToSecStrTypeConverter.
 */
using AutoMapper;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.SecureStrings;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Mappers.TypeConverters
{
    public class SecStrToSecStrHandleTypeConverter : ITypeConverter<SecStr, SecStrHandle>
    {
        public SecStrHandle Convert(SecStr source, SecStrHandle destination, ResolutionContext context)
        {
            var (pointer, length) = source.GetHandle();

            // The pointer is stored as a 64-bit integer value.
            return new SecStrHandle(pointer.ToInt64(), length);
        }
    }
}
