/*
 * Declares one method that returns an SQLiteConnection, so callers depend only on this interface.
 */
using SQLite;

namespace obnetra.Persistent
{
    public interface ISqlite
    {
        SQLiteConnection GetConnection();
    }
}
