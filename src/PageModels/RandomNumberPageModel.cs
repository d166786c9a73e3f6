/*
 * Picks a random whole number between BottomNumber and TopNumber, both inclusive. Before the final
 * value it shows 50 passing values 20 ms apart, about one second in all, and then raises
 * NumberGenerationFinished. Each change to either bound runs ValidateNumbers, which refreshes
 * whether the command can run and sets or clears ErrorMessage.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using FreshMvvm;
using Xamarin.Forms;

namespace RandomPick.PageModels
{
    public class RandomNumberPageModel : BasePageModel
    {
        /// <summary>
        /// With the defaults of 1 and 100 the range is valid from the start, so the command is
        /// enabled at once.
        /// </summary>
        private int _bottomNumber = 1;
        public int BottomNumber
        {
            get => _bottomNumber;
            set
            {
                if (_bottomNumber == value) return;
                _bottomNumber = value;
                OnBottomNumberChanged();
                RaisePropertyChanged();
            }
        }

        private string _errorMessage;
        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                if (string.Equals(_errorMessage, value, StringComparison.Ordinal)) return;
                _errorMessage = value;
                RaisePropertyChanged();
            }
        }

        private void OnBottomNumberChanged()
        {
            ValidateNumbers();
        }

        private void ValidateNumbers()
        {
            (NextNumberCommand as FreshAwaitCommand)?.ChangeCanExecute();
            // The bounds must differ. For example, top 100 and bottom 1 clear the message, while 5
            // and 5 show it.
            ErrorMessage = TopNumber > BottomNumber ? string.Empty : "Highest must be greater than Lowest";
        }

        private int _topNumber = 100;
        public int TopNumber
        {
            get => _topNumber;
            set
            {
                if (_topNumber == value) return;
                _topNumber = value;
                OnTopNumberChanged();
                RaisePropertyChanged();
            }
        }

        private void OnTopNumberChanged()
        {
            ValidateNumbers();
        }

        private string _value;

        public string Value
        {
            get => _value;
            set
            {
                if(string.Equals(_value, value, StringComparison.Ordinal))
                    return;
                _value = value;
                RaisePropertyChanged();
            }
        }

        private ICommand _nextNumberCommand;
        public ICommand NextNumberCommand
        {
            get => _nextNumberCommand;
            set
            {
                if (Equals(_nextNumberCommand, value)) return;
                _nextNumberCommand = value;
                RaisePropertyChanged();
            }
        }

        public event EventHandler NumberGenerationFinished;

        public RandomNumberPageModel()
        {
            NextNumberCommand = new FreshAwaitCommand(async (obj) =>
            {
                // Seeding from a Guid hash gives each run its own sequence.
                var randomGenerator = new Random(Guid.NewGuid().GetHashCode());
                for (int i = 0; i < 50; i++)
                {
                    // NextInt64 excludes its upper bound, so +1 makes TopNumber reachable; the
                    // bound is a long so that Int32.MaxValue + 1 does not overflow.
                    Value = string.Format("{0:N0}", randomGenerator.NextInt64(BottomNumber, TopNumber + 1L));
                    // Each value is shown in turn, and the last one set stays as the result,
                    // formatted with group separators (for example 12345 becomes "12,345" in an
                    // English culture).
                    await Task.Delay(20);
                }
                NumberGenerationFinished?.Invoke(this, EventArgs.Empty);
                // Completing the result releases the await command so it can run again.
                obj.SetResult(true);
            }, () => TopNumber > BottomNumber);

        }
    }
}
