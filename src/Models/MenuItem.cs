/*
 * Holds one menu entry's text, icon and tap command, with change notification woven in by
 * PropertyChanged for data binding.
 */
namespace RandomPick.Models
{
    using System.Windows.Input;

    using PropertyChanged;

    [AddINotifyPropertyChangedInterface]
    public class MenuItem
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public string Icon { get; set; }

        public ICommand TappedCommand { get; set; }

        /// <summary>
        /// Entries start enabled unless this is set to false.
        /// </summary>
        public bool IsEnabled { get; set; } = true;
    }
}
