// Stand-in for the FreshMvvm.Maui library: builds a page model and its page
// (...PageModels.X.YPageModel -> ...Pages.X.YPage), binds them and runs Init.
using System.Reflection;

namespace FreshMvvm.Maui
{
    public static class FreshPageModelResolver
    {
        /// <summary>
        /// Where page models and pages get their constructor services. When null, the services of
        /// IPlatformApplication.Current (or of the current application's handler) are used; without
        /// any, types are created with their parameterless constructors.
        /// </summary>
        public static IServiceProvider ServiceProvider { get; set; }

        public static Page ResolvePageModel<T>(object initData) where T : FreshBasePageModel
        {
            var services = ServiceProvider
                ?? IPlatformApplication.Current?.Services
                ?? Application.Current?.Handler?.MauiContext?.Services;
            var pageModel = (FreshBasePageModel)Create(services, typeof(T));
            var page = (Page)Create(services, FindPageType(typeof(T)));

            pageModel.WireEvents(page);
            pageModel.CurrentPage = page;
            pageModel.CoreMethods = new PageModelCoreMethods(pageModel);
            pageModel.Init(initData);
            page.BindingContext = pageModel;
            return page;
        }

        private static object Create(IServiceProvider services, Type type)
        {
            return services != null
                ? ActivatorUtilities.GetServiceOrCreateInstance(services, type)
                : Activator.CreateInstance(type);
        }

        /// <summary>
        /// The page of the same name in the page model's assembly; if the namespaces differ, the
        /// only page class with the mapped simple name.
        /// </summary>
        private static Type FindPageType(Type pageModelType)
        {
            var pageName = pageModelType.FullName.Replace("PageModel", "Page").Replace("ViewModel", "Page");
            var assembly = pageModelType.Assembly;
            var pageType = assembly.GetType(pageName);
            if (pageType != null)
            {
                return pageType;
            }

            var simpleName = pageName.Substring(pageName.LastIndexOf('.') + 1);
            var candidates = LoadableTypes(assembly)
                .Where(t => t.Name == simpleName && typeof(Page).IsAssignableFrom(t) && !t.IsAbstract)
                .ToList();
            if (candidates.Count == 1)
            {
                return candidates[0];
            }
            throw new InvalidOperationException(candidates.Count == 0
                ? $"No page {pageName} for page model {pageModelType.FullName}."
                : $"Several pages named {simpleName} for page model {pageModelType.FullName}.");
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
