// Stand-in for SQL Server's EXEC: DatabaseContext calls its stored procedures as
// "EXEC name arg1,arg2,...", which MariaDB does not understand. This interceptor rewrites such a
// command text to "CALL name(arg1,arg2,...)" before it is sent; every other command is left as it is.
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace Stubs
{
    public class ExecToCallInterceptor : DbCommandInterceptor
    {
        private static readonly Regex Exec = new Regex(@"^\s*EXEC\s+(\w+)\s*(.*?)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public override InterceptionResult<DbDataReader> ReaderExecuting(DbCommand command, CommandEventData eventData, InterceptionResult<DbDataReader> result)
        {
            Rewrite(command);
            return result;
        }

        public override ValueTask<InterceptionResult<DbDataReader>> ReaderExecutingAsync(DbCommand command, CommandEventData eventData, InterceptionResult<DbDataReader> result, CancellationToken cancellationToken = default)
        {
            Rewrite(command);
            return new ValueTask<InterceptionResult<DbDataReader>>(result);
        }

        private static void Rewrite(DbCommand command)
        {
            command.CommandText = Exec.Replace(command.CommandText, "CALL $1($2)");
        }
    }
}
