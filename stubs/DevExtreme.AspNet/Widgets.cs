// Stand-in for DevExtreme.AspNet.Mvc (not served by any registry here): Html.DevExtreme() and the
// fluent builders the views call. Every option set on a builder is kept by name; a widget writes an
// element and the script that creates the DevExtreme client widget (npm devextreme-dist) with those
// options once the page is ready (at once for markup added later). Data sources become stores of
// the devextreme-aspnet-data client over the named actions, Razor templates become template
// elements read by DevExpress.aspnet.setTemplateEngine().
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;

namespace DevExtreme.AspNet.Mvc
{
    using DevExtreme.AspNet.Mvc.Builders;

    public enum SortOrder { Asc }
    public enum SummaryType { Count }
    public enum GridEditMode { Popup, Row }
    public enum HorizontalAlignment { Center, Right }
    public enum VerticalEdge { Bottom }
    public enum ToolbarItemLocation { After }
    public enum DateBoxType { Date }
    public enum DateBoxPickerType { Rollers }
    public enum FileManagerSelectionMode { Multiple }
    public enum GaugeIndicatorType { RectangleNeedle, TriangleMarker }
    public enum ListItemDeleteMode { Toggle }

    /// <summary>A JavaScript expression written as it is.</summary>
    public class JS
    {
        public JS(string expression) { Expression = expression; }
        public string Expression { get; }
    }

    /// <summary>Razor markup used as a template or as the text of a JavaScript function.</summary>
    public class RazorBlock
    {
        readonly Func<object, object> block;
        public RazorBlock(Func<object, object> block) { this.block = block; }

        internal string Render()
        {
            OptionsBuilder.TemplateDepth.Value++;
            try
            {
                var result = block(null);
                if (result is IHtmlContent html)
                {
                    using (var writer = new StringWriter())
                    {
                        html.WriteTo(writer, HtmlEncoder.Default);
                        return writer.ToString();
                    }
                }
                return Convert.ToString(result);
            }
            finally { OptionsBuilder.TemplateDepth.Value--; }
        }
    }

    public abstract class OptionsBuilder
    {
        /// <summary>How many templates enclose the markup being written now.</summary>
        internal static readonly AsyncLocal<int> TemplateDepth = new AsyncLocal<int>();
        static int templateCounter;

        internal readonly Dictionary<string, object> options = new Dictionary<string, object>();
        internal List<OptionsBuilder> collection;   // set when this builder is an array of items
        internal OptionsBuilder parentCollection;    // the array this item belongs to
        internal string widget;                     // dxDataGrid... for a widget or an editor
        internal string store;                      // "mvc" or "remote" for a data source
        internal string id;
        internal string controller;                 // the store's controller
        internal readonly Dictionary<string, string> actions = new Dictionary<string, string>();

        static string CamelCase(string name) => name == "ID" ? "id" : char.ToLowerInvariant(name[0]) + name.Substring(1);

        static bool IsFunction(string name) =>
            name.StartsWith("on") && name.Length > 2 && char.IsUpper(name[2]) || name.StartsWith("calculate") || name.StartsWith("customize");

        /// <summary>The JavaScript text of an option value; templates are added to <paramref name="templates"/>.</summary>
        internal string Js(string name, object value, StringBuilder templates)
        {
            switch (value)
            {
                case null: return "null";
                case JS js: return js.Expression;
                case OptionsBuilder b: return b.Js(templates);
                case Enum e: return JsonConvert.ToString(CamelCase(e.ToString()));
                case RazorBlock block when name.EndsWith("emplate"): return Template(block.Render(), templates);
                case RazorBlock block: return block.Render();
                case string s when name.EndsWith("emplate"): return Template(s, templates);
                case string s when IsFunction(name): return s;
                default: return JsonConvert.SerializeObject(value).Replace("</", "<\\/");
            }
        }

        static string Template(string markup, StringBuilder templates)
        {
            string templateId = "dxtmpl-" + Interlocked.Increment(ref templateCounter);
            templates.Append("<script type=\"text/html\" id=\"").Append(templateId).Append("\">")
                     .Append(markup.Replace("</script", "<%=\"</scr\"+\"ipt\"%>")).Append("</script>");
            return "jQuery(\"#" + templateId + "\")";
        }

