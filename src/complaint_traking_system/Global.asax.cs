/*
 * Starts the MVC site. It adds the membership-initializing filter globally and maps the default
 * controller/action/id route. It then binds each repository interface in a Ninject kernel, so
 * controllers that ask for IHome, IAdmin, IMobile or IDep get the matching repository.
 */
using System.Web.Mvc;
using System.Web.Routing;
using Ninject;
using complaint_traking_system.Filters;
using complaint_traking_system.Models;

namespace complaint_traking_system
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            GlobalFilters.Filters.Add(new InitializeSimpleMembershipAttribute());
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });

            IKernel kernel = new StandardKernel();
            kernel.Bind<IHome>().To<HomeRepository>();
            kernel.Bind<IAdmin>().To<AdminRepository>();
            kernel.Bind<IMobile>().To<MobileRepository>();
            kernel.Bind<IDep>().To<DepRepository>();
            // TryGet returns null for types with no binding, so MVC falls back to its own
            // activation for controllers and built-in services.
            DependencyResolver.SetResolver(t => kernel.TryGet(t), t => kernel.GetAll(t));
        }
    }
}
