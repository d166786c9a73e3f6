/*
 * Shows the saved lists, reloaded from the repository every time the view appears, so saves and
 * deletions made on the list page show up on return. Selecting a list opens ListPageModel filled
 * from it, and NewListCommand opens one with only a fresh Id.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using RandomPick.Models;
using Xamarin.Forms;

namespace RandomPick.PageModels
{
    public class RandomListPageModel : BasePageModel
    {
        private readonly IListRepository _listRepository;
        private RandomList _selectedList;

        public RandomList SelectedList
        {
            get => _selectedList;
            set
            {
                if (Equals(_selectedList, value)) return;
                _selectedList = value;
                OnSelectedListChanged();
                RaisePropertyChanged();
            }
        }

        public ICommand NewListCommand { get; }

        /// <summary>
        /// Opens the selected list on a list page that gets a new ObservableCollection built from
        /// its items. Afterwards it sets SelectedList back to null, so the same list can be opened
        /// again; re-entering the setter stops at the null check.
        /// </summary>
        public async void OnSelectedListChanged()
        {
            if(SelectedList == null)
                return;

            await CoreMethods.PushPageModel<ListPageModel>(vm =>
            {
                vm.Name = SelectedList.Name;
                vm.Description = SelectedList.Description;
                vm.ItemList = new ObservableCollection<RandomItem>(SelectedList.Items);
                vm.Id = SelectedList.Id;
            }, false, true);
            SelectedList = null;
        }

        private ObservableCollection<RandomList> _lists;
        public ObservableCollection<RandomList> Lists
        {
            get => _lists;
            set
            {
                if (Equals(_lists, value)) return;
                _lists = value;
                RaisePropertyChanged();
            }
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            Lists = new ObservableCollection<RandomList>(_listRepository.GetAllLists());
        }

        public RandomListPageModel(IListRepository listRepository)
        {
            _listRepository = listRepository;
            // The new page gets only an Id and an empty name, so it opens in edit mode.
            NewListCommand = new Command(async () => await CoreMethods.PushPageModel<ListPageModel>(vm => {vm.Id = Guid.NewGuid();}, false, true));
        }
    }
}