        internal string Js(StringBuilder templates)
        {
            if (collection != null)
                return "[" + string.Join(",", collection.Select(i => i.Js(templates))) + "]";
            foreach (var action in actions)
                options[action.Key] = "/" + controller + "/" + action.Value;
            var fields = options.Where(o => o.Key != "dataSourceOptions").Select(o => JsonConvert.ToString(o.Key) + ":" + Js(o.Key, o.Value, templates));
            string obj = "{" + string.Join(",", fields) + "}";
            if (store == "mvc")
                return "DevExpress.data.AspNet.createStore(" + obj + ")";
            if (store == "remote")
                return "new DevExpress.fileManagement.RemoteFileSystemProvider(" + obj + ")";
            return obj;
        }

        protected void Render(TextWriter writer)
        {
            var templates = new StringBuilder();
            string elementId = id ?? "dx-" + Guid.NewGuid().ToString("N");
            if (options.TryGetValue("dataSourceOptions", out var dso) && dso is OptionsBuilder extra)
            {
                extra.options["store"] = options.TryGetValue("dataSource", out var ds) ? ds : null;
                options["dataSource"] = extra;
            }
            string js = Js(templates);
            string html = templates + "<div id=\"" + elementId + "\"" +
                          (options.TryGetValue("elementAttr", out var attr) && attr is Dictionary<string, object> a && a.ContainsKey("class") ? " class=\"" + a["class"] + "\"" : "") +
                          "></div><script>DevExpress.utils.readyCallbacks.add(function(){jQuery(\"#" + elementId + "\")." + widget + "(" + js + ");});</script>";
            if (TemplateDepth.Value > 0)
                html = Regex.Replace(html, "<%|%>|</script", m => m.Value == "<%" ? "<%=\"<\"+\"%\"%>" : m.Value == "%>" ? "<%=\"%\"+\">\"%>" : "<%=\"</scr\"+\"ipt\"%>");
            writer.Write(html);
        }
    }

    public class OptionsBuilder<T> : OptionsBuilder, IHtmlContent
    {
        internal static OptionsBuilder<T> Widget(string name) => new OptionsBuilder<T> { widget = name };

        public void WriteTo(TextWriter writer, HtmlEncoder encoder)
        {
            if (widget != null && parentCollection == null) Render(writer);
        }

        OptionsBuilder<T> Set(string name, object value)
        {
            options[char.ToLowerInvariant(name[0]) + name.Substring(1)] = value;
            return this;
        }

        OptionsBuilder<T> Nested<TBuilder>(string name, Action<TBuilder> configure, TBuilder child) where TBuilder : OptionsBuilder
        {
            configure(child);
            return Set(name, child);
        }

        OptionsBuilder<T> Nested(string name, Action<OptionsBuilder<T>> configure) => Nested(name, configure, new OptionsBuilder<T>());

        OptionsBuilder<T> Items(string name, Action<OptionsBuilder<T>> configure) =>
            Nested(name, configure, new OptionsBuilder<T> { collection = new List<OptionsBuilder>() });

        static string Member(LambdaExpression expression)
        {
            var body = expression.Body is UnaryExpression u ? u.Operand : expression.Body;
            return ((MemberExpression)body).Member.Name;
        }

        public OptionsBuilder<T> ID(string value) { id = value; return this; }
        public OptionsBuilder<T> ElementAttr(string name, object value)
        {
            if (!(options.TryGetValue("elementAttr", out var attrs) && attrs is Dictionary<string, object>))
                options["elementAttr"] = attrs = new Dictionary<string, object>();
            ((Dictionary<string, object>)attrs)[name] = value;
            return this;
        }

        // collections
        public OptionsBuilder<T> Columns(Action<OptionsBuilder<T>> configure) => Items("columns", configure);
        public OptionsBuilder<T> Items(Action<OptionsBuilder<T>> configure) => Items("items", configure);
        public OptionsBuilder<T> TotalItems(Action<OptionsBuilder<T>> configure) => Items("totalItems", configure);
        public OptionsBuilder<T> GroupItems(Action<OptionsBuilder<T>> configure) => Items("groupItems", configure);
        public OptionsBuilder<T> Ranges(Action<OptionsBuilder<T>> configure) => Items("ranges", configure);

