/*
 * Maps an RDP secret to its UI-binding form, setting the password as a secure handle and splitting
 * a "domain\alias" user name.
 */
using AutoMapper;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Mac.Helpers;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Mappers
{
    internal class RdpSessionProfile : Profile
    {
        public RdpSessionProfile()
        {
            // AfterMap runs after member mapping, so the user name it parses has already been
            // copied to dest.
            CreateMap<RdpSecret, Mac.ConnectionManagerUIBinding.RdpSecret>().AfterMap((src, dest, context) =>
            {
                if (src.Password != null)
                {
                    var securePassword = context.Mapper.Map<Mac.ConnectionManagerUIBinding.SecStrHandle>(src.Password);
                    dest.SetPassword(securePassword);
                }

                ParseUsernameAndDomain(dest);
            }).AllNonNull();
        }

        /// <summary>
        /// Rewrites the already-mapped destination in place. A blank user name leaves Domain as
        /// mapped.
        /// </summary>
        private static void ParseUsernameAndDomain(Mac.ConnectionManagerUIBinding.RdpSecret destination)
        {
            if (string.IsNullOrWhiteSpace(destination.UserName))
            {
                return;
            }

            string userName = destination.UserName;

            // Example: alias@domain
            if (userName.Contains("@"))
            {
                // The "alias@domain" form keeps the whole user name and clears Domain.
                destination.Domain = "";
            }
            // Example: domain\alias
            else if (userName.Contains(@"\"))
            {
                string[] parts = userName.Split('\\');
                // "CORP\alice" becomes Domain "CORP" and UserName "alice". "a\b\c" splits into
                // three parts and stays unchanged.
                if (parts.Length == 2)
                {
                    destination.Domain = parts[0];
                    destination.UserName = parts[1];
                }
            }
        }
    }
}
