/*
 * Holds one entry of a random list, with an ordering key, a selection flag and text, all raising
 * change notifications.
 */
namespace RandomPick.Models
{
    using System;

    using PropertyChanged;

    [AddINotifyPropertyChangedInterface]
    public class RandomItem
    {
        public Guid Id { get; set; }

        public long ListOrder { get; set; }

        public bool Selected { get; set; }

        public string Description { get; set; }
    }
}
