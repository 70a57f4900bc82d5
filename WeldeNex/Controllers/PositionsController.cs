/*
 * Serves Position rows to a DevExtreme data source and updates or deletes one row by key. Each
 * action opens and disposes its own aviatorContext, so no database state carries over between
 * requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;


namespace WeldeNex.Controllers
{
    public class PositionsController : BaseController
    {

        public IActionResult Index()
        {
            ViewData["BackOnly"] = "YES";
            TempData["Title"] = "POSITION LIST";

            return View();
        }

        readonly object _lock = new object();

        [HttpGet]
        public object GetPositionsList(DevExtreme.AspNet.Mvc.DataSourceLoadOptions loadOptions)
        {
           

            try
            {
                var aviator_session_id = this.HttpContext.Session.GetString("Aviator_Session");
                var aviator_session = SkSc_Sessions.GetSession(aviator_session_id);

                using (var db = new WeldeNex.Models.aviatorContext())
                {
                    //Important, if older .net, use .ToList
                    var positions = db.Positions.ToList();
                    // All rows are loaded into memory first, so DataSourceLoader applies the
                    // requested paging, sorting and filtering to the list and not in the database.
                    return DevExtreme.AspNet.Data.DataSourceLoader.Load(positions, loadOptions);
                }


            }
            catch (Exception ex)
            {
                // Errors are logged and answered with an error status.
                SkScLogger.LogException(ex, "PositionsController GetPositionsList", "ERROR");
            }

            // Reached only after an exception, so the caller gets a 500 instead of a load result.
            return StatusCode(500);
        }

        [HttpPut]
        public IActionResult UpdatePosition(int key, string values)
        {

            using (var db = new WeldeNex.Models.aviatorContext())
            {
                
                // First throws when no row has this key, and nothing here catches that exception.
                var position = db.Positions.First(a => a.Id == key);

                // Only the properties present in the values JSON are overwritten; all other fields
                // keep their stored values.
                Newtonsoft.Json.JsonConvert.PopulateObject(values, position);

                db.SaveChanges();
            }


            return Ok();
        }

        [HttpDelete]
        public void DeletePosition(Int32 key)
        {
            using (var db = new WeldeNex.Models.aviatorContext())
            {

                // As in UpdatePosition, an unknown key throws before anything is removed.
                var position = db.Positions.First(a => a.Id == key);
  
                db.Positions.Remove(position);
                db.SaveChanges();

                
            }
        }

    }
}
