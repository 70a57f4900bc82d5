#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using WeldeNex;
    using DevExtreme.AspNet.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
}
#pragma warning restore 1591
