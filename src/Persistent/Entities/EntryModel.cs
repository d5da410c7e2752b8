/*
 * One stored entry line, tied to its section by SectionId; Id autoincrements.
 */
using SQLite;

namespace obnetra.Persistent.Entities
{
    public class EntryModel : IEntity
    {
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }

        public int? SectionId { get; set; }

        public string Content { get; set; }
    }
}
