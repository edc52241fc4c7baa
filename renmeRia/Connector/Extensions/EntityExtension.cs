/*
 * Derives a lower-cased attribute name from a lambda that reads an OptionSetValue property, taking
 * the text after the expression's last dot. For example, () => x.StatusCode gives "statuscode".
 * The entity argument is not read.
 */
using Microsoft.Xrm.Sdk;
using System.Linq.Expressions;

namespace renmeRia.Connector.Extensions
{
    public static class EntityExtension
    {
        public static string GetOptionSetAttributeName(this Entity entity, Expression<System.Func<OptionSetValue>> optionSetValueExpression)
        {
            var asString = optionSetValueExpression.ToString();
            var lastElementIndex = asString.LastIndexOf('.');

            return ((lastElementIndex == -1) ? asString : asString.Substring(lastElementIndex + 1))
                .ToLowerInvariant();
        }
    }
}