        /// <summary>A new item of this collection; on an item, a new item of the collection it is in.</summary>
        public OptionsBuilder<T> Add()
        {
            if (collection == null) return ((OptionsBuilder<T>)parentCollection).Add();
            var item = new OptionsBuilder<T> { parentCollection = this };
            collection.Add(item);
            return item;
        }
        /// <summary>
        /// This sets only dataField. DevExtreme's AddFor also takes the column's caption, data type
        /// and validation rules from the member's type and data annotations.
        /// </summary>
        public OptionsBuilder<T> AddFor<TValue>(Expression<Func<T, TValue>> field) => Add().Set("dataField", Member(field));
        /// <summary>
        /// This sets only dataField. DevExtreme's AddSimpleFor also takes the item's label, editor
        /// and validation rules from the member's type and data annotations.
        /// </summary>
        public OptionsBuilder<T> AddSimpleFor<TValue>(Expression<Func<T, TValue>> field) => Add().Set("dataField", Member(field));

        // data sources
        public OptionsBuilder<T> DataSource(object value) => Set("dataSource", value);
        public OptionsBuilder<T> DataSource(Action<OptionsBuilder<T>> configure) => Nested("dataSource", configure);
        public OptionsBuilder<T> DataSourceOptions(Action<OptionsBuilder<T>> configure) => Nested("dataSourceOptions", configure);
        public OptionsBuilder<T> Mvc() { store = "mvc"; return this; }
        public OptionsBuilder<T> WebApi() { store = "mvc"; return this; }
        public OptionsBuilder<T> Remote() { store = "remote"; return this; }
        public OptionsBuilder<T> FileSystemProvider(Action<OptionsBuilder<T>> configure) => Nested("fileSystemProvider", configure);
        public OptionsBuilder<T> Url(string url) => Set("endpointUrl", url);
        public OptionsBuilder<T> Controller(string name) { controller = name; return this; }
        public OptionsBuilder<T> LoadAction(string name) => Route("loadUrl", name);
        public OptionsBuilder<T> UpdateAction(string name) => Route("updateUrl", name);
        public OptionsBuilder<T> DeleteAction(string name) => Route("deleteUrl", name);
        public OptionsBuilder<T> Key(object key) => Set("key", key);
        public OptionsBuilder<T> Group(string selector, bool desc)
        {
            if (!(options.TryGetValue("group", out var g) && g is List<object>)) options["group"] = g = new List<object>();
            ((List<object>)g).Add(new Dictionary<string, object> { ["selector"] = selector, ["desc"] = desc });
            return this;
        }

        /// <summary>An action of the store's controller; its URL is /Controller/Action.</summary>
        OptionsBuilder<T> Route(string option, string action)
        {
            actions[option] = action;
            return this;
        }

        // editors and toolbar widgets
        public OptionsBuilder<T> Editor(Action<OptionsBuilder<T>> configure)
        {
            var editor = new OptionsBuilder<T>();
            configure(editor);
            Set("editorType", editor.widget);
            return Set("editorOptions", editor);
        }
        public OptionsBuilder<T> Widget(Action<OptionsBuilder<T>> configure)
        {
            var w = new OptionsBuilder<T>();
            configure(w);
            Set("widget", w.widget);
            return Set("options", w);
        }
        public OptionsBuilder<T> TextBox() { widget = "dxTextBox"; return this; }
        public OptionsBuilder<T> Button() { widget = "dxButton"; return this; }

        // gauges
        public OptionsBuilder<T> Scale(Action<CircularGaugeScaleBuilder> configure) => Nested("scale", configure, new CircularGaugeScaleBuilder());
        public OptionsBuilder<T> Tooltip(Action<CircularGaugeTooltipBuilder> configure) => Nested("tooltip", configure, new CircularGaugeTooltipBuilder());

