using System;
using System.Web.Http;
using System.Web.Http.SelfHost;

namespace WebApi
{
    /// <summary>
    /// WebApi 自托管服务（http://+:port/，路由 api/{controller}/{action}/{id}）
    /// </summary>
    public class InitServer
    {
        public HttpSelfHostServer Server { get; private set; }

        public InitServer(int port)
        {
            // http://+ needs the right to listen on every address; fall back to localhost.
            try { Server = Open("http://+:" + port + "/"); }
            catch (Exception) { Server = Open("http://localhost:" + port + "/"); }
        }

        private static HttpSelfHostServer Open(string baseAddress)
        {
            var config = new HttpSelfHostConfiguration(baseAddress);
            config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{action}/{id}", new { id = RouteParameter.Optional });
            var server = new HttpSelfHostServer(config);
            // Under Mono an accept can finish before BeginAcceptChannel returns; the host then faults
            // the open with a NullReferenceException although it already listens on the address.
            try { server.OpenAsync().Wait(); }
            catch (AggregateException e) when (e.InnerException is NullReferenceException) { }
            return server;
        }
    }
}
