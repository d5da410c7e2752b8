/*
 * A stored section row with its name; the entry list lives only in memory and is loaded
 * separately.
 */
using System.Collections.Generic;
using SQLite;

namespace obnetra.Persistent.Entities
{
    public class SectionModel : IEntity
    {
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }

        public string Name { get; set; }

        [Ignore]
        public List<EntryModel> EntryList { get; set; }
    }
}
