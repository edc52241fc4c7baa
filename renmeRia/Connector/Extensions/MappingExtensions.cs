using AutoMapper;

namespace renmeRia.Connector.Extensions
{
    public static class MappingExtensions
    {
        /// <summary>
        /// Ignores every destination member that the map does not configure, before or after this
        /// call, so only the explicit ForMember maps apply.
        /// </summary>
        public static IMappingExpression<TSource, TDestination> IgnoreAllMembers<TSource, TDestination>(
            this IMappingExpression<TSource, TDestination> expression)
        {
            expression.ForAllOtherMembers(opt => opt.Ignore());
            return expression;
        }
    }
}
