/*
 * Lets an AutoMapper map skip every member whose source value is null, so the destination keeps
 * its existing value.
 */
using AutoMapper;

namespace Dratanor.ConnectionManager.Mac.Helpers;

public static class AutoMapperExtensions
{
    public static void AllNonNull<TSource, TDestination>(this IMappingExpression<TSource, TDestination> exp)
    {
        exp.ForAllMembers(opts =>
            opts.Condition((src, dest, srcMember) => srcMember != null));
    }
}
