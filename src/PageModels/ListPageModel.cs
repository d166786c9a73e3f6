/*
 * Holds the state of one list screen: its Name, Description and an observable ItemList of
 * RandomItem, saved as a whole through the list repository under Id. Nearly every change goes
 * through the commands built in the constructor, and most of them end by running SaveListCommand,
 * which writes a fresh snapshot of the current fields. Picking works in two steps: PickCommand
 * gives the unpicked items new random ListOrder values and sets Picking, then each
 * PickValueCommand marks the unpicked item with the lowest ListOrder as picked. Command
 * availability is not recomputed on its own, so after each change the code calls ChangeCanExecute
 * on the commands whose conditions depend on it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RandomPick.Models;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;

namespace RandomPick.PageModels
{
    public class ListPageModel : BasePageModel
    {
		private readonly IListRepository _listRepository;
        private readonly IDeviceDisplay _deviceDisplay;

        /// <summary>
        /// Leaves the repository, the display service and every command unassigned; only the
        /// two-argument constructor builds the commands.
        /// </summary>
        public ListPageModel()
        { }
        public ListPageModel(IListRepository listRepository, IDeviceDisplay deviceDisplay)
        {
            _listRepository = listRepository;
            _deviceDisplay = deviceDisplay;

            // Removes the item with the given Id and does nothing if there is none; the removal is
            // not written to the repository until a later save.
            DeleteItemCommand = new Command<Guid>(id =>
            {
                var item = ItemList.FirstOrDefault(i => i.Id == id);
                if(item != null)
                    ItemList.Remove(item);
            });
			// Runs only after the user confirms; it deletes the stored list by Id and then leaves
			// this page.
			DeleteListCommand = new MvvmHelpers.Commands.AsyncCommand(async () =>
            {
                var deleteIt = await CoreMethods.DisplayAlert("Delete the List?", "Are you sure you want to delete the whole list?", "Yes", "No");
                if (!deleteIt)
                    return;
                _listRepository.DeleteList(Id);
				await CoreMethods.PopPageModel(false, true);
			});
            // Toggles edit mode but always shows Save, even when editing is being switched off.
            EditCommand = new Command(() =>
            {
                Editing = !Editing;
                ShowSave = true;
            });
            // Throws away unsaved edits by reloading the stored copy into a new collection. For a
            // list that was never saved no stored copy is found, so the current items, name and
            // description stay as they are.
            CancelCommand = new Command(() =>
            {
                var list = _listRepository.GetAllLists().FirstOrDefault(x => x.Id == Id);
                if (list != null)
                {
                    ItemList = new ObservableCollection<RandomItem>(list.Items);
                    Name = list.Name;
                    Description = list.Description;
                }
                Editing = !Editing;
                ShowSave = false;
            });
			// Marks every item as unpicked and shuffles the order, stepping through the items with
			// a delay so the whole pass takes about 450 ms. For example, 9 items give a 50 ms
			// pause each.
			ResetCommand = new MvvmHelpers.Commands.AsyncCommand (async () =>
            {
                var resetIt = await CoreMethods.DisplayAlert("Reset the List?", "Are you sure you want to everything in the list to marked as not picked?", "Yes", "No");
                if (!resetIt)
                    return;
                try
                {
                    var numberGen = new Random();
                    // With an empty list this divides by zero as a double, which gives infinity
                    // and not an exception; the loop body never runs, so the value is never used.
                    var pause = 450d / ItemList.Count;
                    foreach (var item in ItemList)
                    {
                        item.Selected = false;
                        // Next excludes its upper bound, so orders fall in 1 to Int32.MaxValue -
                        // 1.
                        item.ListOrder = numberGen.Next(1, Int32.MaxValue);
                        await Task.Delay(TimeSpan.FromMilliseconds(pause));
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    throw;
                }
                (PickValueCommand as Command)?.ChangeCanExecute();
                (PickCommand as Command)?.ChangeCanExecute();
				// Execute on a Xamarin.Forms Command runs the action without checking CanExecute,
				// so the reset is saved even when the save conditions do not hold.
				SaveListCommand.Execute(null);
			});
            // Turns comma-separated text into new items, each with a new Guid and a random order.
            // For example, "red, blue,,red" adds "red" and "blue" once each. It then saves, clears
            // the input and leaves edit mode.
            AddToListCommand = new Command(() =>
            {                
                var itemArray = AddToListText.Split(',');
                var random = new Random();
                foreach (var item in itemArray)
                {
                    var listItem = new RandomItem { Description = item.Trim(), Id = Guid.NewGuid(), ListOrder = random.Next(1, Int32.MaxValue) };
                    // Skips an empty description, as a doubled or trailing comma gives, and one
                    // already in the list, compared exactly, so duplicates in the same input are
                    // also dropped.
                    if (listItem.Description.Length > 0 && ItemList.All(itm => itm.Description != listItem.Description))
                        ItemList.Add(listItem);
                }
                if (SaveListCommand is Command saveListCommand)
                {
                    // The item count has just changed, so the save condition is refreshed before
                    // the save runs.
                    saveListCommand.ChangeCanExecute();
                    (PickCommand as Command)?.ChangeCanExecute();
                    saveListCommand.Execute(null);
                }
                (PickValueCommand as Command)?.ChangeCanExecute();
                (PickCommand as Command)?.ChangeCanExecute();
                // Clearing the text goes through the setter, which disables this command again.
                AddToListText = string.Empty;
                Editing = false;
            }, () => !string.IsNullOrWhiteSpace(AddToListText));
            // Can run only when the list has a non-blank name and at least one unpicked item. It
            // writes the list and leaves edit mode.
            SaveListCommand = new Command(() =>
            {
                SaveList();
                Editing = false;
                ShowSave = false;
            }, () => !string.IsNullOrWhiteSpace(Name) && ItemList.Any(x=>!x.Selected));
            PickCommand = new Command(() =>
            {
                // Seeds from a new Guid's hash, so generators created in quick succession get
                // different sequences.
                var random = new Random(Guid.NewGuid().GetHashCode());
                // Only unpicked items get new orders; picked ones are skipped later in any case.
                foreach (var item in ItemList.Where(x => !x.Selected))
                {
                    item.ListOrder = random.Next(1, Int32.MaxValue);
                }

                // Setting Picking also keeps the screen on until PickingDoneCommand clears it.
                Picking = true;
            }, () => !string.IsNullOrWhiteSpace(Name) && ItemList.Any(x => !x.Selected));
            PickValueCommand = new Command(() =>
            {
                // Takes the unpicked item with the smallest ListOrder. For example, with orders 50
                // (picked), 200 and 90, it takes the item at 90. The command is enabled only while
                // at least one item is unpicked.
                var item = ItemList.OrderBy(x => x.ListOrder).First(x => !x.Selected);
                item.Selected = true;
                (PickValueCommand as Command)?.ChangeCanExecute();
                (PickCommand as Command)?.ChangeCanExecute();
                SelectedValue = item.Description;
				SaveListCommand.Execute(null);

			}, () => ItemList.Any(x => !x.Selected));

            // Ends a picking session: the screen can turn off again and the shown value is
            // cleared.
            PickingDoneCommand = new Command(() =>
            {
                Picking = false;
                SelectedValue = string.Empty;
            });
        }

        private Guid _id;
        public Guid Id
        {
            get => _id;
            set
            {
                if (_id == value) return;
                _id = value;
                RaisePropertyChanged();
            }
        }

        private string _description;
        public string Description
        {
            get => _description;
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal)) return;
                _description = value;
                RaisePropertyChanged();
            }
        }

        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                // The save condition depends on Name, so it is refreshed on every change.
                OnNameChanged();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Starts as an empty collection so that command conditions and lookups have a list to read
        /// before one is loaded.
        /// </summary>
        private ObservableCollection<RandomItem> _itemList = new ObservableCollection<RandomItem>();

        private RandomItem _selectedList;
        /// <summary>
        /// Bound to the tapped item row and used as a tap event, not as a lasting selection.
        /// </summary>
        public RandomItem SelectedList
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

        /// <summary>
        /// Toggles the picked state of the tapped item, matched by Id, and saves the change.
        /// </summary>
        public void OnSelectedListChanged()
        {
            if(SelectedList == null)
                return;
            var item = ItemList.FirstOrDefault(x => x.Id == SelectedList.Id);
            if (item == null)
                return;
            item.Selected = !item.Selected;
            SaveListCommand.Execute(null);
            // Resetting to null lets the same row be tapped again; re-entering the setter stops at
            // the null check above.
            SelectedList = null;
            (PickCommand as Command)?.ChangeCanExecute();
        }

		public ICommand SaveListCommand
		{
			get => _saveListCommand;
		    set
		    {
		        if (Equals(_saveListCommand, value)) return;
		        _saveListCommand = value;
		        RaisePropertyChanged();
		    }
		}

        public ICommand DeleteListCommand
		{
			get => _deleteListCommand;
		    set
		    {
		        if (Equals(_deleteListCommand, value)) return;
		        _deleteListCommand = value;
		        RaisePropertyChanged();
		    }
		}

        public ICommand PickCommand
        {
            get => _pickCommand;
            set
            {
                if (Equals(_pickCommand, value)) return;
                _pickCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand EditCommand
        {
            get => _editCommand;
            set
            {
                if (Equals(_editCommand, value)) return;
                _editCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand CancelCommand
        {
            get => _cancelCommand;
            set
            {
                if (Equals(_cancelCommand, value)) return;
                _cancelCommand = value;
                RaisePropertyChanged();
            }
        }


        public ICommand AddToListCommand
        {
            get => _addToListCommand;
            set
            {
                if (Equals(_addToListCommand, value)) return;
                _addToListCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand PickValueCommand
        {
            get => _pickValueCommand;
            set
            {
                if (Equals(_pickValueCommand, value)) return;
                _pickValueCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand PickingDoneCommand
        {
            get => _pickingDoneCommand;
            set
            {
                if (Equals(_pickingDoneCommand, value)) return;
                _pickingDoneCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand ResetCommand
        {
            get => _resetCommand;
            set
            {
                if (Equals(_resetCommand, value)) return;
                _resetCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand DeleteItemCommand
        {
            get => _deleteItemCommand;
            set
            {
                if (Equals(_deleteItemCommand, value)) return;
                _deleteItemCommand = value;
                RaisePropertyChanged();
            }
        }

        public void OnNameChanged()
        {
            (SaveListCommand as Command)?.ChangeCanExecute();
        }

        private bool _editing;
        private ICommand _saveListCommand;
        private ICommand _deleteListCommand;
        private ICommand _pickCommand;
        private ICommand _editCommand;
        private ICommand _cancelCommand;
        private ICommand _addToListCommand;
        private ICommand _pickValueCommand;
        private ICommand _pickingDoneCommand;
        private ICommand _resetCommand;
        private ICommand _deleteItemCommand;

        public bool Editing
        {
            get => _editing;
            set
            {
                if (_editing == value) return;
                _editing = value;
                RaisePropertyChanged();
            }
        }

        private bool _picking;

        public bool Picking
        {
            get => _picking;
            set
            {
                if (_picking == value) return;
                _picking = value;
                OnPickingChanged();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The screen stays awake exactly while Picking is true.
        /// </summary>
        public void OnPickingChanged()
        {
            _deviceDisplay.KeepScreenOn = Picking;
        }

        private bool _showSave;

        public bool ShowSave
        {
            get => _showSave;
            set
            {
                if (_showSave == value) return;
                _showSave = value;
                RaisePropertyChanged();
            }
        }

        private string _addToListText;
        private string _selectedValue;

        public string AddToListText
        {
            get => _addToListText;
            set
            {
                if (string.Equals(_addToListText, value, StringComparison.Ordinal)) return;
                _addToListText = value;
                OnAddToListTextChanged();
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<RandomItem> ItemList
        {
            get => _itemList;
            set
            {
                if (Equals(_itemList, value)) return;
                _itemList = value;
                RaisePropertyChanged();
            }
        }

        public void OnAddToListTextChanged()
        {
            (AddToListCommand as Command)?.ChangeCanExecute();
        }

        public string SelectedValue
        {
            get => _selectedValue;
            set
            {
                if (string.Equals(_selectedValue, value, StringComparison.Ordinal)) return;
                _selectedValue = value;
                RaisePropertyChanged();
            }
        }

        private void SaveList()
        {
            // ToList copies the current item sequence, so the saved list holds its own collection.
            _listRepository.SaveList(new RandomList{Name = Name, Description = Description, Items = ItemList.ToList(), Id = Id });
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            // A list with no name yet, such as a new one that only has an Id, opens in edit mode.
            Editing = string.IsNullOrEmpty(Name);
        }
    }
}
