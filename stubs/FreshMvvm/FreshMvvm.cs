// Stand-in for the FreshMvvm library (not served by any package registry): only the members that
// RenteTix calls, compiled into the RenteTix assembly as its XAML expects. Page models are paired
// with pages by name (XPageModel shows XPage) and navigate through the Xamarin.Forms
// NavigationPage that holds them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FreshMvvm
{
    public class FreshBaseContentPage : ContentPage
    {
    }

    public class FreshNavigationContainer : NavigationPage
    {
        public FreshNavigationContainer(Page page) : base(page)
        {
        }
    }

    /// <summary>A small container: registered instances, else a new object of the asked type.</summary>
    public class FreshIOC
    {
        readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public static FreshIOC Container { get; } = new FreshIOC();

        public void Register<T>(T instance) where T : class
        {
            _instances[typeof(T)] = instance;
        }

        public T Resolve<T>() where T : class
        {
            return _instances.TryGetValue(typeof(T), out var instance) ? (T)instance : (T)Activator.CreateInstance(typeof(T));
        }
    }

    public static class FreshPageModelResolver
    {
        public static Page ResolvePageModel<T>(object initData = null) where T : FreshBasePageModel
        {
            return ResolvePageModel(FreshIOC.Container.Resolve<T>(), initData);
        }

        /// <summary>
        /// Creates the page named after the page model, wires its events, runs Init and only then
        /// sets the page's BindingContext.
        /// </summary>
        public static Page ResolvePageModel(FreshBasePageModel pageModel, object initData)
        {
            var pageModelType = pageModel.GetType();
            var pageType = pageModelType.Assembly.GetType(pageModelType.FullName.Replace("PageModel", "Page"), true);
            var page = (Page)Activator.CreateInstance(pageType);
            pageModel.CoreMethods = new PageModelCoreMethods(page, pageModel);
            page.Appearing += (sender, e) => pageModel.OnViewIsAppearing(sender, e);
            page.Disappearing += (sender, e) => pageModel.OnViewIsDisappearing(sender, e);
            pageModel.Init(initData);
            page.BindingContext = pageModel;
            return page;
        }
    }

    public class FreshBasePageModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public PageModelCoreMethods CoreMethods { get; set; }

        public FreshBasePageModel PreviousPageModel { get; set; }

        public virtual void Init(object initData)
        {
        }

        public virtual void ReverseInit(object returnedData)
        {
        }

        protected virtual void ViewIsAppearing(object sender, EventArgs e)
        {
        }

        protected virtual void ViewIsDisappearing(object sender, EventArgs e)
        {
        }

        internal void OnViewIsAppearing(object sender, EventArgs e) => ViewIsAppearing(sender, e);

        internal void OnViewIsDisappearing(object sender, EventArgs e) => ViewIsDisappearing(sender, e);

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>Navigation and alerts for one page model, through the page it shows.</summary>
    public class PageModelCoreMethods
    {
        readonly Page _page;
        readonly FreshBasePageModel _pageModel;

        public PageModelCoreMethods(Page page, FreshBasePageModel pageModel)
        {
            _page = page;
            _pageModel = pageModel;
        }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            return _page.DisplayAlert(title, message, cancel);
        }

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            return _page.DisplayAlert(title, message, accept, cancel);
        }

        public async Task PushPageModel<T>(object data = null, bool modal = false, bool animate = true) where T : FreshBasePageModel
        {
            var pageModel = FreshIOC.Container.Resolve<T>();
            pageModel.PreviousPageModel = _pageModel;
            var page = FreshPageModelResolver.ResolvePageModel(pageModel, data);
            if (modal)
                await _page.Navigation.PushModalAsync(page, animate);
            else
                await _page.Navigation.PushAsync(page, animate);
        }

        /// <summary>Goes back one page; the previous page model gets ReverseInit with the data.</summary>
        public async Task PopPageModel(object data = null, bool modal = false, bool animate = true)
        {
            if (modal)
                await _page.Navigation.PopModalAsync(animate);
            else
                await _page.Navigation.PopAsync(animate);
            if (data != null && _pageModel.PreviousPageModel != null)
                _pageModel.PreviousPageModel.ReverseInit(data);
        }

        public async Task PopToRoot(bool animate = true)
        {
            await _page.Navigation.PopToRootAsync(animate);
        }

        /// <summary>Drops the caller's own page from the navigation stack.</summary>
        public void RemoveFromNavigation()
        {
            _page.Navigation.RemovePage(_page);
        }
    }
}