        // templates and functions
        public OptionsBuilder<T> Template(object template) => Set("template", template);
        public OptionsBuilder<T> CellTemplate(object template) => Set("cellTemplate", template);
        public OptionsBuilder<T> ItemTemplate(object template) => Set("itemTemplate", template);
        public OptionsBuilder<T> CalculateCellValue(object function) => Set("calculateCellValue", function);
        public OptionsBuilder<T> CustomizeText(Func<object, object> function) => Set("customizeText", new RazorBlock(function));
        public OptionsBuilder<T> CustomizeTooltip(Func<object, object> function) => Set("customizeTooltip", new RazorBlock(function));

        // plain options: a value, or an object of options
        public OptionsBuilder<T> Alignment(object value) => Set("Alignment", value);
        public OptionsBuilder<T> AllowDeleting(object value) => Set("AllowDeleting", value);
        public OptionsBuilder<T> AllowEditing(object value) => Set("AllowEditing", value);
        public OptionsBuilder<T> AllowFiltering(object value) => Set("AllowFiltering", value);
        public OptionsBuilder<T> AllowItemDeleting(object value) => Set("AllowItemDeleting", value);
        public OptionsBuilder<T> AllowSorting(object value) => Set("AllowSorting", value);
        public OptionsBuilder<T> AllowUpdating(object value) => Set("AllowUpdating", value);
        public OptionsBuilder<T> AllowedFileExtensions(object value) => Set("AllowedFileExtensions", value);
        public OptionsBuilder<T> AutoExpandAll(object value) => Set("AutoExpandAll", value);
        public OptionsBuilder<T> Caption(object value) => Set("Caption", value);
        public OptionsBuilder<T> CloseOnOutsideClick(object value) => Set("CloseOnOutsideClick", value);
        public OptionsBuilder<T> ColCount(object value) => Set("ColCount", value);
        public OptionsBuilder<T> Color(object value) => Set("Color", value);
        public OptionsBuilder<T> DisplayExpr(object value) => Set("DisplayExpr", value);
        public OptionsBuilder<T> DisplayFormat(object value) => Set("DisplayFormat", value);
        public OptionsBuilder<T> DragEnabled(object value) => Set("DragEnabled", value);
        public OptionsBuilder<T> Editing(Action<OptionsBuilder<T>> configure) => Nested("Editing", configure);
        public OptionsBuilder<T> Enabled(object value) => Set("Enabled", value);
        public OptionsBuilder<T> EndAngle(object value) => Set("EndAngle", value);
        public OptionsBuilder<T> EndValue(object value) => Set("EndValue", value);
        public OptionsBuilder<T> FilterRow(Action<OptionsBuilder<T>> configure) => Nested("FilterRow", configure);
        public OptionsBuilder<T> FocusStateEnabled(object value) => Set("FocusStateEnabled", value);
        public OptionsBuilder<T> FocusedRowEnabled(object value) => Set("FocusedRowEnabled", value);
        public OptionsBuilder<T> Font(Action<OptionsBuilder<T>> configure) => Nested("Font", configure);
        public OptionsBuilder<T> FormData(object value) => Set("FormData", value);
        public OptionsBuilder<T> FormItem(Action<OptionsBuilder<T>> configure) => Nested("FormItem", configure);
        public OptionsBuilder<T> Format(object value) => Set("Format", value);
        public OptionsBuilder<T> Geometry(Action<OptionsBuilder<T>> configure) => Nested("Geometry", configure);
        public OptionsBuilder<T> GroupPanel(Action<OptionsBuilder<T>> configure) => Nested("GroupPanel", configure);
        public OptionsBuilder<T> Grouped(object value) => Set("Grouped", value);
        public OptionsBuilder<T> Grouping(Action<OptionsBuilder<T>> configure) => Nested("Grouping", configure);
        public OptionsBuilder<T> HeaderFilter(Action<OptionsBuilder<T>> configure) => Nested("HeaderFilter", configure);
        public OptionsBuilder<T> Height(object value) => Set("Height", value);
        public OptionsBuilder<T> HorizontalAlignment(object value) => Set("HorizontalAlignment", value);
        public OptionsBuilder<T> Icon(object value) => Set("Icon", value);
        public OptionsBuilder<T> ItemDeleteMode(object value) => Set("ItemDeleteMode", value);
        public OptionsBuilder<T> KeyExpr(object value) => Set("KeyExpr", value);
        public OptionsBuilder<T> Label(Action<OptionsBuilder<T>> configure) => Nested("Label", configure);
        public OptionsBuilder<T> Location(object value) => Set("Location", value);
        public OptionsBuilder<T> Lookup(Action<OptionsBuilder<T>> configure) => Nested("Lookup", configure);
        public OptionsBuilder<T> Margin(Action<OptionsBuilder<T>> configure) => Nested("Margin", configure);
        public OptionsBuilder<T> MinWidth(object value) => Set("MinWidth", value);
        public OptionsBuilder<T> Mode(object value) => Set("Mode", value);
        public OptionsBuilder<T> Offset(object value) => Set("Offset", value);
        public OptionsBuilder<T> OnClick(object value) => Set("OnClick", value);
        public OptionsBuilder<T> OnContentReady(object value) => Set("OnContentReady", value);
        public OptionsBuilder<T> OnFocusedRowChanged(object value) => Set("OnFocusedRowChanged", value);
        public OptionsBuilder<T> OnHidden(object value) => Set("OnHidden", value);
        public OptionsBuilder<T> OnItemClick(object value) => Set("OnItemClick", value);
        public OptionsBuilder<T> OnItemDeleted(object value) => Set("OnItemDeleted", value);
        public OptionsBuilder<T> OnOptionChanged(object value) => Set("OnOptionChanged", value);
        public OptionsBuilder<T> OnRowClick(object value) => Set("OnRowClick", value);
        public OptionsBuilder<T> OnSelectedFileOpened(object value) => Set("OnSelectedFileOpened", value);
        public OptionsBuilder<T> OnSelectionChanged(object value) => Set("OnSelectionChanged", value);
        public OptionsBuilder<T> OnValueChanged(object value) => Set("OnValueChanged", value);
        public OptionsBuilder<T> PageSize(object value) => Set("PageSize", value);
        public OptionsBuilder<T> Paginate(object value) => Set("Paginate", value);
        public OptionsBuilder<T> Paging(Action<OptionsBuilder<T>> configure) => Nested("Paging", configure);
        public OptionsBuilder<T> Permissions(Action<OptionsBuilder<T>> configure) => Nested("Permissions", configure);
        public OptionsBuilder<T> PickerType(object value) => Set("PickerType", value);
        public OptionsBuilder<T> Popup(Action<OptionsBuilder<T>> configure) => Nested("Popup", configure);
        public OptionsBuilder<T> RangeContainer(Action<OptionsBuilder<T>> configure) => Nested("RangeContainer", configure);
        public OptionsBuilder<T> ReadOnly(object value) => Set("ReadOnly", value);
        public OptionsBuilder<T> RemoteOperations(object value) => Set("RemoteOperations", value);
        public OptionsBuilder<T> ResizeEnabled(object value) => Set("ResizeEnabled", value);
        public OptionsBuilder<T> RowAlternationEnabled(object value) => Set("RowAlternationEnabled", value);
        public OptionsBuilder<T> SearchEnabled(object value) => Set("SearchEnabled", value);
        public OptionsBuilder<T> SearchExpr(object value) => Set("SearchExpr", value);
        public OptionsBuilder<T> SelectionMode(object value) => Set("SelectionMode", value);
        public OptionsBuilder<T> Shading(object value) => Set("Shading", value);
        public OptionsBuilder<T> ShowBorders(object value) => Set("ShowBorders", value);
        public OptionsBuilder<T> ShowCloseButton(object value) => Set("ShowCloseButton", value);
        public OptionsBuilder<T> ShowColumnLines(object value) => Set("ShowColumnLines", value);
        public OptionsBuilder<T> ShowOperationChooser(object value) => Set("ShowOperationChooser", value);
        public OptionsBuilder<T> ShowRowLines(object value) => Set("ShowRowLines", value);
        public OptionsBuilder<T> ShowTitle(object value) => Set("ShowTitle", value);
        public OptionsBuilder<T> Size(object value) => Set("Size", value);
        public OptionsBuilder<T> Size(Action<OptionsBuilder<T>> configure) => Nested("Size", configure);
        public OptionsBuilder<T> SortOrder(object value) => Set("SortOrder", value);
        public OptionsBuilder<T> StartAngle(object value) => Set("StartAngle", value);
        public OptionsBuilder<T> StartValue(object value) => Set("StartValue", value);
        public OptionsBuilder<T> SubvalueIndicator(Action<OptionsBuilder<T>> configure) => Nested("SubvalueIndicator", configure);
        public OptionsBuilder<T> Subvalues(object value) => Set("Subvalues", value);
        public OptionsBuilder<T> Summary(Action<OptionsBuilder<T>> configure) => Nested("Summary", configure);
        public OptionsBuilder<T> SummaryType(object value) => Set("SummaryType", value);
        public OptionsBuilder<T> SwipeEnabled(object value) => Set("SwipeEnabled", value);
        public OptionsBuilder<T> Text(object value) => Set("Text", value);
        public OptionsBuilder<T> Text(Action<OptionsBuilder<T>> configure) => Nested("Text", configure);
        public OptionsBuilder<T> Tick(Action<OptionsBuilder<T>> configure) => Nested("Tick", configure);
        public OptionsBuilder<T> TickInterval(object value) => Set("TickInterval", value);
        public OptionsBuilder<T> Title(object value) => Set("Title", value);
        public OptionsBuilder<T> Title(Action<OptionsBuilder<T>> configure) => Nested("Title", configure);
        public OptionsBuilder<T> Toolbar(Action<OptionsBuilder<T>> configure) => Nested("Toolbar", configure);
        public OptionsBuilder<T> Top(object value) => Set("Top", value);
        public OptionsBuilder<T> Type(object value) => Set("Type", value);
        public OptionsBuilder<T> Value(object value) => Set("Value", value);
        public OptionsBuilder<T> ValueExpr(object value) => Set("ValueExpr", value);
        public OptionsBuilder<T> ValueIndicator(Action<OptionsBuilder<T>> configure) => Nested("ValueIndicator", configure);
        public OptionsBuilder<T> VerticalAlignment(object value) => Set("VerticalAlignment", value);
        public OptionsBuilder<T> Visible(object value) => Set("Visible", value);
        public OptionsBuilder<T> Width(object value) => Set("Width", value);
    }

