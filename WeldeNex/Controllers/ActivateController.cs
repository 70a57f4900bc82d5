/*
 * Handles product activation for installations that are not the pro version. StorePurchase shows
 * the form. Activate checks the posted fields and calls ActivateInstallation, which sends them as
 * query parameters to the activation API and maps the server's text reply to an integer code. On
 * success it also writes the returned license data to license.txt beside the database. Activate
 * turns each code into a message for the StorePurchase view, or redirects to Confirmation, which
 * ends the process ten seconds later.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Text;
using Newtonsoft;
using Newtonsoft.Json;
using static WeldeNex.Models.aviatorContext;
using Microsoft.EntityFrameworkCore;

namespace WeldeNex.Controllers
{
    public class ActivateController : Controller
    {
        /// <summary>
        /// Pro versions skip the form and are sent to the home page.
        /// </summary>
        public IActionResult StorePurchase(int id = 0)
        {
            if (!SkScConfig.versionPro)
            {
                ViewData["BackOnly"] = "YES";
                TempData["Title"] = "Activate SkyScout";
                return View();
            }
            else
                return RedirectToAction("Index", "Home");
        }
        public IActionResult Activate(int id = 0)
        {
            ViewData["BackOnly"] = "YES";
            TempData["Title"] = "Activate SkyScout";

            // prefill form back
            string acode = Request.Form["acode"].ToString().Trim(), fname = Request.Form["fname"].ToString().Trim(), eml = Request.Form["email"].ToString().Trim(), emlc = Request.Form["email2"].ToString().Trim();
            // The trimmed values go into TempData so the StorePurchase view can refill the form
            // when it is shown again after a failed check.
            TempData["acode"] = acode.Trim();
            TempData["fname"] = fname.Trim();
            TempData["email"] = eml.Trim();
            TempData["email2"] = emlc.Trim();
            // The installation id (empty when the setting is missing) becomes the path key of the
            // activation URL, and a successful reply must contain it.
            string instId = SkScConfig.getSetting("SKSC", "INSTALLATIONID", "");
            TempData["INSTALLATIONID"] = instId;

            // validity
            if (string.IsNullOrEmpty(acode) || string.IsNullOrEmpty(fname) || string.IsNullOrEmpty(eml))
                TempData["Result"] = "Please enter all required fields";
            else if (eml != emlc)
                TempData["Result"] = "Email fields do not match";
            else
            {
                string version = SkScLogger.SkScVersion;
                string dbv = SkScConfig.getSetting("DATABASE", "VERSION", "NOT FOUND");
                string msg = string.Empty;

                // The product version, OS description, simulator version and database version are
                // sent along with the form data; msg is filled only for an @@@ACTMSG reply (code
                // -100).
                int res = ActivateInstallation(instId, acode, fname, eml, SkScConfig.storeId, version, System.Runtime.InteropServices.RuntimeInformation.OSDescription, XPlaneFiles.xplane_version, dbv, out msg);
                SkScLogger.Log("ActivateInstallation result code: " + res.ToString(), "INFO");

                // Negative codes are server or local failures, 0 means the reply had a 2xx status
                // other than 200, and 1 means the license file was written; -999, returned for a
                // reply without the installation id, falls to default.
                switch (res)
                {
                    // The server's own message text is shown unchanged.
                    case -100:
                        TempData["Result"] = msg;
                        break;
                    case -5:
                        TempData["Result"] = "Error occured while performing the activation, please contact support.";
                        break;
                    case -4:
                        TempData["Result"] = "Server returned an undefined error, please contact support.";
                        break;
                    case -3:
                        TempData["Result"] = "This serial number is already activated, please contact support.";
                        break;
                    case -2:
                        TempData["Result"] = "Invalid serial number, please contact support.";
                        break;
                    case -1:
                        TempData["Result"] = "Unauthorized access to the server.";
                        break;
                    case 0:
                        TempData["Result"] = "Authorization not executed, please contact support.";
                        break;
                    // Only success leaves the form; TempData keeps the message across the
                    // redirect.
                    case 1:
                        TempData["Result"] = "This copy has been corretly activated. Wait for emailed license file.";
                        return Redirect("Confirmation");
                    default:
                        TempData["Result"] = "Unknown result code, please contact support.";
                        break;
                }
            }    
            
            
            // Every failure path re-renders the form view with its message and the prefilled
            // fields.
            return View("StorePurchase");
        }
        public IActionResult Confirmation(int id = 0)
        {
            ViewData["BackOnly"] = "YES";
            TempData["Title"] = "SkyScout is activated";
            // The exit runs on a background task so this page is returned before the ten-second
            // sleep ends and the process exits with code -104.
            Task.Factory.StartNew(() => 
            {
                SkScLogger.Log("Confirmation: shutting down SkyScout in 10 seconds to force the user to restart for license activation...", "INFO");
                System.Threading.Thread.Sleep(10000);
                System.Environment.Exit(-104);
                return;
            });
            return View();
        }

        private object _lock = new object();
        public int ActivateInstallation(string key, string acode, string fname, string email, int activationType, string version, string os, string xp, string dbv, out string msg)
        {    
            #region server activation call

            string host = SkScConfig.apiHost;
            // Only acode, fname and email are URL-escaped; the other values are inserted as given.
            string url = string.Format("http://{0}/SkyScoutAPI/api/gate/Activation/{1}?acode={2}&fname={3}&email={4}&activationType={5}&version={6}&os={7}&xp={8}&dbv={9}&apiKey=YOUR_API_KEY", host, key, Uri.EscapeDataString(acode ?? ""), Uri.EscapeDataString(fname ?? ""), Uri.EscapeDataString(email ?? ""), activationType, version, os, xp, dbv);
            string responseFromServer = string.Empty;
            msg = "";
            try
            {
                System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(url);
                // With a null proxy the request goes straight to the host.
                req.Proxy = null;
                HttpWebResponse response = (HttpWebResponse)req.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    using (StreamReader readerStream = new StreamReader(response.GetResponseStream(), Encoding.ASCII))
                    {
                        // Double quotes become spaces and the ends are trimmed, so a reply sent as
                        // a JSON string compares equal to the bare markers below.
                        responseFromServer = readerStream.ReadToEnd().Replace('"', ' ').Trim();
                    }
                    SkScLogger.Log("ActivateInstallation result: " + responseFromServer, "INFO");

                    switch (responseFromServer)
                    {
                        case "@@@ALREADYUSED": return -3;
                        case "@@@INVALIDKEY": return -2;
                        case "@@@UNAUTHORIZED": return -1;
                        default:
                            // The message starts at index 10, after the marker and one separator:
                            // "@@@ACTMSG Renew" gives msg "Renew". A reply shorter than nine
                            // characters makes Substring throw, and the catch turns that into -5.
                            if (responseFromServer.Substring(0, 9) == "@@@ACTMSG")
                            {
                                msg = responseFromServer.Substring(10, responseFromServer.Length - 10);
                                return -100;
                            }
                            break;
                    }
                    if (responseFromServer.Substring(0, 3) == "***")
                        return -4;
                    else if (responseFromServer.IndexOf(key) > 0)
                    {
                        // Step 124 left escaped quotes as "\ ", so both forms are turned back into
                        // quotes. For example {\ licenseData\ :\ abc\ } becomes
                        // {"licenseData":"abc"}.
                        string jsonLic = responseFromServer.Replace("\\ ", "\"").Replace("\\", "\"");
                        dynamic configData = JsonConvert.DeserializeObject<object>(jsonLic);
                        
                        // create license file
                        string workingDirectory = Path.GetDirectoryName(Models.aviatorContext.database_path);
                        string licFile = Path.Combine(workingDirectory, "license.txt");
                        // The previous license is renamed to license.bck first; File.Move throws
                        // if license.bck already exists, which ends as -5.
                        if (System.IO.File.Exists(licFile))
                            System.IO.File.Move(licFile, Path.ChangeExtension(licFile, "bck"));
                        System.IO.File.WriteAllText(licFile, (string)configData.licenseData);

                        // success
                        return 1;
                    }
                    else
                        return -999;
                }
                // Reached only for a 2xx status other than 200, since GetResponse throws for error
                // statuses.
                response.Close();
                response.Dispose();
            }
            catch (Exception ex)
            {
                // Network errors, error statuses, parse failures and file errors all end here as
                // -5.
                SkScLogger.LogException(ex, "ActivateInstallation", "ERROR");
                return -5;
            }
            #endregion

            return 0;
        }
    }
}
