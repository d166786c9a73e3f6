// Stand-in for FreshMvvm, which is not served here: only the members that RandomPick calls,
// written from those calls. Page models come from a small container, pages are found by name.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace FreshMvvm
{
	public class FreshIOC
	{
		public static FreshIOC Container { get; } = new FreshIOC();

		readonly Dictionary<Type, Func<object>> _registrations = new Dictionary<Type, Func<object>>();

		public void Register<TInterface, TImplementation>() where TImplementation : class, TInterface
		{
			_registrations[typeof(TInterface)] = () => Construct(typeof(TImplementation));
		}

		public void Register<T>(T instance)
		{
			_registrations[typeof(T)] = () => instance;
		}

		public T Resolve<T>()
		{
			return (T)Resolve(typeof(T));
		}

		object Resolve(Type type)
		{
			return _registrations.TryGetValue(type, out var create) ? create() : Construct(type);
		}

		/// <summary>
		/// Uses the constructor with the most parameters that the container can fill.
		/// </summary>
		object Construct(Type type)
		{
			var constructor = type.GetConstructors()
				.Where(c => c.GetParameters().All(p => CanResolve(p.ParameterType)))
				.OrderByDescending(c => c.GetParameters().Length)
				.First();
			return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
		}

		bool CanResolve(Type type)
		{
			return _registrations.ContainsKey(type) || (type.IsClass && !type.IsAbstract && type != typeof(string));
		}
	}

	public static class FreshPageModelResolver
	{
		public static Page ResolvePageModel<T>() where T : FreshBasePageModel
		{
			return ResolvePageModel(FreshIOC.Container.Resolve<T>());
		}

		/// <summary>
		/// The page of ...PageModels.XPageModel is ...Pages.XPage. Its BindingContext is set last,
		/// so it replaces any that the page's XAML made.
		/// </summary>
		public static Page ResolvePageModel(FreshBasePageModel pageModel)
		{
			var type = pageModel.GetType();
			var page = (Page)Activator.CreateInstance(type.Assembly.GetType(type.FullName.Replace("PageModel", "Page"), true));
			pageModel.CoreMethods = new PageModelCoreMethods(page);
			page.Appearing += pageModel.OnViewAppearing;
			pageModel.Init(null);
			page.BindingContext = pageModel;
			return page;
		}
	}

	public class FreshBasePageModel : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public PageModelCoreMethods CoreMethods { get; set; }

		public virtual void Init(object initData)
		{
		}

		protected virtual void ViewIsAppearing(object sender, EventArgs e)
		{
		}

		internal void OnViewAppearing(object sender, EventArgs e)
		{
			ViewIsAppearing(sender, e);
		}

		protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	public class PageModelCoreMethods
	{
		readonly Page _page;

		public PageModelCoreMethods(Page page)
		{
			_page = page;
		}

		public Task PushPageModel<T>() where T : FreshBasePageModel
		{
			return PushPageModel<T>(null, false, true);
		}

		/// <summary>
		/// The setup runs on the new page model before its page is made and shown.
		/// </summary>
		public Task PushPageModel<T>(Action<T> setup, bool modal, bool animate) where T : FreshBasePageModel
		{
			var pageModel = FreshIOC.Container.Resolve<T>();
			setup?.Invoke(pageModel);
			var page = FreshPageModelResolver.ResolvePageModel(pageModel);
			return modal ? _page.Navigation.PushModalAsync(page, animate) : _page.Navigation.PushAsync(page, animate);
		}

		public Task PopPageModel(bool modal, bool animate)
		{
			return modal ? _page.Navigation.PopModalAsync(animate) : _page.Navigation.PopAsync(animate);
		}

		public Task DisplayAlert(string title, string message, string cancel)
		{
			return _page.DisplayAlert(title, message, cancel);
		}

		public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
		{
			return _page.DisplayAlert(title, message, accept, cancel);
		}
	}

	public class FreshNavigationContainer : NavigationPage
	{
		public FreshNavigationContainer(Page page) : base(page)
		{
		}
	}

	/// <summary>
	/// The action completes the given task when it is done; until then a new Execute is refused.
	/// </summary>
	public class FreshAwaitCommand : ICommand
	{
		readonly Action<TaskCompletionSource<bool>> _execute;
		readonly Func<bool> _canExecute;
		bool _running;

		public FreshAwaitCommand(Action<TaskCompletionSource<bool>> execute, Func<bool> canExecute = null)
		{
			_execute = execute;
			_canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter)
		{
			return _canExecute?.Invoke() ?? true;
		}

		public async void Execute(object parameter)
		{
			if (_running)
				return;
			_running = true;
			var done = new TaskCompletionSource<bool>();
			_execute(done);
			await done.Task;
			_running = false;
		}

		public void ChangeCanExecute()
		{
			CanExecuteChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
