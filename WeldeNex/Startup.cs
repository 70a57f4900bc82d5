using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Newtonsoft.Json.Serialization;

namespace WeldeNex
{
    public class Startup
    {
        public void ConfigureServices(IServiceCollection services)
        {
            services.AddDistributedMemoryCache();
            services.AddSession();
            // The views and pages read the names as the classes spell them (Icao, Name, Id).
            services.AddControllersWithViews()
                .AddNewtonsoftJson(options => options.SerializerSettings.ContractResolver = new DefaultContractResolver());
        }

        public void Configure(IApplicationBuilder app)
        {
            app.UseStaticFiles();
            // The client libraries come from the npm packages installed beside the program.
            string clientLibraries = Path.Combine(SkScConfig.WorkingDirectory, "node_modules");
            if (Directory.Exists(clientLibraries))
                app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(clientLibraries), RequestPath = "/lib" });
            // Stand-ins for the client libraries that npm does not serve (stubs/client).
            string standIns = Path.Combine(SkScConfig.WorkingDirectory, "..", "stubs", "client");
            if (Directory.Exists(standIns))
                app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.GetFullPath(standIns)), RequestPath = "/standin" });
            app.UseSession();
            app.Map("/ws", SocketHandler.Map);
            app.UseRouting();
            app.UseEndpoints(endpoints => endpoints.MapControllerRoute("default", "{controller=Home}/{action=Index}/{id?}"));
        }
    }
}
