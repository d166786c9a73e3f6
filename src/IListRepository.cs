/*
 * Defines storage for random lists: read all of them, save one, or delete one by its Guid.
 */
namespace RandomPick
{
    using System;
    using System.Collections.Generic;

    using RandomPick.Models;

    public interface IListRepository
    {
        IEnumerable<RandomList> GetAllLists();
        void SaveList(RandomList list);
        void DeleteList(Guid id);
    }
}
