/*
 * Registers AutoMapper conversions between int or nullable int and IntPtr, and between SecStr and
 * SecStrHandle in both directions. Each conversion is handed to its own type converter.
 */
using AutoMapper;
using Dratanor.ConnectionManager.Mac.NativeIntegration.Mappers.TypeConverters;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Mappers;

internal class GlobalProfile : Profile
{
    public GlobalProfile()
    {
        CreateMap<int, IntPtr>().ConvertUsing<IntToIntPtrTypeConverter>();
        CreateMap<int?, IntPtr>().ConvertUsing<NullableIntToIntPtrTypeConverter>();
        CreateMap<SecureStrings.SecStr, ConnectionManagerUIBinding.SecStrHandle>().ConvertUsing<SecStrToSecStrHandleTypeConverter>();
        CreateMap<ConnectionManagerUIBinding.SecStrHandle, SecureStrings.SecStr>().ConvertUsing<SecStrHandleToSecStrTypeConverter>();
    }
}
