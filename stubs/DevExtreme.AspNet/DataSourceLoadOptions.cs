// Stand-in for DevExtreme.AspNet.Mvc.DataSourceLoadOptions: bound from the query or form that the
// DevExtreme client store sends (skip, take, requireTotalCount, sort, filter, group, search...).
using System;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DevExtreme.AspNet.Data;

namespace DevExtreme.AspNet.Mvc
{
    [ModelBinder(BinderType = typeof(DataSourceLoadOptionsBinder))]
    public class DataSourceLoadOptions : DataSourceLoadOptionsBase
    {
    }

    public class DataSourceLoadOptionsBinder : IModelBinder
    {
        public Task BindModelAsync(ModelBindingContext bindingContext)
        {
            var request = bindingContext.HttpContext.Request;
            Func<string, string> get = key =>
            {
                string value = request.Query[key];
                if (value == null && request.HasFormContentType) value = request.Form[key];
                return string.IsNullOrEmpty(value) ? null : value;
            };

            var options = new DataSourceLoadOptions
            {
                Skip = int.TryParse(get("skip"), out var skip) ? skip : 0,
                Take = int.TryParse(get("take"), out var take) ? take : 0,
                RequireTotalCount = get("requireTotalCount") == "true",
                RequireGroupCount = get("requireGroupCount") == "true",
                Sort = Sorting(get("sort")),
                Group = Sorting(get("group")),
                Filter = get("filter") == null ? null : JArray.Parse(get("filter")).Cast<object>().ToList(),
                SearchOperation = get("searchOperation"),
                SearchValue = get("searchValue") == null ? null : JToken.Parse(get("searchValue")) is JValue v ? v.Value : null,
            };
            var searchExpr = get("searchExpr");
            if (searchExpr != null)
                options.SearchExpr = searchExpr.TrimStart().StartsWith("[") ? JsonConvert.DeserializeObject<string[]>(searchExpr) : new[] { JsonConvert.DeserializeObject<string>(searchExpr) };

            bindingContext.Result = ModelBindingResult.Success(options);
            return Task.CompletedTask;
        }

        static SortingInfo[] Sorting(string json)
        {
            if (json == null) return null;
            return JArray.Parse(json).Select(t => t.Type == JTokenType.String
                ? new SortingInfo { Selector = (string)t }
                : new SortingInfo { Selector = (string)t["selector"], Desc = t["desc"] != null && (bool)t["desc"] }).ToArray();
        }
    }
}
