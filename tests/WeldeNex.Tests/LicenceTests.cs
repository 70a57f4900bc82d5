using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using WeldeNex.Models;
using Xunit;

namespace WeldeNex.Tests
{
    [Collection("server")]
    public class LicenceTests
    {
        readonly Server server;
        public LicenceTests(Server server) { this.server = server; }

        [Theory]
        [InlineData(1, "the licence is not valid")]
        [InlineData(2, "needs the pro version")]
        [InlineData(3, "Too many displays")]
        [InlineData(9, "An unknown error")]
        public async Task ErrorPageShowsTheTemplateOfEachId(int id, string text)
        {
            // The reason and the activation link appear only on the page for id 1. Other ids show
            // neither.
            SkScConfig.licenseReason = "No licence file was found. Activate this copy.";
            var page = await server.Client().GetStringAsync("/Error/Index/" + id);
            Assert.Contains(text, page);
            Assert.Equal(id == 1, page.Contains("No licence file was found") && page.Contains("/Activate/StorePurchase"));
        }

        [Fact]
        public void GetLicenseRefusesAMissingFileOneThatDoesNotParseAndOneOfAnotherInstallation()
        {
            // license.txt sits next to the database file.
            string file = Path.Combine(Path.GetDirectoryName(aviatorContext.database_path), "license.txt");
            try
            {
                File.Delete(file);
                // Three refusals follow: no file, unparseable JSON, and a token of another
                // installation. Each one leaves licenseValid false.
                SkScConfig.GetLicense();
                Assert.False(SkScConfig.licenseValid);
                Assert.Contains("No licence file", SkScConfig.licenseReason);

                File.WriteAllText(file, "not json {");
                SkScConfig.GetLicense();
                Assert.False(SkScConfig.licenseValid);
                Assert.Contains("cannot be read", SkScConfig.licenseReason);

                // This file parses, but its token does not belong to this installation, so it also
                // grants no pro version.
                File.WriteAllText(file, "{\"product\":\"SkyScout\",\"name\":\"A\",\"email\":\"a@b.c\",\"license\":1,\"token\":\"ANOTHERINSTALLATION\"}");
                SkScConfig.GetLicense();
                Assert.False(SkScConfig.licenseValid);
                Assert.False(SkScConfig.versionPro);
                Assert.Contains("another installation", SkScConfig.licenseReason);
            }
            finally
            {
                // Deleted in the finally block so the other tests run without a licence file.
                File.Delete(file);
            }
        }

        /// <summary>
        /// Posts the activation form and returns the page body whatever the status code.
        /// </summary>
        async Task<string> Activate(string acode, string fname, string email, string email2)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["acode"] = acode, ["fname"] = fname, ["email"] = email, ["email2"] = email2 });
            var response = await server.Client().PostAsync("/Activate/Activate", form);
            return await response.Content.ReadAsStringAsync();
        }

        [Fact]
        public async Task ActivationFormChecksItsFieldsAndShowsTheServersRefusal()
        {
            var page = await server.Client().GetStringAsync("/Activate/StorePurchase");
            // The purchase page shows this installation's id.
            Assert.Contains(SkScConfig.getSetting("SKSC", "INSTALLATIONID", "?"), page);

            // These two are refused by the form's own checks.
            Assert.Contains("Please enter all required fields", await Activate("CODE-1", "", "a@b.c", "a@b.c"));
            Assert.Contains("Email fields do not match", await Activate("CODE-1", "Ann", "a@b.c", "x@b.c"));

            using (var activationServer = new HttpListener())
            {
                // Answers the app's activation request on Server.ActivationPort.
                activationServer.Prefixes.Add("http://127.0.0.1:" + Server.ActivationPort + "/");
                activationServer.Start();
                string asked = null;
                // GetContext blocks until the request comes, so it runs on its own task before the
                // form is posted. Only one request is served.
                var answer = Task.Run(() =>
                {
                    var context = activationServer.GetContext();
                    asked = context.Request.Url.PathAndQuery;
                    // This JSON string is the refusal that the page shows as "Invalid serial
                    // number".
                    var body = Encoding.ASCII.GetBytes("\"@@@INVALIDKEY\"");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });
                page = await Activate("CODE-1", "Ann", "a@b.c", "a@b.c");
                await answer;
                // The installation id goes in the path and the code in the query.
                Assert.StartsWith("/SkyScoutAPI/api/gate/Activation/" + SkScConfig.getSetting("SKSC", "INSTALLATIONID", "?") + "?acode=CODE-1", asked);
            }
            Assert.Contains("Invalid serial number", page);
            // The entered name is kept in the form after the refusal.
            Assert.Contains("value=\"Ann\"", page);
            Assert.False(SkScConfig.licenseValid);
        }
    }
}
