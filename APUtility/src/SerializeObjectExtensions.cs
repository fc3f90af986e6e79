using System.Linq;
using System.Linq.Expressions;
using Newtonsoft.Json;

namespace APUtility.Extensions
{
    public static class SerializeObjectExtensions
    {
        /// <summary>
        /// Serialises the value to JSON, leaving out references back to an object already written.
        /// </summary>
        public static string SerializeObjectWithLoopHandling<T>(this T value)
        {
            return JsonConvert.SerializeObject(value, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        /// <summary>
        /// Sorts by the property named in column; descending when direction is "desc" in any case.
        /// </summary>
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, string column, string direction)
        {
            var parameter = Expression.Parameter(typeof(T), "p");
            var property = Expression.Property(parameter, column);
            var lambda = Expression.Lambda(property, parameter);
            string method = string.Equals(direction, "desc", System.StringComparison.OrdinalIgnoreCase) ? "OrderByDescending" : "OrderBy";
            var call = Expression.Call(typeof(Queryable), method, new[] { typeof(T), property.Type }, source.Expression, Expression.Quote(lambda));
            return source.Provider.CreateQuery<T>(call);
        }
    }
}
