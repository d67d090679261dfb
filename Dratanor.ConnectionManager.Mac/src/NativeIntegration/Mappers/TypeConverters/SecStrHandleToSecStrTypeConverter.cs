/*
 * Rebuilds a SecStr from a UI-binding handle's pointer and length. This is the inverse of
 * SecStrToSecStrHandleTypeConverter.
 */
using AutoMapper;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.SecureStrings;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Mappers.TypeConverters;

	public class SecStrHandleToSecStrTypeConverter : ITypeConverter<SecStrHandle, SecStr>
	{
		public SecStr Convert(SecStrHandle source, SecStr destination, ResolutionContext context)
		{
			// A null handle maps to a null SecStr.
			if (source != null)
			{
				// The handle stores its pointer as a number, which is cast back to nint here.
				return SecStr.FromHandle((nint)source.Pointer, source.Length);
			}

			return null;
		}
	}
