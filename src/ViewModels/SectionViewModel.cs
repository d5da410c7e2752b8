/*
 * Loads and saves sections with their entries over a connection each instance opens. Loading pairs
 * the section row with its entries. Saving writes the section first and then, if asked, each entry
 * tagged with the section's Id.
 */
using System.Collections.Generic;
using System.Linq;
using obnetra.Persistent;
using obnetra.Persistent.Entities;
using SQLite;

namespace obnetra.ViewModels
{
    public class SectionViewModel
    {
        private readonly SQLiteConnection mConnection = new SqliteAndroid().GetConnection();

        public SectionModel QueryByIdWithChildren(int id)
        {
            // The id must exist, because Find gives null otherwise.
            var section = mConnection.Find<SectionModel>(id);
            // Autoincrement Ids follow insertion order, so entries A (Id 1) and B (Id 2) come back
            // as A, B.
            section.EntryList = mConnection.Table<EntryModel>().Where(e => e.SectionId == id).OrderBy(e => e.Id).ToList();
            return section;
        }

        public void InsertOrReplaceWithChildren(SectionModel section, bool recursive)
        {
            // Must come before the entries: for a new section the insert fills Id, which the loop
            // copies into each entry.
            mConnection.InsertOrReplace(section);
            if (recursive)
            {
                foreach (var entry in section.EntryList)
                {
                    entry.SectionId = section.Id;
                    mConnection.InsertOrReplace(entry);
                }
            }
        }

        public void DeleteEntries(List<EntryModel> entries)
        {
            entries.ForEach(entry => mConnection.Delete(entry));
        }
    }
}
