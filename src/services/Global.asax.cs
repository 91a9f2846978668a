/*
 * Starts the Web API service with one route, api/{controller}/{id}, whose id is optional.
 */
using System.Web.Http;

namespace services
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(config => config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{id}", new { id = RouteParameter.Optional }));
        }
    }
}
