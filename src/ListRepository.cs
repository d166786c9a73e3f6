/*
 * Stores RandomList records in a LiteDB file named pick4me.db in the user's documents folder. Each
 * method opens the database, works on the RandomList collection and disposes it, so no connection
 * is held between calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using LiteDB;
using RandomPick.Models;

namespace RandomPick
{
    public class ListRepository : IListRepository
    {
        private readonly string _databasePath;

        public ListRepository()
        {
          string myDocumentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments); 
          _databasePath  = Path.Combine(myDocumentsPath, "pick4me.db");

        }

        public IEnumerable<RandomList> GetAllLists()
        {
            using (var db = new LiteDatabase(_databasePath))
            {
                // ToList reads every document while the database is still open, before the using
                // block disposes it.
                return db.GetCollection<RandomList>().FindAll().ToList();
            }
        }

        public void SaveList(RandomList list)
        {
            using (var db = new LiteDatabase(_databasePath))
            {
                // Upsert inserts the list when its id is not yet stored and replaces the stored
                // copy otherwise.
                db.GetCollection<RandomList>().Upsert(list);                
            }
        }

        public void DeleteList(Guid id)
        {
            using (var db = new LiteDatabase(_databasePath))
            {
                db.GetCollection<RandomList>().Delete(id);                
            }
        }
        
    }
}