    public static class HtmlHelperExtensions
    {
        public static Factories.WidgetFactory DevExtreme(this IHtmlHelper html) => new Factories.WidgetFactory();
    }

}

namespace DevExtreme.AspNet.Mvc.Builders
{
    public class CircularGaugeScaleBuilder : OptionsBuilder<object> { }
    public class CircularGaugeTooltipBuilder : OptionsBuilder<object> { }
}

namespace DevExtreme.AspNet.Mvc.Factories
{
    using Microsoft.AspNetCore.Mvc.Rendering;

    public class WidgetFactory
    {
        public OptionsBuilder<T> DataGrid<T>() => OptionsBuilder<T>.Widget("dxDataGrid");
        public OptionsBuilder<T> Form<T>() => OptionsBuilder<T>.Widget("dxForm");
        public OptionsBuilder<object> Popup() => OptionsBuilder<object>.Widget("dxPopup");
        public OptionsBuilder<object> TabPanel() => OptionsBuilder<object>.Widget("dxTabPanel");
        public OptionsBuilder<object> List() => OptionsBuilder<object>.Widget("dxList");
        public OptionsBuilder<object> SelectBox() => OptionsBuilder<object>.Widget("dxSelectBox");
        public OptionsBuilder<object> DateBox() => OptionsBuilder<object>.Widget("dxDateBox");
        public OptionsBuilder<object> CircularGauge() => OptionsBuilder<object>.Widget("dxCircularGauge");
        public OptionsBuilder<object> FileManager() => OptionsBuilder<object>.Widget("dxFileManager");
    }
}
