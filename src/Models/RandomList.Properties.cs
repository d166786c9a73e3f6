/*
 * Declares the data half of the partial RandomList class: its identifier, name, description and
 * items.
 */
namespace RandomPick.Models
{
    using System;
    using System.Collections.Generic;

    public partial class RandomList
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public List<RandomItem> Items { get; set; }
    }
}
