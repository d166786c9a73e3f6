/*
 * Shuffles a list's items and hands them out one at a time without repeats. ReorderList clears
 * every Selected flag and gives each item a random order key, and GetNextItem then takes the
 * unselected item with the highest key and marks it selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RandomPick.Models {

    public partial class RandomList  
    {
        public IList<RandomItem> RandomItems { get; } = new List<RandomItem>();

        public void ReorderList() {

           var rnd = new Random();

            foreach (var item in Items)
            {
                item.Selected = false;
                item.ListOrder = rnd.Next(1,Int32.MaxValue);
            }
            
        }

        public RandomItem GetNextItem() {

            var next = Items.Where( x=> !x.Selected).OrderByDescending( x=> x.ListOrder).FirstOrDefault();

            // Once every item is selected, or Items is empty, a new item with order 0 is returned
            // and is not added to Items.
            if (next == null)
                next = new RandomItem() { ListOrder = 0 };

            next.Selected = true;


            return next;
        }
    }
}
