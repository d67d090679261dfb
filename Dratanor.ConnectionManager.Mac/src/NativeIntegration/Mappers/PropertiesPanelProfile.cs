/*
 * Registers AutoMapper maps from core and Secret Server models to their ConnectionManagerUIBinding
 * counterparts for the properties panel, each applying AllNonNull.
 */
using AutoMapper;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Mac.Helpers;
using Dratanor.ConnectionManager.SecretServer.Models;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Mappers
{
    internal class PropertiesPanelProfile : Profile
    {
        public PropertiesPanelProfile()
        {
            CreateMap<SecretData, Mac.ConnectionManagerUIBinding.SecretData>().AllNonNull();
            CreateMap<RepositoryEntityViewModel, Mac.ConnectionManagerUIBinding.RepositoryEntityModel>().AllNonNull();

            // SecureValue goes through the same mapper, so its type needs a map to SecStrHandle in
            // this configuration, or mapping throws.
            CreateMap<SecretProperty, Mac.ConnectionManagerUIBinding.SecretProperty>()
                .ForMember(dest => dest.SecureValueHandle, opt => opt.MapFrom((src, dest, destMember, context) =>
                    context.Mapper.Map<Mac.ConnectionManagerUIBinding.SecStrHandle>(src.SecureValue)))
                .AllNonNull();

            CreateMap<Dratanor.ConnectionManager.Common.Models.SecretLauncher, Mac.ConnectionManagerUIBinding.SecretLauncher>().AllNonNull();

            // A second source type also maps to RepositoryEntityModel.
            CreateMap<SecretServerSecretViewModel, Mac.ConnectionManagerUIBinding.RepositoryEntityModel>().AllNonNull();
        }
    }
}
